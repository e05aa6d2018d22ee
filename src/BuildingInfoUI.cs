/*
 * Full info screen for the active building: name, level, description, category and icon, plus an
 * optional empower section. Buildings with an empower entity get that section, with the layout
 * pushed apart to fit it. The button is usable while the empower level is 0; otherwise an
 * already-empowered label and icon show. Pressing the button opens a confirm dialog instead of
 * buying directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingInfoUI : UIClass 
{
	#region Building Details
	public RectTransform buildingRectTransform;
	public Text buildingName;
	public Text buildingLevel;
	public Text buildingDesc;
	public Text buildingCategory;
	public Image buildingIcon;
	#endregion

	#region Empower Details
	public RectTransform empowerRectTransform;
	public Text alreadyEmpowered;
	public Text empowerDesc;
	public Text empowerCost;
	public Button empowerButton;
	public Image empowerIcon;
	public RectTransform returnRectTransform;
	#endregion

	#region Button
	public void PressEmpowerButton()
	{
		// Both checks are needed because a building may have no empower entity, and then the
		// button does nothing.
		if (GetActiveBuilding() != null && GetActiveBuilding().empowerEntity != null) 
		{
			GetUIManager ().ShowConfirmMessage (GetActiveBuilding().empowerEntity, ConfirmUIID.Empower);
		}
	}
	#endregion

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();
		ResearchEntity empowerUpgrade = entity.empowerEntity;

		#region Building Details
		buildingName.text = entity.GetEntityName ();
		buildingLevel.text = entity.GetLevelText ();
		buildingDesc.text = entity.GetEntityDesc ();
		buildingIcon.sprite = entity.GetEntityIcon ();
		buildingCategory.text = entity.GetCategoryText ();

		// Reset on every refresh; only the already-empowered branch turns it back on.
		empowerIcon.gameObject.SetActive(false);
		#endregion

		#region Empower Details
		// With an empower section, the building block moves up to y 250 and the return button down
		// to y -675. Without one, they sit at y 50 and y -425.
		if(empowerUpgrade != null)
		{
			empowerRectTransform.gameObject.SetActive(true);
			buildingRectTransform.anchoredPosition = new Vector2(0f, 250f);
			returnRectTransform.anchoredPosition = new Vector2(0f, -675f);
			empowerDesc.text = empowerUpgrade.GetEntityDesc();

			// Level 0 means not yet empowered, so the button is usable and the cost shows. Any
			// higher level disables the button and swaps the cost for the already-empowered label.
			if(empowerUpgrade.GetLevel() == 0)
			{
				empowerButton.interactable = true;
				empowerCost.text = empowerUpgrade.GetCostString();
				alreadyEmpowered.gameObject.SetActive(false);
				empowerCost.gameObject.SetActive(true);
			}
			else
			{
				empowerButton.interactable = false;
				alreadyEmpowered.gameObject.SetActive(true);
				empowerCost.gameObject.SetActive(false);
				empowerIcon.gameObject.SetActive(true);
			}
		}
		else
		{
			empowerRectTransform.gameObject.SetActive(false);
			buildingRectTransform.anchoredPosition = new Vector2(0f, 50f);
			returnRectTransform.anchoredPosition = new Vector2(0f, -425f);
		}
		#endregion
	}
	#endregion
}
