/*
 * A building slot that holds several alternative buildings and acts as whichever one has been
 * built. GetChosenEntity picks the built alternative, and most getters forward to it. With nothing
 * built they fall back to the slot's own name, description, icon, villager or id. Initialize and
 * ResetEntity pass through to every alternative, giving each position 0 and this slot's city. The
 * core button opens the choice UI until something is built, then asks to confirm an upgrade of the
 * chosen building.
 */
using UnityEngine;

public class ChoiceBuildingEntity : BuildingEntity {

	public BuildingEntity[] buildingEntites;

    public override bool ShowLaterConvo() {
        BuildingEntity tempBuilding = (BuildingEntity) GetChosenEntity();
        if (tempBuilding != null) {
            return true;
        }
        return false;

    }
    public override Villager GetVillager() {
        BuildingEntity tempBuilding = (BuildingEntity)GetChosenEntity();
        if (tempBuilding != null) {
            return tempBuilding.GetVillager();
        }
        return initialVillager;

    }

    public override string GetActiveBuildingString() {
        BuildingEntity tempBuilding = (BuildingEntity)GetChosenEntity();
        if (tempBuilding != null) {
            return tempBuilding.GetActiveBuildingString();
        }
        // With nothing built, the slot's own entity id is returned as text.
        return entityID + "";
    }
    public override string GetChoiceName() {
		return "Build?";
	}

	public override void Initialize (int number, City newLinkedCity)
	{
		base.Initialize (number, newLinkedCity);
		for (int i = 0; i < buildingEntites.Length; i++) {
            buildingEntites[i].Initialize(0, newLinkedCity);
        }
	}

	public override void ResetEntity()
	{
		base.ResetEntity ();
		for (int i = 0; i < buildingEntites.Length; i++) {
			buildingEntites [i].ResetEntity ();
		}
	}

	/// <summary>
	/// The slot counts as unlocked only once one alternative has been built.
	/// </summary>
	public override bool IsUnlocked()
	{
		return MadeChoice ();
	}
	public override void PressCoreButton ()
	{
		if (MadeChoice())
			GetUIManager().ShowConfirmMessage(GetChosenEntity(), ConfirmUIID.UpgradeEntity);
		else
			GetUIManager().ShowChoiceUI();
	}

    public override bool ChoiceEntity() {
        return true;
    }

    public override int GetNumberOfLinkedEntities ()
	{
		return buildingEntites.Length;
	}

    public override bool IsBuildingTravellable()
	{
		return false;
	}

	/// <summary>
	/// Scans in array order and returns the first alternative whose level is above zero. Returns
	/// null when none is built, which the null checks in the other getters rely on.
	/// </summary>
	public override GameEntity GetChosenEntity ()
	{
		for (int i = 0; i < buildingEntites.Length; i++) {
			if (buildingEntites[i].GetLevel() > 0) {
				return buildingEntites[i];
			}
		}
		return null;
	}

	public override string GetEntityName()
	{
		if (GetChosenEntity() != null)
		{
			return GetChosenEntity ().GetEntityName();
		}
		return entityName;
	}

	public override string GetEntityDesc() {
		if (GetChosenEntity() != null)
		{
			return GetChosenEntity ().GetEntityDesc();
		}
		return entityDesc;
	}

	public override Sprite GetEntityIcon ()
	{
		if (GetChosenEntity() != null)
		{
			return GetChosenEntity ().GetEntityIcon();
		}
		// With no choice, the slot's first icon is used, or null if the icon array is empty.
		if (entityIcon.Length > 0) {
			return entityIcon [0];
		}
		return null;
	}

	/// <summary>
	/// An empty slot costs nothing; otherwise the chosen building's cost is used.
	/// </summary>
	public override double GetCostAmount ()
	{
		if (GetChosenEntity () == null) {
			return 0;
		}
		return GetChosenEntity ().GetCostAmount();
	}

	public override bool MadeChoice ()
	{
		if (GetChosenEntity() != null) {
			return true;
		}
		return false;
	}

	public override GameEntity GetLinkedEntity (int number)
	{
		// Numbers at or past the array length give null.
		if (number < buildingEntites.Length) {
			return buildingEntites[number];
		}
        return null;
	}

    public override void UpdateEntity()
    {
        for (int i = 0; i < buildingEntites.Length; i++)
        {
            buildingEntites[i].UpdateEntity();
        }
    }

        /// <summary>
        /// The upgrade panel shows only for a built alternative that can still level up.
        /// </summary>
        public override bool ShowBuildingUpgradePanel() {
		if (GetChosenEntity () == null)
			return false;

		if (GetChosenEntity ().IsEntityMaxLevel ()) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// The choice panel shows only when this slot itself is at max level and no alternative has
	/// been built yet.
	/// </summary>
	public override bool ShowChoicePanel ()
	{
		if (IsEntityMaxLevel ()) {
		
			if (MadeChoice ()) {
				return false;
			}
			return true;
		}
		return false;
	}

	public override bool ShowLinkedResearchPanel (int number)
	{
		return false;
	}

	/// <summary>
	/// The empty-slot text replaces the base upgrade description until something is built.
	/// </summary>
	public override string GetUpgradeDesc ()
	{
		if (GetChosenEntity () == null)
			return "Build something to fill this space.";
		return base.GetUpgradeDesc ();
	}
	public override string GetUpgradeName()
	{
		if (GetChosenEntity () == null)
			return "Build Something?";
		return base.GetUpgradeName ();
	}

	public override string GetCategoryText ()
	{
        if (GetChosenEntity() == null)
        {
            return "This is an empty patch, you can build something here.";
        }
        return GetChosenEntity().GetCategoryText();
    }

	public override string GetLevelText ()
	{
		if (GetChosenEntity () == null) {
			return "Not Upgradable";
		}
        return GetChosenEntity().GetLevelText();
    }
}
