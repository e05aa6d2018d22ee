/*
 * Schedules interruptions and pays out rewards from two ad services. Each second ActionPerSecond
 * advances an advert timer and a rating timer while the UI allows interruption. Once a threshold
 * is reached and nothing blocks it, it offers a random entourage reward or a review prompt.
 * ShowAdvert stores the chosen reward and plays a Unity rewarded video, whose result callback
 * grants the reward only when the video finished. Tapjoy handlers, hooked up in OnEnable, create
 * the offer wall after connecting and turn any Tapjoy currency balance into gems by spending it
 * all.
 */
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdvertManager : Manager {

	AdReward currentAdReward;

	/// <summary>
	/// Compared against the advert timer, which gains one per second of allowed interruption, so an
	/// advert is offered after 200 such seconds.
	/// </summary>
	const double timeToShowVid = 200.0; //200 seconds *
	const double timeToShowRating = 4000.0;


	/// <summary>
	/// Created in HandleConnectSuccess; until then it is unset.
	/// </summary>
	TJPlacement tj_offerWall;

	const int tapjoyAdID = 0;
	const int chartboostAdID = 1;
	const int unityAdID = 2;

	/// <summary>
	/// Last Tapjoy balance seen; HandleSpendCurrencyResponse subtracts the newly reported balance
	/// from it to find how many gems were earned.
	/// </summary>
	int userBalance = 0;

	#region unity ads
	string zoneId = "rewardedVideo";
	#endregion


	#region Setup
	public void CheckTapJoyBalance () {

		if (Tapjoy.IsConnected) {
			//Do a GetCurrencyBalance when you want to retrieve virtual currency balance tied to your user
			Tapjoy.GetCurrencyBalance ();

		}
	}

	public void ShowTapJoyOfferWall() {
		if (Tapjoy.IsConnected) {
			if(tj_offerWall.IsContentReady ()){
				// After showing, a new request preloads content for the next opening.
				tj_offerWall.ShowContent ();
				tj_offerWall.RequestContent ();
			} else {
				tj_offerWall.RequestContent ();
			}

		} else {
			Debug.LogWarning ("Tapjoy SDK must be connected before you can request content.");
		}
	}

	public override void InitializeManager(){

		Prime31.FacebookCombo.init ();

        // When already connected, HandleConnectSuccess is called directly so the offer wall
        // placement still gets created.
        if (!Tapjoy.IsConnected)
        {
            Tapjoy.Connect();
        }
        else
        {
            HandleConnectSuccess();
        }
	}
	#endregion


    public AdReward GetRandomAdReward()
    {
        List<AdReward> possibleRewards = new List<AdReward>();
        for(int i = 0; i < GetEntourageManager().allEntourage.Length; i ++)
        {
            if(GetEntourageManager().allEntourage[i] != null && GetEntourageManager().allEntourage[i].IsUnlocked())
            {
                // The Steward's reward qualifies only when unrest is at least 80% of the maximum,
                // e.g. 800 of 1000.
                if (GetEntourageManager().allEntourage[i].entityID == EntityID.StewardEntourage)
                {
                    if (GetCurrencyManager().GetUnrest().GetCurrencyAmount() >= GetCurrencyManager().GetMaxUnrest() * 0.8f)
                    {
                        possibleRewards.Add(GetEntourageManager().allEntourage[i].GetAdReward());
                    }
                }
                else
                {
                    possibleRewards.Add(GetEntourageManager().allEntourage[i].GetAdReward());
                }
            }
        }

        // Returns null when no unlocked entourage qualifies; ActionPerSecond then skips the
        // advert.
        if (possibleRewards.Count == 0)
        {
            return null;
        }

        return possibleRewards[UnityEngine.Random.Range(0, possibleRewards.Count)];

    }

	public override void ActionPerSecond(){
        // Timers only advance while interruptions are allowed, so time spent on blocking screens
        // does not count.
        if (GetUIManager().AllowInterruption()) {
            GetCurrencyManager().GetAdvertTime().AddCurrencyAmount(1);
            GetCurrencyManager().GetRateTime().AddCurrencyAmount(1);
        }

		if (CanShowAdvert()) {
			//show advert
			AdReward adReward = GetRandomAdReward();
			if (adReward != null) {
				GetUIManager().ShowAdvert (adReward);
			}
			// Reset even when no reward was found, so the next try waits another full interval.
			GetCurrencyManager().GetAdvertTime().SetCurrencyAmount (0);
		} else if (CanShowRating()) {
            GetUIManager().ShowReviewUI();

            GetCurrencyManager().GetRateTime().SetCurrencyAmount(0);
        }

		CheckTapJoyBalance ();
	}

	bool CanShowAdvertOrRating(){
		if (!GetUIManager().AllowInterruption()) {
			return false;
		}

		if (InRevolution ()) {
			return false;
		}

		if (GetBuildingManager().IsActiveBuildingCombatEncounter()) {
			return false;
		}

		if (GetBuildingManager().InTimeWarp ()) {
			return false;
		}
        return true;
    }


    bool CanShowRating()
    {
        if(!CanShowAdvertOrRating())
        {
            return false;
        }

        // Once the saved rated version matches the current version, the rating timer is held at
        // zero and no prompt appears.
        if (GetSaveManager().GetSaveDataString ("VersionNumberRate") == GetGameManager().versionNumber) {
        
			GetCurrencyManager().GetRateTime().SetCurrencyAmount(0);
			return false;
		}

		if (GetCurrencyManager().GetRateTime().GetCurrencyAmount () >= timeToShowRating) {

			return true;
		}

        return false;
    }


    bool CanShowAdvert()
    {
		if(!CanShowAdvertOrRating()){
			return false;
		}

		if (GetCurrencyManager().GetAdvertTime().GetCurrencyAmount() >= timeToShowVid) {

			return true;
		}



        return false;
    }

    #region Unity Ads


    bool ShowUnityAd()
    {
        if (IsUnityAdReady())
        {

            ShowOptions options = new ShowOptions();
            // The reward is granted from this callback, because the result is only known after
            // playback.
            options.resultCallback = new Action<ShowResult>(UnityAdsResult);

            Advertisement.Show(zoneId, options);

            return true;
        }

        return false;
    }


    #endregion



    public void ShowAdvert(AdReward newAdReward) {
        // Kept until a finished video pays it out; if no ad is ready it simply stays stored.
        currentAdReward = newAdReward;
        ShowUnityAd();
    }
    public void RewardAdReward () {
        if (currentAdReward != null) {
            currentAdReward.PurchasedEntity(1);
            GetUIManager().ShowConfirmMessage(currentAdReward, ConfirmUIID.GainedCurrency);
            // Cleared so a repeated callback cannot grant the same reward twice.
            currentAdReward = null;
        }
	}

    #region privatefunctions
    void UnityAdsResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			RewardAdReward ();
		}
	}

	public bool IsAdReady() {
		if(IsUnityAdReady())
        {
            return true;
        }
		return false;
	}

    public bool IsUnityAdReady () {
		if (Advertisement.IsReady (zoneId)) {
            return true;
        }
		return false;
	}
    #endregion


    #region Recieve Tapjoy Balance
    void OnEnable()
	{
		// Each subscription here is removed in OnDisable, so the two lists must stay in matching
		// pairs.
		Tapjoy.GetCurrencyBalance ();
		// Setup a delegate function to capture the Tapjoy currency balance response
		Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;

		// Setup a delegate function to capture the Tapjoy spend currency response
		Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;

		// Setup a delegate function to capture TJC_CONNECT_SUCCESS and TJC_CONNECT_FAILED
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		CheckTapJoyBalance ();
	}

	void OnDisable()
	{
		// Remove the delegate when not needed.
		Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;

		// Remove the delegate when not needed.
		Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;

		// Remove the delegate when not needed.
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
	}

	public void HandleConnectSuccess()
	{
		tj_offerWall = TJPlacement.CreatePlacement("Offerwall");

		// Preload your placement content to ensure 
		// smooth user experience and to prevent timeouts.
		tj_offerWall.RequestContent();

		// Initial Tapjoy currency balance request following a successful Tapjoy Connect call.
		Tapjoy.GetCurrencyBalance();

	}



	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		userBalance = balance;
		// Any positive balance is spent in full at once; the spend response then converts it to
		// gems.
		if(balance > 0){
			SpendBalance (userBalance);
		}
	}

	public void SpendBalance(int balance){
		Tapjoy.SpendCurrency (balance);
	}

	public void HandleSpendCurrencyResponse (string currencyName, int balance)
	{
		// Gems earned are the drop in balance, e.g. stored 50 and reported 0 gives 50 gems.
		int earnedGems = userBalance - balance;

		userBalance = balance;

		GetCurrencyManager().GetGems().AddCurrencyAmount(earnedGems);

		// Any leftover balance is spent again, repeating until the reported balance is zero.
		if(balance > 0){
			SpendBalance (balance);
		}
	}

	#endregion
}
