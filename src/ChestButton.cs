/*
 * Button for one reward chest that shows its icon and an x-prefixed count of chests held. Pressing
 * it opens the chest screen for that chest.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestButton : GameClass 
{
	public RewardChest rewardChest;

	public Text chestAmount;
	public Image chestSprite;

	public void PressButton()
	{
		GetUIManager ().ShowChestUI (rewardChest);
	}

	public void UpdatePanel()
	{
		chestSprite.sprite = rewardChest.GetEntityIcon ();
		chestAmount.text = "x" + ConvertNumberToNiceNumber (rewardChest.GetCurrencyAmount ());
	}
}
