using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Lists the active building's linked entities as choices in a scroll view. Initialize fills the
/// list once and sets up the scroll holder. UpdatePanel sets the choice title, rebuilds the list
/// from scratch and pushes it to the existing panels.
/// </summary>
public class ChoiceUI : UIClass 
{
	public Text choiceName;
	public Text choiceDesc;
	public Image choiceIcon;
	public UIScrollHolder scrollHolder;

	List<GameEntity> gameEntities = new List<GameEntity>();

	#region Initialisation Functions
	public override void Initialize ()
	{
		base.Initialize ();

		// Appends without clearing; UpdatePanel clears first, so each refresh reflects the
		// building's current linked entities in index order.
		for (int i = 0; i < GetActiveBuilding().GetNumberOfLinkedEntities (); i++) 
		{
			gameEntities.Add (GetActiveBuilding ().GetLinkedEntity (i));
		}

		scrollHolder.Initialize (gameEntities);
	}
	#endregion

	#region Update Panel
	public override void UpdatePanel ()
	{
		choiceName.text = GetActiveBuilding ().GetChoiceName ();

		gameEntities.Clear ();

		for (int i = 0; i < GetActiveBuilding().GetNumberOfLinkedEntities (); i++) 
		{
			gameEntities.Add (GetActiveBuilding ().GetLinkedEntity (i));
		}

		scrollHolder.UpdatePanels (gameEntities);
	}
	#endregion
}
