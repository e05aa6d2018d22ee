using UnityEngine;

/// <summary>
/// Holds data about a specific entity of that type i.e
/// Generator could hold Generator 1..Generator 10
/// numbers 1 to 10 would be each respective id/level of entity
/// </summary>
public class GameEntity : GameClass
{
    public EntityID entityID;

    /// <summary>
    /// Name
    /// </summary>
    public string entityName;
    /// <summary>
    /// Description
    /// </summary>
    public string entityDesc;
    /// <summary>
    /// Cost
    /// </summary>
    public double[] costAmount;
    /// <summary>
    /// Icon
    /// </summary>
    public Sprite[] entityIcon;

    /// <summary>
    /// Level
    /// </summary>
    private int level = -1;

    public UIPanel panelOverride;

    public virtual string GetNextEntityDesc() { return GetEntityDesc(); }
    public virtual string GetLongDesc() { return GetEntityDesc(); }
    public virtual EmpowerEntity GetEmpowerEntity() { return null; }

    #region Virtual Functions

    /// <summary>
    /// Resets the entity
    /// </summary>
    public virtual void ResetEntity()
    {
        SetLevel(0);
    }
    /// <summary>
    /// When pressing the button you usually attempt to purchase
    /// </summary>
    public virtual void PressPanelButton()
    {
        PurchaseEntity();
    }

    /// <summary>
    /// Gets the panel override
    /// </summary>
    public UIPanel GetPanelOverride()
    {
        return panelOverride;
    }

    /// <summary>
    /// Gets the EntityID used for save slot
    /// </summary>
    public EntityID GetEntityID() { return entityID; }

    /// <summary>
    /// Returns whether the entity is unlocked
    /// </summary>
    public virtual bool IsUnlocked()
    {
        if (GetLevel() > 0) { return true; }
        return false;
    }

    /// <summary>
    /// Unlocks/Progress the entity to the next level
    /// </summary>
    public virtual void UnlockEntity()
    {
        SetLevel(1);
    }

    /// <summary>
    /// Locks/Resets the entity to the base level
    /// </summary>
    public virtual void LockEntity()
    {
        SetLevel(0);
    }

    public virtual bool ChoiceEntity()
    {
        return false;
    }

    public virtual GameEntity GetChosenEntity()
    {
        return null;
    }

    public virtual string GetEntityName() { return entityName; }
    public virtual string GetEntityDesc() { return entityDesc; }
    public virtual Sprite GetEntityIcon() 
    {
        if (entityIcon.Length > 0) { return entityIcon[0]; }
        return null;
    }

    public virtual GameEntity GetLinkedEntity(int number)
    {
        return null;
    }
    /// <summary>
    /// Returns the number of linked entities
    /// </summary>
    /// <returns></returns>
    public virtual int GetNumberOfLinkedEntities()
    {
        return 0;
    }
    /// <summary>
    /// Returns whether the choice has been made
    /// </summary>
    /// <returns></returns>
    public virtual bool MadeChoice()
    {
        return false;
    }

    /// <summary>
    /// When pressing a choice button on the UI
    /// </summary>
    /// <param name="number"></param>
    public virtual void PressChoiceButton(int number)
    {
        if (GetLinkedEntity(number).PurchaseEntity())
        {
        }
    }

    /// <summary>
    /// The text for the level should correspond to the level of the upgrade you're buying
    /// i.e 1 for first time and so forth
    /// </summary>
    /// <returns></returns>
    public virtual string GetLevelText()
    {
        if (IsEntityMaxLevel()) { return "Maxed"; }
        return "Level " + (GetLevel() + 1);
    }

    /// <summary>
    /// Get the text string of the cost of the entity
    /// </summary>
    /// <returns></returns>
    public virtual string GetCostString()
    {
        if (GetCostAmount() == 0) { return "Free"; }
        return ConvertNumberToNiceNumber(GetCostAmount());
    }

