/*
 * Shows one day's daily-reward tile, using the entity's cost amount as its day number. SetDesc
 * picks one of three states. A claimable reward shows Claim, is enabled and pulses. A day later
 * than the current one shows Locked. Any other day counts as already claimed. Pressing refreshes
 * both the day label and the state after the base press handling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily reward panel.
/// - Touches the shortened or full version of the description
/// - Sets the Day number
/// </summary>
public class DailyRewardPanel : UIPanel {

	public Button button;

	public override void PressButton(){
		base.PressButton ();
		SetCost ();
		SetDesc ();
	}

	public override void SetCost(){
		entityCost.text = "Day " + GetActiveEntity().GetCostAmount();
	}

	public override void SetDesc(){

        if (GetActiveEntity().CanAfford())
        {
            entityDesc.text = "Claim";
            button.interactable = true;
            entityName.text = GetActiveEntity().GetEntityName();
            ConstantPulse(true);
        }
        else if (GetGameManager().GetCurrentDayForDailyRewards() < GetActiveEntity().GetCostAmount()){
            entityDesc.text = "Locked";
            button.interactable = false;
            ConstantPulse(false);
            entityName.text = GetActiveEntity().GetEntityName();

        }
        else
        {
            entityDesc.text = "Claimed";
            button.interactable = false;
            ConstantPulse(false);
            entityName.text = "Reward has been claimed.";

        }
    }
	
}
