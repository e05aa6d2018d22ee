/*
 * A building that sells items once it reaches max level. At that point its shop name and
 * description replace the upgrade text, and its linked entities become the items for sale. Its
 * core button opens the choice UI until a choice is made, and otherwise asks to confirm an
 * upgrade.
 */
using UnityEngine;


public class ShopBuildingEntity : BuildingEntity {

	public GameEntity[] gameEntitiesForSale;

	public string shopName = "Shop";
	public string shopDesc = string.Empty;

	public override string GetChoiceName(){
		return shopName;
	}
	
	public virtual GameEntity[] GetShopEntities(){ // Just Incase different shops use different entities
		return gameEntitiesForSale;
	}

	public override int GetNumberOfLinkedEntities(){
		return GetShopEntities().Length;
	}

	/// <summary>
	/// Indexes at or past the end of the sale list give null, e.g. with 3 items, number 3 returns
	/// null.
	/// </summary>
	public override GameEntity GetLinkedEntity(int number){
		if (number < GetShopEntities().Length){
			return GetShopEntities()[number];
		}
		return null;
	}

	/// <summary>
	/// Items sold here never open the research panel.
	/// </summary>
	public override bool ShowLinkedResearchPanel(int number){
		return false;
	}
	
	public override bool OtherBuildingCompletedChecks(){
		return DoesBuildingPassLevelChecks();
	}

	/// <summary>
	/// Shown only at max level and only before a choice exists; below max level it stays hidden
	/// whatever was chosen.
	/// </summary>
	public override bool ShowChoicePanel(){
		if (IsEntityMaxLevel()){
			if(MadeChoice()){
				return false;
			} else {
				return true;
			}
		} else {
			return false; // Don't show regardless of already made a choice, because we're not max level!
		}
	}
	
	/// <summary>
	/// Only the max-level, no-choice path opens the choice UI, and it checks the active building's
	/// choice rather than this one's; every other path shows the upgrade confirmation.
	/// </summary>
	public override void PressCoreButton(){
		// Core Button, only for purchasing upgrades.
		if (IsEntityMaxLevel()){
			if(!GetActiveBuilding().MadeChoice()){
				GetUIManager().ShowChoiceUI();
			} else {
				GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
			}
		} else {
			GetUIManager().ShowConfirmMessage(GetActiveBuilding(), ConfirmUIID.UpgradeEntity);
		}
	}

	public override string GetUpgradeDesc(){
		if (IsEntityMaxLevel()){
			return shopDesc;
		} else {
			return base.GetUpgradeDesc();
		}
	}
	
	public override string GetUpgradeName(){
		if (IsEntityMaxLevel()){
			return shopName;
		} else {
			return base.GetUpgradeName();
		}
	}
}
