/// <summary>
/// Keeps a resource amount in the save manager under a key built from resourceID, so every read and
/// write goes through saved data and no field holds it. AddCurrencyAmount is the usual way in. For
/// gold it also updates gold per second, the gold achievement and the earn-gold quest. It then
/// writes through SetCurrencyAmount, which clamps at zero, enters or leaves a revolution when
/// unrest moves the revolution state, and refreshes the currency UI. DecayCurrency lowers a
/// positive amount by one per call and refreshes the combat panel when a spell or dragon timer
/// reaches zero.
/// </summary>
public class Currency : GameEntity
{
    public bool resetOnPrestige;
    public ResourceID resourceID;
    public bool time;
    public bool openShopIfNotEnough;
    public int panelNumber;
    public bool showNumberOnConfirmPanel;

    public void DecayCurrency()
    {
        // At zero or below nothing happens, so repeated calls after expiry do no work.
        if(GetCurrencyAmount() > 0)
        {
            AddCurrencyAmount(-1);
            // Fractional amounts end here too: 0.4 minus 1 gives -0.6, which is stored as 0.
            if (GetCurrencyAmount() <= 0)
            {
                SetCurrencyAmount(0);
                if (resourceID == ResourceID.Spell1 || resourceID == ResourceID.Spell2 || resourceID == ResourceID.Spell3 || resourceID == ResourceID.DragonTime)
                {
                    GetUIManager().combatUI.UpdatePanel();
                }
            }
        }
    }

    public bool IsTime()
    {
        return time;
    }

    public void GetMoreCurrency()
    {
        if (openShopIfNotEnough)
        {
            GetUIManager().ShowShopUI(panelNumber);
        }
    }

    public override bool IsEntityMaxLevel()
    {
        return false;
    }

    public override void PurchasedEntity(double amount)
    {
        // Buying a currency adds the bought amount straight to the stored balance.
        AddCurrencyAmount(amount);
    }

    public virtual void SetCurrencyAmount(double amount)
    {
        // The revolution state is read before the write, so a change can be found by comparing it
        // with the state after the write.
        bool wasInRev = InRevolution();
        if(amount < 0)
        {
            amount = 0;
        }
        // The key holds the enum name, so for Gold it is "CurrencyGoldAmount".
        GetSaveManager().SaveDataDouble("Currency" + resourceID + "Amount", amount);
        // Only unrest can start or end a revolution. EnterRevolution and LeaveRevolution fire once
        // per change of state, not on every write.
        if(resourceID == ResourceID.Unrest)
        {
            if (!wasInRev)
            {
                if (InRevolution())
                {
                    GetGameManager().EnterRevolution();
                }
            }
            else
            {
                if (!InRevolution())
                {
                    GetGameManager().LeaveRevolution();
                }
            }
        }
        GetUIManager().UpdateCurrency();
    }

    public virtual double GetCurrencyAmount()
    {
        return GetSaveManager().GetSaveDataDouble("Currency" + resourceID + "Amount");
   }

    public void AddCurrencyAmount(double amount)
    {
        // All gold changes, including negative spends, reach AddGoldPerSec. Only gains count
        // toward the gold achievement and quest.
        if(resourceID == ResourceID.Gold)
        {
            GetCurrencyManager().AddGoldPerSec(amount);
            if(amount > 0)
            {
                GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementGold, amount);
                GetQuestManager().ProgressQuest(QuestID.EarnGold, amount, null, true);
            }
        }
        // The stored amount is read and the sum written back, so the clamp and revolution checks
        // apply to every addition.
        SetCurrencyAmount(GetCurrencyAmount() + amount);
    }
}
