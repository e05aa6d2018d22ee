/*
 * Chest-opening screen. SetActiveRewardChest picks the chest, and UpdatePanel resets the screen to
 * the closed state with an open button usable only while chests remain. OpenChest draws an item,
 * grants it, hides the controls and runs a coroutine. The coroutine plays the open animation and,
 * after 2 seconds, reveals the item with its rarity and either its new level or the duplicate gem
 * reward. The chestOpening flag, set for the length of that coroutine, keeps the back button from
 * closing the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChestUI : UIClass 
{	
	private RewardChest activeRewardChest;

	public Image chestIcon;
	public Text chestName;
	public Text chestNumber;
	public Button openButton;
	public Button returnButton;
	public Button getMoreButton;
	public Image itemIcon;

	public Animator chestAnimator;
	public Animator itemAnimator;
	public Animator rarityAnimator;
	public Transform nameHolder;

	public Text rarityText;
	public Color commonColour;
	public Color rareColour;
	public Color epicColour;
	public Color legendaryColour;

	public EntityPanel entityPanel;
	public Transform dupePanel;
	public Text gemText;

	#region Override Functions
	public override bool DoesBackButtonClosePanel ()
	{
		// Back is refused while the reveal coroutine runs, so the player cannot leave
		// mid-animation.
		if (!chestOpening) 
		{
			return true;
		} 
		else 
		{
			return false;
		}
	}
	#endregion

	#region Open Up The Chest
	public void OpenChest()
	{
		if (activeRewardChest != null) 
		{
			ItemEntity gameEntity = activeRewardChest.OpenChest();

			if(gameEntity != null)
			{
				bool maxed = false;

				// Max level is read before GrantChestReward, so maxed reflects the item's state
				// before this draw; a maxed item is then shown as a duplicate.
				if(gameEntity.IsEntityMaxLevel())
				{
					maxed = true;
				}

				activeRewardChest.GrantChestReward(gameEntity);

				// All controls are hidden during the reveal, and UpdatePanel turns them back on.
				openButton.gameObject.SetActive(false);
				returnButton.gameObject.SetActive(false);
				getMoreButton.gameObject.SetActive(false);
				chestNumber.gameObject.SetActive(false);
				nameHolder.gameObject.SetActive(false);

				StartCoroutine(OpenChestIEnumerator(gameEntity, maxed, activeRewardChest));
			}
		}
	}

	void UpdateRarityText(Rarity newRarity, bool maxed)
	{
		// Maxed overrides rarity and borrows the rare colour. A rarity outside the four listed
		// leaves the text unchanged.
		if (maxed) 
		{
			rarityText.color = rareColour;
			rarityText.text = "Maxed";
		} 
		else 
		{
			if(newRarity == Rarity.Common)
			{
				rarityText.color = commonColour;
				rarityText.text = "Common";
			}
			else if(newRarity == Rarity.Rare)
			{
				rarityText.color = rareColour;
				rarityText.text = "Rare";
			}
			else if(newRarity == Rarity.Epic)
			{
				rarityText.color = epicColour;
				rarityText.text = "Epic";
			}
			else if(newRarity == Rarity.Legendary)
			{
				rarityText.color = legendaryColour;
				rarityText.text = "Legendary";
			}
		}
	}
	#endregion
	
	bool chestOpening;
	IEnumerator OpenChestIEnumerator(ItemEntity gameEntity, bool maxed, RewardChest rewardChest)
	{
		// Stays true from the trigger until the reveal is built, which covers the 2-second wait.
		chestOpening = true;

		chestAnimator.SetTrigger ("Open");
		// Gives the "Open" animation 2 seconds before the item and rarity appear.
		yield return new WaitForSeconds (2f);
		rarityAnimator.gameObject.SetActive (true);
		itemAnimator.gameObject.SetActive (true);

		chestIcon.sprite = activeRewardChest.openedChest;
		itemIcon.sprite = gameEntity.GetEntityIcon ();
		
		itemAnimator.SetBool ("Open", true);

		UpdateRarityText (gameEntity.GetRarity (), maxed);
		rarityAnimator.SetBool ("ConstantPulse", true);

		// A new or upgraded item shows the entity panel with its level; a duplicate shows the dupe
		// panel with the gem reward amount instead.
		if (!maxed) 
		{
			entityPanel.gameObject.SetActive (true);
			entityPanel.BuildPanel(gameEntity);
			entityPanel.SetEntityText(gameEntity.GetLevelText ());
		} 
		else 
		{
			dupePanel.gameObject.SetActive(true);
			gemText.text = ConvertNumberToNiceNumber(rewardChest.dupeReward.GetRewardAmount());
		}

		chestOpening = false;
	}

	#region Initial Functions
	public void SetActiveRewardChest(RewardChest newRewardChest)
	{
		activeRewardChest = newRewardChest;
	}
	#endregion

	public override void UpdatePanel ()
	{
		// Nothing refreshes without a chest. Otherwise this undoes every change the reveal made
		// and returns to the closed-chest layout.
		if (activeRewardChest != null)
		{
			chestIcon.sprite = activeRewardChest.closedChest;
			chestName.text = activeRewardChest.GetEntityName();
			chestNumber.text = "x" + ConvertNumberToNiceNumber(activeRewardChest.GetCurrencyAmount());

			itemAnimator.SetBool("Open", false);
			rarityAnimator.SetBool("ConstantPulse", false);

			// Open is usable only when at least one chest is held; a count of 0 disables it.
			if(activeRewardChest.GetCurrencyAmount() > 0)
			{
				openButton.interactable = true;
			}
			else
			{
				openButton.interactable = false;
			}

			openButton.gameObject.SetActive(true);
			returnButton.gameObject.SetActive(true);
			getMoreButton.gameObject.SetActive(true);
			chestNumber.gameObject.SetActive(true);
			nameHolder.gameObject.SetActive(true);
			entityPanel.gameObject.SetActive(false);
			dupePanel.gameObject.SetActive(false);
			rarityAnimator.gameObject.SetActive(false);
			itemAnimator.gameObject.SetActive(false);
		}
	}
}
