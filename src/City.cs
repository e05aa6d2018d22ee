/*
 * Holds an ordered array of buildings, tracks which one is active, and links to neighbour cities
 * through previousCity and nextCity. InitializeCity must run before any position-based navigation,
 * because it gives each building its array index. GetPreviousBuilding and GetNextBuilding then use
 * that index to step through the array. A city counts as started or complete once its first or
 * last building is currently travellable. That state switches its name, description and icon
 * between the start and end versions. Domination and unrest are summed over its buildings.
 */
using UnityEngine;

public class City : GameEntity {

	public AudioClip cityMusic;
    public bool majorCity;

	/// <summary>
	/// A runtime flag set through SetCurrentlyTravellable, kept apart from the inspector flag
	/// isTravellable that IsTravellable reads.
	/// </summary>
	private bool travellable;
	public bool isTravellable = true;
	public CityID cityID;
	public string startCityName;
	public string endCityName;
	public string startCityDesc;
	public string endCityDesc;
	public bool resets = true;
	public Sprite startCityIcon;
	public Sprite endCityIcon;
	public BuildingEntity[] buildings;
	public City previousCity;
	public City nextCity;
	public BuildingEntity activeBuilding;
	public int cityPosition;
	public AnimatorOverrideController enemySkin;

	public float dominationModifier;

	public override void ResetEntity ()
	{
		// Cities with resets set to false keep their buildings' state when reset.
		if (resets) {
			for (int i = 0; i < buildings.Length; i++) {
				buildings[i].ResetEntity();	
			}
		}
	}
	public bool IsCurrentlyTravellable()
	{
		return travellable;
	}

    public void SetCurrentlyTravellable(bool state)
    {
        travellable = state;
    }

	public AnimatorOverrideController GetEnemySkin()
	{
		return enemySkin;
	}

	/// <summary>
	/// Scales dominationModifier by the share of questable levels gained. Example: modifier 50, max
	/// levels 10 and current levels 4 give 5 * 4 = 20. With zero max levels the float division
	/// gives infinity or NaN.
	/// </summary>
	public float GetDominationAmount()
	{
		float powerAmount = dominationModifier / GetCitysMaxLevels ();
		return powerAmount * GetCitysLevels ();
	}

	/// <summary>
	/// Only buildings with a level above zero add unrest.
	/// </summary>
	public double GetBaseUnrestPerSec ()
	{
		double tempUnrestPerSec = 0;
		for (int i = 0; i < buildings.Length; i++) {
			if (buildings[i].GetLevel() > 0)
            {
				tempUnrestPerSec += buildings[i].GetUnrestPerSec();
			}
		}
		return tempUnrestPerSec;
	}

	public int GetCitysLevels ()
	{
		int tempLevels = 0;
		for (int i = 0; i < buildings.Length; i++) {
			if (buildings[i].IsQuestable())
				tempLevels += buildings[i].GetLevel();
		}
		return tempLevels;
	}
	/// <summary>
	/// Each questable building adds its max level minus one, so a building with max level 6 adds 5.
	/// </summary>
	public int GetCitysMaxLevels ()
	{
		int tempMaxLevels = 0;
		for (int i = 0; i < buildings.Length; i++) {
			if (buildings[i].IsQuestable())
            tempMaxLevels += buildings[i].GetMaxLevel() - 1;
		}
		return tempMaxLevels;
	}

	public string GetCityName()
	{
		if (IsCityComplete()) {
			return endCityName;
		}
		return startCityName;
	}
	public Sprite GetCityIcon()
	{
		if (IsCityComplete()) {
			return endCityIcon;
		}
		return startCityIcon;
	}

	public string GetCityDesc()
	{
		if (IsCityComplete()) {
			return endCityDesc;
		}
		return startCityDesc;
	}

	public bool IsTravellable()
	{
		return isTravellable;
	}

	public int GetPositionNumber()
	{
		return cityPosition;
	}

	/// <summary>
	/// Each building gets its array index as its position, and GetPreviousBuilding and
	/// GetNextBuilding rely on it.
	/// </summary>
	public void InitializeCity (int number)
	{
		cityPosition = number;
		for (int i = 0; i < buildings.Length; i++) {
			buildings[i].Initialize(i, this);
		}
	}

	/// <summary>
	/// Completion follows the last building becoming travellable, and it switches the name, icon
	/// and description to the end versions.
	/// </summary>
	public bool IsCityComplete()
	{
		if (GetLastBuilding ().IsCurrentlyTravellable ())
			return true;
		return false;
	}
	public bool IsCityStarted()
	{
		if (GetFirstBuilding ().IsCurrentlyTravellable ())
			return true;
		return false;
	}
	public City GetNextCity()
	{
		return nextCity;
	}
	public City GetPreviousCity()
	{
		return previousCity;
	}
	
	/// <summary>
	/// True when the active building's position is at or past the last index; GetNextBuilding then
	/// returns null instead of indexing past the end.
	/// </summary>
	public bool EndOfCity()
	{
		if (activeBuilding.GetPositionNumber () >= buildings.Length -1)
			return true;
		return false;
	}
    public bool StartOfCity() {
        if (activeBuilding.GetPositionNumber() <= 0)
            return true;
        return false;
    }
    public void SetToFirstBuilding()
	{
		SetActiveBuilding (GetFirstBuilding ());
	}
	public void SetToLastBuilding()
	{
		SetActiveBuilding (GetLastBuilding ());
	}

	/// <summary>
	/// Both first and last lookups need a non-empty buildings array.
	/// </summary>
	public BuildingEntity GetFirstBuilding()
	{
		return buildings [0];
	}
	public BuildingEntity GetLastBuilding()
	{
		return buildings[buildings.Length -1];
	}

	public BuildingEntity GetActiveBuildingFromCity()
	{
		return activeBuilding;
	}
	public void SetActiveBuilding(BuildingEntity newBuilding)
	{
		activeBuilding = newBuilding;
	}
	/// <summary>
	/// Returns null at position 0 or below; otherwise it returns the building one index before the
	/// active one's position.
	/// </summary>
	public BuildingEntity GetPreviousBuilding()
	{
		if (StartOfCity())
			return null;
		return buildings [GetActiveBuilding ().GetPositionNumber () - 1];
	}
	public BuildingEntity GetNextBuilding()
	{
		if (EndOfCity ())
			return null;
		return buildings[GetActiveBuilding ().GetPositionNumber () + 1];
	}

    /// <summary>
    /// Returns the first building with a matching id, or null.
    /// </summary>
    public BuildingEntity FindBuildingById (EntityID entityID) {
        for (int i = 0; i < buildings.Length; i++) {
            if (buildings[i].entityID == entityID) {
                return buildings[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns 0 when no building matches, which is the same value as the first building's index.
    /// </summary>
    public int FindBuildingsPositionById(EntityID entityID) {
        for (int i = 0; i < buildings.Length; i++) {
            if (buildings[i].entityID == entityID) {
                return i;
            }
        }
        return 0;
    }
}
