/*
 * A panel that shows one city and travels to it. UpdatePanel shows the name and description only
 * for cities that are currently travellable; other cities get a black icon, placeholder text and a
 * disabled button. PressButton checks travellability again and moves to the first travellable
 * building in the city.
 */
using UnityEngine;
using UnityEngine.UI;

public class TravelPanelCity : UIPanel
{
    public Button travelButton;

    public City GetCityEntity()
    {
        // A non-null active entity that is not a City throws on this cast.
        return (City)GetActiveEntity();
    }

    public override void UpdatePanel()
    {
        if (GetCityEntity() != null)
        {
            // The icon is set in both cases; only its tint shows whether the city is known.
            entityIcon.sprite = GetCityEntity().GetCityIcon();
            if (GetCityEntity().IsCurrentlyTravellable())
            {               
                entityName.text = GetCityEntity().GetCityName();
                entityIcon.color = Color.white;
                entityDesc.text = GetCityEntity().GetCityDesc();
                travelButton.interactable = true;
            }
            else
            {
                entityIcon.color = Color.black;
                entityName.text = "???";
                entityDesc.text = "This city has not been discovered yet.";
                travelButton.interactable = false;
            }
        }
    }

    public override void PressButton() 
    {
        if (GetCityEntity() != null && GetCityEntity().IsCurrentlyTravellable())
        {
            // Buildings are scanned in array order and the loop stops at the first travellable
            // one; if none qualifies, nothing happens.
            for (int i = 0; i < GetCityEntity().buildings.Length; i++)
            {
                if (GetCityEntity().buildings[i].IsBuildingTravellable())
                {
                    GetBuildingManager().MoveToBuilding(GetCityEntity().buildings[i].entityID, true, false);
                    break;
                }
            }
        }
    }
}
