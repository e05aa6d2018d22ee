/*
 * Fills one entry of the fast-travel list from the building entity the panel holds. A building
 * that can be travelled to now shows its name, its icon in normal colour and an enabled travel
 * button. Otherwise the icon is blacked out, the name reads "???" and the button is disabled.
 * Pressing the panel hands the building to the fast-travel UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class TravelPanelBuilding : UIPanel
{
    public Button travelButton;
    public Transform empowerIcon;

    public BuildingEntity GetBuildingEntity()
    {
        // Returns null when the active entity is not a building, and UpdatePanel then leaves the
        // panel unchanged.
        return GetActiveEntity() as BuildingEntity;
    }

    public override void UpdatePanel()
    {
        if(GetBuildingEntity() != null)
        {
            entityIcon.sprite = GetBuildingEntity().GetEntityIcon();

            if(GetBuildingEntity().IsCurrentlyTravellable())
            {
                entityName.text = GetBuildingEntity().GetEntityName();
                entityIcon.color = Color.white;
                travelButton.interactable = true;
            }
            else
            {
                entityIcon.color = Color.black;
                entityName.text = "???";
                travelButton.interactable = false;
            }

            // Hidden first so a panel that showed another building does not keep the icon; it
            // comes back only when an empower entity exists with a level above zero.
            empowerIcon.gameObject.SetActive(false);

            if(GetBuildingEntity().empowerEntity != null)
            {
                if(GetBuildingEntity().empowerEntity.GetLevel() > 0)
                {
                    empowerIcon.gameObject.SetActive(true);
                }
            }
        }
    }

    public override void PressButton()
    {
        GetUIManager().fastTravelUI.TravelToBuilding(GetBuildingEntity(), true);
    }

}
