/*
 * Runs the store's four tabs: gems (1), chests (2), gold (3) and perks (4, the starting tab). Each
 * switch rebuilds one shared entity list for that tab and hands it to a single scroll holder,
 * along with the tab's panel template. ChangePanel rebuilds the list and refreshes the holder,
 * shifts the panels when a one-off deal heads the list, then shows the tab's info text. shopText
 * is indexed directly by mode, so it needs entries up to index 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopUI : UIClass
{
	public UIScrollHolder normalScrollHolder;
	
	public UIPanel gemsTemplate;
	public UIPanel chestTemplate;
	public UIPanel goldTemplate;
	public UIPanel goldTapperTemplate;

	public IAPItem newplayerDeal;
	public IAPItem[] skinsDeal;
	public IAPItem goldDeal;

	public string[] shopText;

	List<GameEntity> normalEntities = new List<GameEntity>();
	
	int mode = 4;
	public Text infoText;
	public UIAnimationPanel infoTextPulse;
	
	/// <summary>
	/// Unlike the SetTo methods, this rebuilds even when number is already the current tab, and any
	/// number other than 1 to 3 builds the perks list while still reading shopText at that index.
	/// </summary>
	public void SetPanel(int number){
		mode = number;
		ChangePanel();
	}

	public void SetToGems(){
		if (mode != 1){
			mode = 1;
			ChangePanel();
		}
	}

	public void SetToChests(){
		if (mode != 2){
			mode = 2;
			ChangePanel();
		}
	}
	
	public void SetToGold(){
		if (mode != 3){
			mode = 3;
			ChangePanel();
		}
	}
	
	public void SetToPerks(){
		if (mode != 4){
			mode = 4;
			ChangePanel();
		}
	}

	/// <summary>
	/// The list for the current tab is built before the scroll holder is set up with it.
	/// </summary>
	public override void Initialize(){
		base.Initialize();
		BuildPanels();
		normalScrollHolder.Initialize(normalEntities);
	}
	
	public void BuildPanels(){
		normalEntities.Clear();

		if (mode == 1){ // Gems
			normalScrollHolder.templatePanel = gemsTemplate;
			// At most one skin deal is listed, the first not yet unlocked; it goes ahead of the
			// gem packs, and the Tapjoy entry always comes last.
			for (int i = 0; i < skinsDeal.Length; i++){
				if (!skinsDeal[i].AlreadyUnlocked()){
					normalEntities.Add(skinsDeal[i]);
					break;
				}
			}

			GameEntity[] gemEntities = GetIAPManager().gemInApps;
			for (int i = 0; i < gemEntities.Length; i++){
				normalEntities.Add(gemEntities[i]);
			}

			normalEntities.Add(GetIAPManager().tapJoy);
		} else if (mode == 2){ // Chests

			// The new-player deal heads the chest list only until it is unlocked.
			if(!newplayerDeal.AlreadyUnlocked()){
				normalEntities.Add(newplayerDeal);
			}

			normalScrollHolder.templatePanel = chestTemplate;
			RewardEntity[] packEntities = GetIAPManager().chestPackages;
			for (int i = 0; i < packEntities.Length; i++){
				normalEntities.Add(packEntities[i]);
			}
		} else if (mode == 3){ // Gold

			// The gold deal leads until unlocked, followed by all gold packages and then all gold
			// tappers.
			if(!goldDeal.AlreadyUnlocked()){
				normalEntities.Add(goldDeal);
			}

			normalScrollHolder.templatePanel = goldTemplate;
			GameEntity[] goldEntities = GetIAPManager().goldPackages;
			for (int i = 0; i < goldEntities.Length; i++){
				normalEntities.Add(goldEntities[i]);
			}
			goldEntities = GetIAPManager().goldTappers;
			for (int i = 0; i < goldEntities.Length; i++){
				normalEntities.Add(goldEntities[i]);
			}
		} else { // Perks

			// Pack 0 always leads, then the new-player deal once the prestige count is at least 1,
			// then the packs from index 1 on, so pack 0 is not listed twice; packInApps must hold
			// at least one entry.
			normalEntities.Add(GetIAPManager().packInApps[0]);

			if (GetCurrencyManager().GetPrestigeNumber().GetCurrencyAmount() >= 1){
				normalEntities.Add(newplayerDeal);
			}
			
			GameEntity[] packEntities = GetIAPManager().packInApps;	
			for (int i = 1; i < packEntities.Length; i++){
				normalEntities.Add(packEntities[i]);
			}
		}
	}

	/// <summary>
	/// True exactly when BuildPanels put a deal at the head of the current tab's list, using the
	/// same unlock checks; the perks tab always gives false.
	/// </summary>
	public bool ShouldShowPanel(){
		switch (mode){
			case 1:
				for (int i = 0; i < skinsDeal.Length; i++){
					if (!skinsDeal[i].AlreadyUnlocked()){
						return true;
					}
				}
				break;
			case 2:
				if(!newplayerDeal.AlreadyUnlocked()){
					return true;
				}
				break;	
			case 3:
				if(!goldDeal.AlreadyUnlocked()){
					return true;
				}
				break;	
		}

		return false;
	}

	public void ChangePanel(){
		BuildPanels();
		normalScrollHolder.SetGameEntities(normalEntities, true);
		// The position override is applied only when a deal leads the list.
		if (ShouldShowPanel()){
			normalScrollHolder.AlterPanelsPositionOverride(-80, 1);
		}

		infoTextPulse.Pulse();
		infoText.text = shopText[mode];
	}
	
	/// <summary>
	/// Refreshes the existing panels from the current list without rebuilding it, so tab contents
	/// change only through ChangePanel or Initialize.
	/// </summary>
	public override void UpdatePanel(){
		normalScrollHolder.UpdatePanels(normalEntities);
	}
}
