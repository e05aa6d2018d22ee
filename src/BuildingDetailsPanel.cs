/*
 * Summary panel for the active building showing its name, description and icon. The empower marker
 * appears only when the building's empower entity exists and has a level above 0. Pressing opens
 * the full building info screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingDetailsPanel : BuildingPanel 
{
	public Transform empowerIcon;
	#region Main Button
	public override void PressButton ()
	{
		GetUIManager ().ShowBuildingInfoUI ();
	}
	#endregion

	#region Update Panel
	public override void UpdatePanel ()
	{
		BuildingEntity entity = GetActiveBuilding ();

		#region Building Details
		UpdateTextField (entityDesc, entity.GetEntityDesc());
		
		UpdateIcon (entityIcon, entity.GetEntityIcon());
		
		UpdateTextField (entityName, entity.GetEntityName());

		// Hidden first so the marker stays off for buildings without an empower entity or with an
		// unbought one.
		empowerIcon.gameObject.SetActive(false);

		if(entity.empowerEntity != null)
		{
			if(entity.empowerEntity.GetLevel() > 0)
			{
				empowerIcon.gameObject.SetActive(true);
			}
		}

		#endregion
	}
	#endregion
}
