// The Main scene's shop: the in-app purchases that IAPManager sells through the billing service,
// the gem-priced packs, the Tapjoy offerwall entry, the rate prompt, and the options screen's
// switches and links.
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>A reward that an in-app item grants.</summary>
    static RewardEntity Grant(string name, ResourceID type, double amount)
    {
        return Reward<RewardEntity>(name, EntityID.None, iap, ResourceID.None, 0, type, amount);
    }

    /// <summary>A pack bought with gems, shown on the shop's reward panel.</summary>
    static RewardEntity GemPack(string name, UIPanel panel, double gems, ResourceID type, double amount)
    {
        RewardEntity pack = Reward<RewardEntity>(name, EntityID.None, iap, ResourceID.Gems, gems, type, amount);
        pack.panelOverride = panel;
        return pack;
    }

    static void Shop()
    {
        ShopUI shop = ui.shopUI;
        UIPanel rewardPanel = Template<RewardPanel>("RewardPanel", shop);
        iap.packInApps = new[]
        {
            InApp("StarterPack", "starter_pack", false, Grant("StarterGems", ResourceID.Gems, 500)),
            InApp("NoAdverts", "remove_ads", false, Grant("RemoveAdverts", ResourceID.RemoveAds, 1)),
            InApp("HoldToTap", "hold_to_tap", false, Grant("HoldToTapPerk", ResourceID.HoldToTap, 1)),
            InApp("DragonCloakPack", "dragon_cloak", false, Grant("DragonCloakSkin", ResourceID.None, 1)),
        };
        // The King's Dragon Cloak is sold only in its pack, which also leads the gems tab until bought.
        iap.packInApps[3].rewards[0].rewardEntity = entourage.king.entoruageSkins[3];
        shop.skinsDeal = new[] { iap.packInApps[3] };
        iap.gemInApps = new[]
        {
            InApp("GemPouch", "gems_small", true, Grant("PouchGems", ResourceID.Gems, 100)),
            InApp("GemBag", "gems_large", true, Grant("BagGems", ResourceID.Gems, 600)),
        };
        iap.goldPackages = new[]
        {
            InApp("GoldSack", "gold_small", true, Grant("SackGold", ResourceID.Gold, 3600)),
            InApp("GoldCart", "gold_large", true, Grant("CartGold", ResourceID.Gold, 36000)),
        };
        iap.chestPackages = new[]
        {
            GemPack("DailyChest", rewardPanel, 10, ResourceID.CommonChests, 1),
            GemPack("RareChestPack", rewardPanel, 50, ResourceID.RareChests, 1),
            GemPack("EpicChestPack", rewardPanel, 150, ResourceID.EpicChests, 1),
        };
        // The daily chest is sold once a day: it has an id of its own for its save key.
        iap.chestPackages[0].entityID = (EntityID)2000;
        iap.chestPackages[0].purchaseOption = PurchaseOption.purchaseOncePerDay;
        iap.goldTappers = new[]
        {
            GemPack("GoldTapperHour", rewardPanel, 20, ResourceID.GoldTapper, 3600),
            GemPack("GoldTapperDay", rewardPanel, 200, ResourceID.GoldTapper, 86400),
        };
        iap.tapJoy = GemPack("FreeGems", rewardPanel, 0, ResourceID.TapJoy, 0);
        iap.tapJoy.costType = ResourceID.None;
        iap.tapJoy.entityDesc = "Complete offers for free gems.";

        shop.newplayerDeal = InApp("NewPlayerDeal", "new_player_deal", false, Grant("DealGems", ResourceID.Gems, 200), Grant("DealChest", ResourceID.RareChests, 1));
        shop.newplayerDeal.promotionalText = "Once only";
        shop.goldDeal = InApp("GoldDeal", "gold_deal", false, Grant("DealGold", ResourceID.Gold, 7200), Grant("DealTapper", ResourceID.GoldTapper, 3600));
        shop.goldDeal.overrideDescWithGoldAmount = true;
        shop.goldDeal.promotionalText = "Once only";

        Kit.Add<Text>("reviewText", ui.reviewUI.mainPanel).text = "Enjoying the kingdom? Rate the game.";
        Kit.Add<PressRateButton>(ui.reviewUI.mainPanel);

        OptionsUI options = ui.optionsUI;
        options.creditsPanel = Kit.Add<Transform>("creditsPanel", options.mainPanel);
        options.moreGamesPanel = Kit.Add<Transform>("moreGamesPanel", options.mainPanel);
        Kit.Add<OpenLink>("OpenLink", options.creditsPanel).linkString = "https://example.com/credits";
        Kit.Add<OpenLink>("OpenLinkNews", options.creditsPanel).linkString = "https://example.com/news";
        Kit.Add<OpenOtherApp>("OpenOtherApp", options.moreGamesPanel).googlePlayString = "com.example.castles";
        Kit.Add<OpenOtherApp>("OpenOtherAppDragons", options.moreGamesPanel).googlePlayString = "com.example.dragons";
        Kit.Add<FaceBookLogEvent>(options.mainPanel);
        Kit.Add<ResetVariables>(options.mainPanel);
    }
}
