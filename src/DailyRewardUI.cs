/*
 * Lists the daily reward entities in a scroll holder and reports whether any of them can be
 * claimed now. Initialize copies the rewards into a GameEntity list for the holder and scrolls to
 * the current day. UpdatePanel refreshes the day number and every panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DailyRewardUI : UIClass {

	public RewardEntity[] dailyRewardEntities;
	public Text dayNumber;
	public UIScrollHolder scrollHolder;
	private List<GameEntity> gameEntities = new List<GameEntity>();

	public bool IsDailyRewardAvailable(){
		for (int i = 0; i < dailyRewardEntities.Length; i++) {
			if (dailyRewardEntities [i].CanAfford ()) {
				return true;
			}
		}
		return false;
	}

	public override void Initialize(){
		base.Initialize ();
		for (int i = 0; i < dailyRewardEntities.Length; i++) {
			gameEntities.Add (dailyRewardEntities [i]);
		}
		scrollHolder.Initialize (gameEntities);
	    // Days count from 1 and panels from 0, so day 1 selects panel 0.
	    scrollHolder.SetSpecificPanel (GetGameManager().GetCurrentDayForDailyRewards() - 1);
    }

	public override void UpdatePanel(){
		dayNumber.text = GetGameManager ().GetCurrentDayForDailyRewards ().ToString ("N0");
        scrollHolder.UpdatePanels (gameEntities);
	}

}
