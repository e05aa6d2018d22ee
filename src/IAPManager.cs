/*
 * Connects the game's IAP items to Google Play billing through the Prime31 GoogleIAB plugin. Start
 * initializes billing; when the plugin reports billing supported, the inventory is queried for the
 * inAppid of each item in inApps. A successful query opens the store and keeps the SKU list used
 * for prices and purchases. Owned purchases found there, and new purchase successes, are consumed
 * first if consumable or claimed at once if not; a consumed purchase is claimed when the consume
 * succeeds. The purchasing and restoring flags disable purchase buttons through
 * IsPurchasingOrRestoring.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class IAPManager : GameClass
{
    public IAPItem[] packInApps;
    public IAPItem[] gemInApps;
    public RewardEntity[] chestPackages;
    public IAPItem[] goldPackages;
    public RewardEntity[] goldTappers;

    public IAPItem[] inApps;
    public RewardEntity tapJoy;
    public bool restoring;
    public bool purchasing;
	private bool storeOpen;

	private List<GoogleSkuInfo> _skus;
	private List<GooglePurchase> _products;

	private string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    private void Start()
    {
		// Purchasing starts true so purchase buttons stay disabled until a successful inventory
		// query clears it.
		purchasing = true;
        GoogleIAB.init(key);
    }

    /// <summary>
    /// Returns the store's localized price for a matching SKU; while the store is closed or no SKU
    /// matches, it falls back to the text "Buy".
    /// </summary>
    public string GetPackagePrice(string packageID)
    {
		
		if (IsStoreOpen () ) {
			if (_skus.Count > 0) {
				for ( int i =0; i < _skus.Count; i++ ) {
					if (_skus[i].productId == packageID) {
						return _skus[i].price;
					}
				}
			}
        }

        return "Buy";
    }

	public bool IsStoreOpen()
	{
		return storeOpen;
	}

	public void PurchasePackage(string packageID)
    {
        purchasing = true;
        GetUIManager().UpdatePanels();
        // Requests reach the plugin only after a successful inventory query has filled _skus with
        // at least one entry.
        if (IsStoreOpen() && _skus != null)

        {
			if (_skus.Count > 0) {
			
				purchasing = true;
				GetUIManager ().UpdatePanels ();

				GoogleIAB.purchaseProduct (packageID);
			}
        }
    }

	/// <summary>
	/// Handlers are subscribed while the component is enabled and removed in OnDisable, so the
	/// static plugin events stop reaching a disabled manager.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Restoring reruns the inventory query; owned non-consumables found there are claimed again,
	/// and AlreadyUnlocked keeps their rewards from being granted twice.
	/// </summary>
	public void RestorePurchases()
    {
        restoring = true;
        billingSupportedEvent();
    }

	void billingSupportedEvent()
	{
		string[] allIds = new string[inApps.Length];
		for (int i = 0; i < inApps.Length; i++) {
			allIds [i] = inApps [i].inAppid;
		}

		GoogleIAB.queryInventory(allIds );

	}


	void billingNotSupportedEvent( string error )
	{
		storeOpen = false;
		GetUIManager().UpdatePanels();

	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		storeOpen = true;
		purchasing = false;
		restoring = false;
		GetUIManager().UpdatePanels();


		_products = purchases;
		_skus = skus;


		// Each owned purchase is matched by product ID against inApps; consumables are consumed so
		// they can be bought again and are rewarded in consumePurchaseSucceededEvent, while
		// non-consumables are claimed directly.
		if ( _products.Count > 0 )
		{
			for (int i =0 ; i <  _products.Count;i ++) {

                if ( _products[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased )
                {
                    for (int l = 0; l < inApps.Length; l++) {
                        if (inApps[l].inAppid == _products[i].productId ) {
							if (inApps [l].consumable) {
								GoogleIAB.consumeProduct (inApps [l].inAppid);
							} else {
								inApps [l].GetIAPItem ().ClaimReward ();
							}
                        }
                    }
                }


			}
		}


		GetUIManager().UpdatePanels();
	}

	void queryInventoryFailedEvent( string error )
	{
		storeOpen = false;
		// A failed query closes the store and leaves purchasing true, which keeps purchase buttons
		// disabled.
		purchasing = true;
		restoring = false;
		GetUIManager().UpdatePanels();
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent" );
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// Same consume-or-claim split as the inventory handler, applied to the single purchase
		// that just completed.
		for (int i = 0; i < inApps.Length; i++) {
			if (purchase.productId == inApps [i].inAppid) {
				if (inApps [i].consumable) {
					GoogleIAB.consumeProduct (inApps [i].inAppid);
				} else {
					inApps [i].GetIAPItem ().ClaimReward ();
				}
			}
		}

		purchasing = false;
		GetUIManager().UpdatePanels();

	}

	void purchaseFailedEvent( string error, int response )
	{
		purchasing = false;
		GetUIManager().UpdatePanels();


	}

	/// <summary>
	/// Grants the rewards of a consumed product by matching its product ID in inApps.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		for (int i = 0; i < inApps.Length; i++) {
			if (purchase.productId == inApps [i].inAppid) {
				inApps [i].ClaimReward ();
			}
		}

		GetUIManager().UpdatePanels();
	}

	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	public bool IsPurchasingOrRestoring()
	{
		if (restoring)
			return true;


		return purchasing;
	}

}
