/*
 * Holds the player's currencies as assigned Currency objects and runs the timed economy around
 * them. Each ActionPerSecond call pushes the gold per second gathered since the last call to the
 * UI, ticks the tournament timer and, unless the UI blocks interruption or a time warp is running,
 * decays currencies and adds unrest. ResetManager counts a prestige, turns domination into
 * prestige points, then zeroes every currency flagged resetOnPrestige. Offline gold is computed
 * once by SetOfflineTime and can be cached for later display. A coroutine that restarts itself
 * samples taps every two seconds to switch double mode on and off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;

/// <summary>
/// Currency manager.
/// - Holds all potential currency amounts for the user
/// - Resets currencies on prestige
/// - Decays currenices
/// - Calculates offline currency gain amounts
/// - Converts between two currencies
/// </summary>

public class CurrencyManager : Manager {

	/// <summary>
	/// The getters below return these named references, but FindCurrencyByID and ResetManager
	/// search only the currencies array. A currency left out of that array can't be found by ID and
	/// isn't reset on prestige.
	/// </summary>
	public Currency gold, gems, goldTapper, unrest, prestigePoints, powerCrystals, commonChests, rareChests, epicChests, advertTime, fiftyPercentDamageBoost, fiftyPercentMoraleBoost, fiftyPercentGoldBoost, gambleTokens, dragonTokens, 
	spell1Time, spell2Time, spell3Time, dragonTime, orcRank, villagerLevel, doublePrestige, revolutionNumber, prestigeNumber, totalRaidNumber, cityCompleteNumber, questCompleteNumber, rateTime,
	score, tournamentTime, highScore;
	/// <summary>
	/// GetTournamentScore indexes this directly, so the caller's number must be a valid index.
	/// </summary>
	public Currency[] torunamentScores;
	/// <summary>
	/// decayCurrencies is decayed in ActionPerSecond only while interruption is allowed and no time
	/// warp runs.
	/// </summary>
	public Currency[] currencies, decayCurrencies;
	public Currency removeAds, holdToTap;
	/// <summary>
	/// goldPerSec is a running sum fed by AddGoldPerSec and zeroed after each display, so the UI
	/// shows what was added since the previous tick. offlineGoldCache is a snapshot of offlineGold
	/// taken by CacheOfflineGoldAmount.
	/// </summary>
	public double goldPerSec, offlineGold, offlineGoldCache;
	/// <summary>
	/// tapReward counts the two-second windows of double mode still left. tapCount holds the taps
	/// in the current window. tapCoolDown holds the windows left before double mode can trigger
	/// again.
	/// </summary>
	int tapReward = 0;
	int tapCount = 0;
	int tapCoolDown = 0;
	/// <summary>
	/// Records whether EnterDoubleMode has run, so enter and exit fire only when the state changes.
	/// </summary>
	bool doubleMode = false;

	public Currency GetTournamentTime(){
		return tournamentTime;
	}

	public Currency GetTournamentScore(int number){
		return torunamentScores [number];
	}

	/// <summary>
	/// Prestige points are added before the reset loop, so GetDominationConversion still reads the
	/// double-prestige amount before any flagged currency is zeroed.
	/// </summary>
	public override void ResetManager(){
		GetPrestigeNumber ().AddCurrencyAmount (1);
		GetPrestigePoints ().AddCurrencyAmount (GetDominationConversion ());
		for(int i = 0; i < currencies.Length; i++){
			if (currencies [i].resetOnPrestige) {
				currencies [i].SetCurrencyAmount (0);
			}
		}
	}

	/// <summary>
	/// Revolution, time warp and a stopped tapper each veto in turn. Only then does a positive
	/// tapper amount count as active.
	/// </summary>
	public bool IsGoldTapperActive(){
		if (InRevolution ()) {
			return false;
		}
		if (GetBuildingManager ().InTimeWarp ()) {
			return false;
		}
		if (IsGoldTapperStopped ()) {
			return false;
		}
		if (GetGoldTapper ().GetCurrencyAmount () > 0) {
			return true;
		}
		return false;
	}

	public int GetVillagerLevelMultiplier(){
		return GetSaveManager ().GetSaveData ("VillagerLevelMultiplier");
	}

	/// <summary>
	/// The multiplier cycles 0 to 4, so a stored 4 becomes 5 and wraps to 0.
	/// </summary>
	public void IncreaseVillagerLevelMultiplier(){
		int newMultiplier = GetVillagerLevelMultiplier () + 1;
		if (newMultiplier > 4) {
			newMultiplier = 0;
		}
		GetSaveManager ().SaveData ("VillagerLevelMultiplier", newMultiplier);
	}

	/// <summary>
	/// Stopping the tapper also decays it once. In both directions the entourage manager moves the
	/// tapper afterwards.
	/// </summary>
	public void ToggleGoldTapper(){
		if (IsGoldTapperStopped() == true) {
			GetSaveManager ().SaveData ("ActivateGoldTapper", 1);
		} else {
			GetSaveManager ().SaveData ("ActivateGoldTapper", 0);
			GetGoldTapper ().DecayCurrency ();
		}
		GetEntourageManager ().MoveGoldTapper (false);
	}

	/// <summary>
	/// A saved value of 0 means stopped, and any other value means running.
	/// </summary>
	public bool IsGoldTapperStopped(){
		if (GetSaveManager ().GetSaveData ("ActivateGoldTapper") == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Offline gold is gold per second times amount, divided by 50, then scaled by the offline
	/// bonus. For example, 100 per second over 3600 gives 360000 / 50 = 7200, and a 0.5 bonus
	/// raises that to 10800. During a revolution nothing is added and offlineGold keeps its
	/// previous value.
	/// </summary>
	public override void SetOfflineTime(double amount)
	{
		if(!InRevolution() )
		{
			offlineGold = (GetBuildingManager().GetGoldPerSec(true) * amount) / 50.0;
			offlineGold *= (1.0 + GetBonus(BonusID.BonusOfflineGold));
			GetGold().AddCurrencyAmount(offlineGold);
		}
	}
	public void CacheOfflineGoldAmount()
	{
		offlineGoldCache = offlineGold;
	}
	public double GetCachedOfflineGoldAmount()
	{
		return offlineGoldCache;
	}
	public double GetOfflineGoldAmount()
	{
		return offlineGold;
	}

	/// <summary>
	/// Each domination percent gives 10 points, scaled by (1 + bonus). The result is truncated to
	/// int before the doubling. For example, 12.34% with no bonus gives 123.4, truncated to 123,
	/// and 246 with double prestige.
	/// </summary>
	public int GetDominationConversion(){
		//10 points per 1%
		int doubler = 1;
		if (GetCurrencyManager ().GetDoublePrestige ().GetCurrencyAmount () > 0) {
			doubler = 2;
		}
		return (int)((GetBuildingManager().GetDominationAmount()*10)*(1 + GetBonus(BonusID.BonusPrestigePoints)))*doubler;
	}

	public void ConvertDominationCurrency()
	{
		GetPrestigePoints().AddCurrencyAmount(GetDominationConversion ());
	}
		
	public override void ActionPerSecond(){
		// Runs first, so the display always shows the sum from the previous second before it is
		// cleared.
		UpdateGoldPerSec ();
		// The tournament timer decays even when interruption is blocked or a time warp runs.
		GetTournamentTime ().DecayCurrency ();
		if(GetUIManager().AllowInterruption() && !GetBuildingManager().InTimeWarp())
		{
			for(int i = 0; i < decayCurrencies.Length; i++){
				decayCurrencies [i].DecayCurrency ();
			}
			if (!IsGoldTapperStopped ()) {
				GetGoldTapper ().DecayCurrency ();
			}
			UpdateUnrestPerSec ();
		}
	}

	public bool AdvertsRemoved()
	{
		if (removeAds.GetCurrencyAmount () > 0) {
			return true;
		}
		return false;
	}

	public bool HoldToTap()
	{
		if (holdToTap.GetCurrencyAmount () > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The unrest-percentage and double-offline-gold IDs are aliases that resolve to unrest and
	/// gold. The first match in currencies wins, and null is returned if none matches.
	/// </summary>
	public Currency FindCurrencyByID(ResourceID resourceID){
		if (resourceID == ResourceID.UnrestPercentage) {
			resourceID = ResourceID.Unrest;
		}
		if (resourceID == ResourceID.DoubleOfflineGold) {
			resourceID = ResourceID.Gold;
		}

		for(int i = 0; i < currencies.Length; i++){
			if (currencies [i].resourceID == resourceID) {
				return currencies [i];
			}
		}
		return null;
	}

	public Sprite FindResourceIcon(ResourceID resourceID)
	{
		Currency tempCurrency = FindCurrencyByID (resourceID);
		if (tempCurrency != null) {
			return tempCurrency.GetEntityIcon ();
		}
		return null;
	}

	public string FindResourceName(ResourceID resourceID)
	{
		Currency tempCurrency = FindCurrencyByID (resourceID);
		if (tempCurrency != null) {
			return tempCurrency.GetEntityName ();
		}
		return null;
	}

	public Currency GetQuestCompleteNumber(){
		return questCompleteNumber;
	}

	public Currency GetCityCompleteNumber(){
		return cityCompleteNumber;
	}

	public Currency GetTotalRaidNumber(){
		return totalRaidNumber;
	}

	public Currency GetPrestigeNumber(){
		return prestigeNumber;
	}

	public Currency GetRevolutionNumber(){
		return revolutionNumber;
	}

	public Currency GetDoublePrestige(){
		return doublePrestige;
	}

	public Currency GetVillagerLevel(){
		return villagerLevel;
	}

	public Currency GetOrcRank(){
		return orcRank;
	}

	public Currency GetGoldTapper(){
		return goldTapper;
	}

	public Currency GetSpell1Time()
	{
		return spell1Time;
	}
	public Currency GetSpell2Time()
	{
		return spell2Time;
	}
	public Currency GetSpell3Time()
	{
		return spell3Time;
	}
	public Currency GetDragonTime()
	{
		return dragonTime;
	}

    public Currency GetHighScore()
    {
        return highScore;
    }

    public Currency GetScore()
    {
        return score;
    }

	public Currency GetFiftyPercentDamageBoost()
	{
		return fiftyPercentDamageBoost;
	}
	public Currency GetFiftyPercentMoraleBoost()
	{
		return fiftyPercentMoraleBoost;
	}
	public Currency GetFiftyPercentGoldBoost()
	{
		return fiftyPercentGoldBoost;
	}

	public Currency GetGambleTokens()
	{
		return gambleTokens;
	}

	public Currency GetDragonTokens()
	{
		return dragonTokens;
	}

	public Currency GetAdvertTime(){
		return advertTime;
	}

	public Currency GetRateTime(){
		return rateTime;
	}

	public Currency GetGold(){
		return gold;
	}

	public Currency GetGems(){
		return gems;
	}

	public Currency GetUnrest(){
		return unrest;
	}

	public Currency GetPrestigePoints(){
		return prestigePoints;
	}

	public Currency GetPowerCrystals(){
		return powerCrystals;
	}

	public Currency GetCommonChests(){
		return commonChests;
	}

	public Currency GetRareChests(){
		return rareChests;
	}

	public Currency GetEpicChests(){
		return epicChests;
	}

	/// <summary>
	/// maxUnrest is one hundredth of the cap, so maxUnrest * 90 means 90% of the cap. With a cap of
	/// 1000, an unrest of 850 (85%) returns 1.25, and anything under 500 returns 1.
	/// </summary>
	public float HighUnrestMultiplier()
	{
		double maxUnrest = GetCurrencyManager ().GetMaxUnrest () / 100.0;

		double currentUnrest = GetCurrencyManager ().GetUnrest ().GetCurrencyAmount ();
		if (currentUnrest >= maxUnrest * 90) {
			return 1.5f;
		}
		if(currentUnrest >= maxUnrest * 80){
			return 1.25f;
		}
		if(currentUnrest >= maxUnrest * 70){
			return 1.1f;
		}
		if(currentUnrest >= maxUnrest * 50){
			return 1.05f;
		}
		return 1;
	}

	/// <summary>
	/// The rate is (base + 0.5 per revolution) times the high-unrest multiplier, minus the unrest
	/// bonus, floored at zero, then halved under the morale boost. For example, base 2 with 4
	/// revolutions gives 4, times 1.1 gives 4.4, minus a bonus of 1 gives 3.4, and the boost halves
	/// it to 1.7.
	/// </summary>
	public double GetTotalUnrestPerSec()
	{
		double result = (GetBuildingManager ().GetBaseUnrestPerSec () + GetRevolutionNumber ().GetCurrencyAmount () * 0.5) * HighUnrestMultiplier() + GetBonus(BonusID.BonusUnrestPerSec) * -1;
        if(result < 0)
        {
            result = 0;
        }
		if (GetFiftyPercentMoraleBoost ().GetCurrencyAmount () > 0) {
			result /= 2;
		}
		return result;
	}

	void UpdateUnrestPerSec()
	{
		if (!InRevolution ()) {
			GetCurrencyManager ().GetUnrest ().AddCurrencyAmount (GetTotalUnrestPerSec());
		}
	}

	void UpdateGoldPerSec()
	{
		GetUIManager ().currencyUI.UpdateGoldPerSec (goldPerSec);
		goldPerSec = 0;
	}

	public void AddGoldPerSec(double amount)
	{
		goldPerSec += amount;
	}

	public double GetQuestMaxUnrestAmount(){
		return GetQuestCompleteNumber().GetCurrencyAmount() * GetQuestManager().GetQuestRewardAmount();
	}

	/// <summary>
	/// The cap is 1000 plus the bonus plus completed quests times the quest reward amount.
	/// </summary>
	public double GetMaxUnrest(){
		return 1000 + GetBonus(BonusID.BonusMaxUnrest) + GetQuestMaxUnrestAmount();
	}

	public bool IsMaxUnrest(){
		if (GetCurrencyManager ().GetUnrest ().GetCurrencyAmount () >= GetMaxUnrest ()) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads tapReward only. TurnDoubleModeOff therefore reports off at once, but the tap master is
	/// hidden only at the next two-second check.
	/// </summary>
	public bool IsInDoubleMode(){
		if (tapReward > 0) {
			return true;
		}
		return false;
	}

	public void RegisterATap(){
		tapCount++;
	}

	public void TurnDoubleModeOff()
	{
		tapReward = 0;
	}

	/// <summary>
	/// Twelve taps in a two-second window trigger double mode when the cooldown is zero. Setting
	/// the reward to 5 and decrementing it in the same pass leaves about four windows of double
	/// mode. After that, a window with fewer than 12 taps ends it early. The cooldown of 15 blocks
	/// a new trigger until fifteen windows later. The coroutine restarts itself at the end instead
	/// of looping, so the check runs until the object stops coroutines.
	/// </summary>
	IEnumerator CheckTapsPerSecond(){
		yield return new WaitForSeconds (2);
		if (tapCoolDown == 0 && tapCount >= 12) {
			tapReward = 5;
			tapCoolDown = 15;
			
		}
		if (tapCount < 12) {	
			tapReward = 0;
		}
		if (tapCoolDown > 0) {
			tapCoolDown--;
		}
		if (tapReward > 0) {
			tapReward--;
		}
		tapCount = 0;
		if (IsInDoubleMode()) {
			if (doubleMode == false) {
				doubleMode = true;
				EnterDoubleMode ();
			}
		} else {
			if (doubleMode == true) {
				doubleMode = false;
				ExitDoubleMode ();
			}
		}
		StartCoroutine (CheckTapsPerSecond());
	}

	public void EnterDoubleMode(){
		GetEntourageManager ().GetTapMaster ().ShowTapMaster (true);
	}

	public void ExitDoubleMode(){
		GetEntourageManager ().GetTapMaster ().ShowTapMaster (false);
	}

	public override void InitializeManager()
	{
		StartCoroutine (CheckTapsPerSecond());
	}
}
