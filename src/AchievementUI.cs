/*
 * Lists all achievements in a scroll view, with those whose goal is currently met placed ahead of
 * the rest. Initialize builds the ordered list once and hands it to the scroll holder. Each
 * UpdatePanel refreshes the completion percentage, re-sorts the list and pushes it to the existing
 * panels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementUI : UIClass
{
	public UIScrollHolder scrollHolder;
	public Text achievementComplete;

	List<GameEntity> gameEntities = new List<GameEntity>();

	#region Initialisation Functions
	public override void Initialize ()
	{
		base.Initialize ();

		SortList ();

		scrollHolder.Initialize (gameEntities);
	}
	#endregion

	/// <summary>
	/// Two passes keep each group in its original order. For example, [A unmet, B met, C met]
	/// becomes [B, C, A]. Clearing first stops entries from being added twice across refreshes.
	/// </summary>
	public void SortList()
	{
		gameEntities.Clear ();

		for (int i = 0; i < GetAchievementManager().allAchievements.Length; i++) 
		{
			if(GetAchievementManager().allAchievements[i].CheckAchievementGoal())
			{
				gameEntities.Add(GetAchievementManager().allAchievements [i]);
			}
		}

		for (int i = 0; i < GetAchievementManager().allAchievements.Length; i++) 
		{
			if(!GetAchievementManager().allAchievements[i].CheckAchievementGoal())
			{
				gameEntities.Add(GetAchievementManager().allAchievements [i]);
			}
		}
	}

	#region Update Panel
	public override void UpdatePanel ()
	{
		// N2 gives two decimal places, so 33.333 shows as "33.33%".
		achievementComplete.text = GetAchievementManager ().AchievementsCompletedPercentage ().ToString ("N2") + "%";

		SortList ();
		scrollHolder.UpdatePanels (gameEntities);
	}
	#endregion
}
