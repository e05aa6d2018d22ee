/*
 * Choice entry that shows the next level's description. While the entity is below max level, the
 * button is enabled and a cost icon appears unless the cost type is None. At max level, the button
 * is disabled, the icon is hidden and the maxed label shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoicePanel : UIPanel 
{
	public Button mainButton;
	public Text maxedText;

	#region Update Panel
	public override void UpdatePanel ()
	{
		base.UpdatePanel ();

		// Shows what the next level gives rather than the current one.
		entityDesc.text = GetActiveEntity().GetNextEntityDesc();
	}

	public override void SetCostIcon ()
	{
		if (!GetActiveEntity ().IsEntityMaxLevel ()) 
		{
			mainButton.interactable = true;
			maxedText.gameObject.SetActive(false);

			if (costIcon != null) 
			{
				// ResourceID.None marks an entry with no cost, so no cost icon is shown.
				if (GetActiveEntity ().GetCostType () == ResourceID.None) 
				{
					costIcon.gameObject.SetActive (false);
				} 
				else 
				{
					costIcon.sprite = GetResourceIcon (GetActiveEntity ().GetCostType ());
					costIcon.gameObject.SetActive (true);
				}
			}
		} 
		else 
		{
			mainButton.interactable = false;
			if (costIcon != null) costIcon.gameObject.SetActive(false);
			maxedText.gameObject.SetActive(true);
		}
	}
	#endregion
}
