using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empower panel.
/// - Shows the icon and name of the empowered entity, or of the active building
/// </summary>
public class EmpowerPanel : UIPanel {

	public EmpowerEntity GetEmpowerEntity(){
		return (EmpowerEntity)activeEntity;
	}

	public override void UpdatePanel ()
	{
		base.UpdatePanel ();
        if (GetEmpowerEntity().empoweredEntity != null)
        {
            entityIcon.sprite = GetEmpowerEntity().empoweredEntity.GetEntityIcon();
            entityName.text = GetEmpowerEntity().empoweredEntity.GetEntityName();
        }
        else
        {
            entityIcon.sprite = GetActiveBuilding().GetEntityIcon();
            entityName.text = GetActiveBuilding().GetEntityName();
        }

	}
}
