/*
 * Shows a building's upgrade description in the panel's single text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmGeneralPanel : GameClass 
{
	
    public Text generalText;

	public void UpdatePanel(BuildingEntity buildingEntity)
	{
		generalText.text = buildingEntity.GetUpgradeDesc();
	}
}
