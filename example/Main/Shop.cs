// The Main scene's shop: the in-app purchases that IAPManager sells through the billing service.
using UnityEngine;

public static partial class MainScene
{
    /// <summary>An in-app item sold under its product id, granting its rewards.</summary>
    static IAPItem InApp(string name, string productId, bool consumable, params RewardEntity[] rewards)
    {
        IAPItem item = Kit.Add<IAPItem>(name, iap);
        item.entityName = item.title = name;
        item.entityDesc = item.desc = name + ".";
        item.inAppid = productId;
        item.consumable = consumable;
        item.saveString = name;
        item.rewards = rewards;
        item.entityIcon = Icons(name + "Icon");
        inApps.Add(item);
        return item;
    }

    static void Shop()
    {
        iap.packInApps = new[]
        {
            InApp("StarterPack", "starter_pack", false, Reward<RewardEntity>("StarterGems", EntityID.None, iap, ResourceID.None, 0, ResourceID.Gems, 500)),
        };
        ShopUI shop = ui.shopUI;
        shop.newplayerDeal = iap.packInApps[0];
        shop.goldDeal = iap.packInApps[0];
    }
}
