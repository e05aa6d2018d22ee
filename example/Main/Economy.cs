// The Main scene's economy: the daily rewards and the buildings of the economy's jobs.
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A reward, paid in its cost type, that grants an amount of a resource.</summary>
    static T Reward<T>(string name, EntityID id, Component parent, ResourceID costType, double cost, ResourceID rewardType, double amount) where T : RewardEntity
    {
        T r = Kit.Add<T>(name, parent);
        r.entityID = id;
        r.entityName = name;
        r.entityDesc = name + ".";
        r.costType = costType;
        r.costAmount = new[] { cost };
        r.rewardType = rewardType;
        r.rewardAmount = amount;
        r.entityIcon = Icons(name + "Icon");
        return r;
    }

    static void Economy()
    {
        DailyRewardUI daily = ui.dailyRewardUI;
        ResourceID[] prizes = { ResourceID.Gold, ResourceID.Gems, ResourceID.GambleTokens, ResourceID.CommonChests, ResourceID.Gold, ResourceID.DragonTokens, ResourceID.Gems };
        double[] amounts = { 60, 10, 3, 1, 300, 1, 50 };
        daily.dailyRewardEntities = new RewardEntity[7];
        for (int i = 0; i < 7; i++)
            daily.dailyRewardEntities[i] = Reward<RewardEntity>("Day" + (i + 1), EntityID.None, daily, ResourceID.Day, i + 1, prizes[i], amounts[i]);
    }
}
