/*
 * Stocks holding a prisoner. Level 0 offers freeing with fixed texts, any higher level reads as
 * not upgradable, and a purchase moves the view, starts a conversation and refreshes the active
 * building.
 */
using UnityEngine;

public class StocksBuilding : RewardBuilding {

	public override string GetCategoryText(){
		if (GetLevel() == 0){
			return "These stocks hold a political prisoner. Free them to enter your service.";
		} else {
			return "These stocks did hold a political prisoner.";
		}
	}

	public override string GetUpgradeName(){
		return "Free?";
	}

	public override string GetUpgradeDesc(){
		return "Free this political prisoner.";
	}

	public override string GetLevelText(){
		if (GetLevel() == 0){
			return "Free?";
		} else {
			return "Not Upgradable";
		}
	}

	public override bool OtherBuildingCompletedChecks(){
		return DoesBuildingPassLevelChecks();
	}
	
	/// <summary>
	/// The view moves to the entity before the conversation starts, and the active building updates
	/// last.
	/// </summary>
	public override void OnPurchased(){
		GetUIManager().MoveToGameEntity();
		GetConversationManager().StartChangeConversation();
		GetActiveBuilding().UpdateEntity();
	}

	public override bool IsStocks(){
		return true;
	}
}
