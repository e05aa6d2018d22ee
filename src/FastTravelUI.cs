/*
 * Fast-travel screen with two scroll lists, one of travellable cities and one of travellable
 * buildings, plus buttons that jump to the first or last building currently reachable. Initialize
 * builds both lists once from the building manager and scrolls each to the active city and
 * building. UpdatePanel refreshes the lists, scrolls back to the active entries and enables or
 * disables the jump buttons. Travel goes through TravelToBuilding, which moves via the building
 * manager and then either closes or refreshes the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FastTravelUI : UIClass {

    //Which Cities and Buildings scroll panels should show
    private List<GameEntity> cityEntities = new List<GameEntity>();
    private List<GameEntity> buildingEntities = new List<GameEntity>();

    public UIScrollHolder cityScrollHolder;
    public UIScrollHolder buildingScrollHolder;

    public Button goFirst;
    public Button goLast;

    /// <summary>
    /// Linear search; an ID not in the list returns 0, so the scroll falls back to the first panel
    /// instead of failing.
    /// </summary>
    public int FindBuildingPositionByID(EntityID entityID)
    {
        for(int i = 0; i < buildingEntities.Count; i ++)
        {
            if(buildingEntities[i].GetEntityID() == entityID)
            {
                return i;
            }
        }

        return 0;
    }

    public int FindCityPositionByID(EntityID entityID)
    {
        for (int i = 0; i < cityEntities.Count; i++)
        {
            if (cityEntities[i].GetEntityID() == entityID)
            {
                return i;
            }
        }

        return 0;
    }

    public override void Initialize()
    {
        base.Initialize();

        //Set the cities that we can travel to
        City[] cities = GetBuildingManager().cities; 

        for(int i = 0; i < cities.Length; i ++)
        {
            if (cities[i].IsTravellable())
            {
                cityEntities.Add(cities[i]);
            }
        }

        //Set the last town structures that we can travel to
        List<BuildingEntity> buildings = GetBuildingManager().GetAllBuildings();

        for (int i = 0; i < buildings.Count; i++)
        {
            // A building is listed only if it is travellable itself and its linked city is too, so
            // buildings in unreachable cities stay out even when the building itself qualifies.
            if(buildings[i].IsBuildingTravellable() && buildings[i].GetLinkedCity().IsTravellable())
            {
                buildingEntities.Add(buildings[i]);
            }
        }

        cityScrollHolder.Initialize(cityEntities);
        buildingScrollHolder.Initialize(buildingEntities);

        // These positions are indices into the filtered lists, not into the building manager's
        // collections.
        cityScrollHolder.SetSpecificPanel(FindCityPositionByID(GetActiveCity().entityID));
        buildingScrollHolder.SetSpecificPanel(FindBuildingPositionByID(GetActiveBuilding().entityID));
    }

    public override void UpdatePanel()
    {
        cityScrollHolder.UpdatePanels(cityEntities);
        buildingScrollHolder.UpdatePanels(buildingEntities);

        cityScrollHolder.SetSpecificPanel(FindCityPositionByID(GetActiveCity().entityID));
        buildingScrollHolder.SetSpecificPanel(FindBuildingPositionByID(GetActiveBuilding().entityID));

        // Needs GetFirstBuilding and GetLastBuilding to each find a currently travellable
        // building, because their results are dereferenced here. Example: with listed buildings A,
        // B and C, where only A and B are currently travellable and B is active, goFirst is
        // enabled and goLast disabled.
        if(GetFirstBuilding().entityID == GetActiveBuilding().entityID)
        {
            goFirst.interactable = false;
        }
        else
        {
            goFirst.interactable = true;
        }

        if(GetLastBuilding().entityID == GetActiveBuilding().entityID)
        {
            goLast.interactable = false;
        }
        else
        {
            goLast.interactable = true;
        }
    }

    public void TravelToFirstBuilding()
    {
        TravelToBuilding(GetFirstBuilding(), false);
    }

    public void TravelToLastBuilding()
    {
        TravelToBuilding(GetLastBuilding(), false);
    }

    /// <summary>
    /// IsCurrentlyTravellable is a separate test from the IsBuildingTravellable filter used in
    /// Initialize, so the first listed building may be skipped. Returns null if no building passes.
    /// </summary>
    public BuildingEntity GetFirstBuilding()
    {
        for (int i = 0; i < buildingEntities.Count; i++)
        {
            BuildingEntity buildingEntity = (BuildingEntity)buildingEntities[i];

            if (buildingEntity.IsCurrentlyTravellable())
            {
                return buildingEntity;
            }
        }

        return null;
    }

    public BuildingEntity GetLastBuilding()
    {
        // Mirrors GetFirstBuilding, scanning from the end of the list.
        for(int i = buildingEntities.Count - 1; i >= 0; i --)
        {
            BuildingEntity buildingEntity = (BuildingEntity)buildingEntities[i];

            if (buildingEntity.IsCurrentlyTravellable())
            {
                return buildingEntity;
            }
        }

        return null;
    }

    public void TravelToBuilding(GameEntity buildingToTravelTo, bool closeUI)
    {
        // A null target skips the move but still closes or refreshes the screen.
        if(buildingToTravelTo != null)
        {
            GetBuildingManager().MoveToBuilding(buildingToTravelTo.entityID, true, false);
        }

        if(closeUI)
        {
            ReturnFromFastTravel();
        }
        else
        {
            UpdatePanel();
        }
    }

    /// <summary>
    /// Order matters: the return button closes this screen first, then MoveToGameEntity runs, and
    /// the core UI refreshes last.
    /// </summary>
    public void ReturnFromFastTravel()
    {
        GetUIManager().PressReturnButton();
        GetUIManager().MoveToGameEntity();
        GetUIManager().coreUI.UpdatePanel();
    }
}
