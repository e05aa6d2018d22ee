/*
 * Drives one achievement row. Each refresh pulses the panel and enables its button only while the
 * achievement's goal is met, and shows the reward amount and reward icon in the cost slot.
 * Claiming hands off to the achievement and then refreshes the whole achievement screen rather
 * than just this row.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : UIPanel
{
	public Button achievementButton;

	public override void UpdatePanel ()
	{
		base.UpdatePanel ();
		
		// The pulse and the button state always change together, so a row never pulses with a
		// disabled button.
		if(GetAchievementEntity().CheckAchievementGoal())
		{
			ConstantPulse(true);
			achievementButton.interactable = true;
		}
		else
		{
			ConstantPulse(false);
			achievementButton.interactable = false;
		}
	}

	public Achievement GetAchievementEntity()
	{
		// This is a direct cast, so the panel must be given an Achievement; any other entity type
		// throws InvalidCastException.
		return (Achievement)GetActiveEntity ();
	}

	public override void SetCost ()
	{
		entityCost.text = ConvertNumberToNiceNumber(GetAchievementEntity ().GetRewardAmount());
	}

	public override void SetCostIcon ()
	{
		// A maxed achievement hides the reward icon but still shows the reward amount set by
		// SetCost.
		if(GetAchievementEntity().IsEntityMaxLevel())
		{
			costIcon.gameObject.SetActive(false);
		}
		else
		{
			costIcon.gameObject.SetActive(true);
			costIcon.sprite = GetResourceIcon(GetAchievementEntity().GetRewardType());
		}
	}

	public override void PressButton ()
	{
		GetAchievementEntity ().ClaimAchievement ();

		// Refreshes the parent screen, so the list re-sorts and the completion percentage is
		// recomputed after the claim.
		GetUIManager ().achievementUI.UpdatePanel ();
	}
}