    /// <returns>The cost type gold/gems</returns>
    public virtual ResourceID GetCostType()
    {
        return ResourceID.Gold;
    }

    /// <returns>The cost itself</returns>
    public virtual double GetCostAmount()
    {
        if (costAmount.Length > 0 && GetLevel() >= costAmount.Length) { return costAmount[costAmount.Length-1]; }
        if (costAmount.Length > 0) { return costAmount[GetLevel()]; }
        return 0;
    }

    /// <summary>
    /// Checks to see if player has enough currency to buy
    /// </summary>
    /// <returns></returns>
    public virtual bool CanAfford()
    {
        return CanAfford(GetCostType(), GetCostAmount(), GetCostEntity());
    }

    public virtual GameEntity GetCostEntity() { return null; }

    /// <summary>
    /// Purchases the entity
    /// </summary>
    public virtual bool PurchaseEntity()
    {
        if (IsEntityMaxLevel())
        {
            // entity is already max level
            return false;
        }

        bool purchased = false;
        if (CanAfford())
        {
            if (ApplyCost(GetCostType(), GetCostAmount(), GetCostEntity()))
            {
                PurchasedEntity(0);
                OnPurchasedCore();
                OnPurchased();
                purchased = true;
            }
        }
        else
        {
            CantAfford();
        }

        return purchased;
    }

    /// <summary>
    /// Called when purchased
    /// </summary>
    public virtual void OnPurchased()
    {
        
    }

    public virtual void OnPurchasedCore()
    {

    }

    /// <summary>
    /// Shows a message when the player doesn't have the funds
    /// </summary>
    private void CantAfford()
    {
        GetUIManager().ShowConfirmMessage(this, ConfirmUIID.NotEnoughCurrency);
    }

    /// <summary>
    /// Add a number to the entity E.g for purchasing in bulk
    /// </summary>
    /// <param name="amount"></param>
    public virtual void PurchasedEntity(double amount)
    {
        SetLevel(GetLevel() + 1);
        GetUIManager().MoveToGameEntity();
    }

    public virtual void UpdateEntity()
    {

    }

    /// <summary>
    /// Returns the level
    /// </summary>
    public virtual int GetLevel()
    {
        level = GetSaveManager().GetSaveData("Entity" + entityID + "Level");
        return level;
    }

    /// <summary>
    /// Sets the level
    /// </summary>
    public virtual void SetLevel(int amount) 
    { 
        level = amount;
        GetSaveManager().SaveData("Entity" + entityID + "Level", amount);
    }

    public virtual bool IsEntityMaxLevel()
    {
        // Default Entity will always be max level
        return true;
    }

    public virtual int GetMaxLevel()
    {
        return 0;
    }
    /// <summary>
    /// Returns true if the entity should show a confirm when descending
    /// </summary>
    /// <returns></returns>
    public virtual bool ShowResearchConfirm()
    {
        return false;
    }

    /// <summary>
    /// Returns true if the entity should show a confirm when descending
    /// </summary>
    /// <returns></returns>
    public virtual bool ShowCombatConfirm()
    {
        return false;
    }

    /// <summary>
    /// Returns true if the entity should show a confirm when descending
    /// </summary>
    /// <returns></returns>
    public virtual bool ShowGoldGenConfirm()
    {
        return false;
    }
    /// <summary>
    /// Returns true if the entity should move to building
    /// </summary>
    /// <returns></returns>
    public virtual bool IsBuilding()
    {
        return false;
    }

    public virtual string GetCategoryText()
    {
        if (GetLevel() == 0) { return "This building has not been revolutionized. It produces only a little gold."; }
        return "This is a gold generating building. It generates gold every second and every tap.";
    }

    /// <summary>
    /// Returns true if the entity should move to building
    /// </summary>
    public virtual bool IsIAP()
    {
        return false;
    }

    /// <summary>
    /// Returns the max level for defeating an achievement
    /// </summary>
    public virtual int GetMaxLevelForAchievements()
    {
        return 0;
    }

    #endregion

}
