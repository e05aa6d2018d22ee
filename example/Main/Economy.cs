// The Main scene's economy: the daily rewards, the offline gold advert, research and empower
// upgrades, and the economy's buildings (bribe, research, villager level, choice, perk,
// shop, reward, stocks, prison, travel, move-on and cutscene buildings, and city2's gold buildings).
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A reward, paid in its cost type, that grants an amount of a resource.</summary>
    static T Reward<T>(string name, EntityID id, Component parent, ResourceID costType, double cost, ResourceID rewardType, double amount) where T : RewardEntity
    {
        // These rewards are live children of the parent, not prefabs.
        T r = Kit.Add<T>(name, parent);
        r.entityID = id;
        r.entityName = name;
        r.entityDesc = name + ".";
        r.costType = costType;
        // Each reward has a single price, held in a one-element array.
        r.costAmount = new[] { cost };
        r.rewardType = rewardType;
        r.rewardAmount = amount;
        // For example, the first daily reward looks up "Day1Icon".
        r.entityIcon = Icons(name + "Icon");
        return r;
    }

    /// <summary>A research with one cost a level; bonuses[0] is the bonus before the first level.</summary>
    static T Research<T>(EntityID id, string name, Component parent, BonusID bonus, ResourceID costType, double[] costs, double[] bonuses, string effect) where T : ResearchEntity
    {
        T r = Kit.Add<T>(id.ToString(), parent);
        r.entityID = id;
        r.entityName = name;
        r.entityDesc = name + ": " + effect + ".";
        r.longDesc = name + " " + effect + " for good.";
        r.bonusID = bonus;
        r.costType = costType;
        r.costAmount = costs;
        r.bonusAmount = bonuses;
        // There is one description per bonus entry: index 0 reads "not learnt", and index i reads
        // like "Gold Leaf 1: gold per tap +0.25.". So n costs go with n + 1 bonus entries.
        r.researchDesc = bonuses.Select((b, i) => i == 0 ? name + ": not learnt." : name + " " + i + ": " + effect + " +" + b + ".").ToArray();
        r.entityIcon = Icons(id + "Icon");
        return r;
    }

    static ResearchEntity Research(EntityID id, string name, Component parent, BonusID bonus, ResourceID costType, double[] costs, double[] bonuses, string effect)
    {
        return Research<ResearchEntity>(id, name, parent, bonus, costType, costs, bonuses, effect);
    }

    /// <summary>A holder under the research manager whose research counts towards the bonuses.</summary>
    static ResearchHolder Holder(string name, bool clearOnReset, params ResearchEntity[] research)
    {
        // The name is qualified because the parameter called research hides the static field.
        ResearchHolder h = Kit.Add<ResearchHolder>(name, MainScene.research);
        h.research = research;
        h.clearOnReset = clearOnReset;
        // Adding to researchHolders is what counts the holder, whether or not its return value is
        // kept.
        researchHolders.Add(h);
        return h;
    }

    /// <summary>A building that a choice building holds: not on the road, built in its place.</summary>
    static T Sub<T>(ChoiceBuildingEntity choice, EntityID id, int levels, string villager) where T : BuildingEntity
    {
        // The building is made under the choice building, not on a city's road.
        return Folk(Made<T>(id, choice, levels), villager);
    }

    static EmpowerEntity Empower(GoldGenBuildingEntity building, string name, EntityID id)
    {
        // Empower costs 200 gems for one level with bonus 2. The generic descriptions built here
        // are then replaced by the two below.
        EmpowerEntity e = Research<EmpowerEntity>(id, "Empower " + name, building, BonusID.None, ResourceID.Gems, new double[] { 200 }, new double[] { 0, 2 }, "doubles gold");
        e.researchDesc = new[] { "Doubles the gold of the " + name + ".", "The " + name + "'s gold is doubled." };
        e.empoweredEntity = building;
        // The link runs both ways: the upgrade knows its building, and the building knows its
        // upgrade.
        return building.empowerEntity = e;
    }

    static void Economy()
    {
        DailyRewardUI daily = ui.dailyRewardUI;
        // The prizes and amounts are parallel arrays. Day i+1 is priced at i+1 in the Day resource
        // and grants prizes[i] × amounts[i], so Day5 grants 300 Gold.
        ResourceID[] prizes = { ResourceID.Gold, ResourceID.Gems, ResourceID.GambleTokens, ResourceID.CommonChests, ResourceID.Gold, ResourceID.DragonTokens, ResourceID.Gems };
        double[] amounts = { 60, 10, 3, 1, 300, 1, 50 };
        daily.dailyRewardEntities = new RewardEntity[7];
        for (int i = 0; i < 7; i++)
            daily.dailyRewardEntities[i] = Reward<RewardEntity>("Day" + (i + 1), EntityID.None, daily, ResourceID.Day, i + 1, prizes[i], amounts[i]);

        OfflineGoldUI offline = ui.offlineUI;
        offline.doubleGoldReward = Reward<AdReward>("DoubleOfflineGold", EntityID.AdRewardOfflineGold, offline, ResourceID.None, 0, ResourceID.DoubleOfflineGold, 1);
        offline.doubleGoldReward.purchaseOption = PurchaseOption.purchaseOncePerDay;

        // Empower: a gem upgrade that doubles a gold building's gold.
        Empower((GoldGenBuildingEntity)cityBuildings[city1][0], "Cottage", EntityID.EmpowerCottage);
        Empower((GoldGenBuildingEntity)cityBuildings[city1][1], "Weavers", EntityID.EmpowerWeavers);

        // The alien's research in the future, paid in alien credits; kept through a time warp.
        ResearchBuilding alien = (ResearchBuilding)cityBuildings[timeWarp].First(b => b.entityID == EntityID.BuildingRedAlien);
        alien.achievementID = EntityID.AchievementAlien1;
        // clearOnReset is false, so the alien's research is kept through a reset. The building
        // links to the same array the holder holds.
        alien.linkedResearch = Holder("AlienResearch", false,
            Research(EntityID.ResearchAlienGoldPerTap, "Alien Tapping", alien, BonusID.BonusGoldPerTap, ResourceID.PrestigePoints, new double[] { 10, 30, 90 }, new[] { 0, 0.5, 1, 2 }, "gold per tap"),
            Research(EntityID.ResearchAlienGoldPerSec, "Alien Industry", alien, BonusID.BonusGoldPerSec, ResourceID.PrestigePoints, new double[] { 10, 30 }, new[] { 0, 0.5, 1 }, "gold per second")).research;

        // The rest of the hamlet: a bribe, the castle's research, the villager bonus, the seers who
        // send you on, and the time machine to the future.
        BribeBuilding bribe = Building<BribeBuilding>(city1, EntityID.BuildingBribe1, 1);
        bribe.initialVillager = Villager(bribe, "Beggar");
        bribe.unrestToRemove = 100;
        Others(bribe);

        // Unlike the alien's research, the castle's research is paid in gold and cleared on reset.
        ResearchBuilding castle = Folk(Building<ResearchBuilding>(city1, EntityID.BuildingCastle, 2), "Scholar");
        castle.achievementID = EntityID.AchievementCastle;
        castle.linkedResearch = Holder("CastleResearch", true,
            Research(EntityID.ResearchCastle1, "Gold Leaf", castle, BonusID.BonusGoldPerTap, ResourceID.Gold, new double[] { 50000, 200000, 800000 }, new[] { 0, 0.25, 0.5, 1 }, "gold per tap"),
            Research(EntityID.ResearchCastle2, "Taxes", castle, BonusID.BonusGoldPerSec, ResourceID.Gold, new double[] { 80000, 300000 }, new[] { 0, 0.5, 1 }, "gold per second")).research;

        VillagerLevelBuilding villageGreen = Folk(Building<VillagerLevelBuilding>(city1, EntityID.BuildingVillagerLevel1, 1), "Elder");
        // Village Pride has no holder of its own; it is counted through TownResearch below,
        // together with the statue bonus.
        ResearchEntity villagerBonus = Research(EntityID.ResearchVillagerLevelGoldPerTap, "Village Pride", villageGreen, BonusID.BonusGoldPerTap, ResourceID.VillagerLevel, new double[] { 10, 25 }, new[] { 0, 0.1, 0.25 }, "gold per tap");
        villageGreen.linkedResearch = new[] { villagerBonus };

        Others(Building<MoveToNextBuilding>(city1, EntityID.BuildingSeers, 1));
        TravelBuilding machine = Building<TravelBuilding>(city1, EntityID.Portal, 1);
        // Using the machine moves the player to the time warp portal.
        machine.moveLocation = EntityID.BuildingTimeWarpPortal;
        Others(machine);

        // The town: two gold buildings, a perk, a statue or a pole, a shop, a reward, stocks, a
        // prison and a cutscene on the road.
        Gold(city2, EntityID.BuildingFishery, 3, "Fisher");
        Gold(city2, EntityID.BuildingSmithy, 3, "Smith");

        PerkBuilding perks = Folk(Building<PerkBuilding>(city2, EntityID.BuildingPerkWizard1, 2), "Wizard");
        perks.researchEntities = Holder("PerkResearch", true,
            Research(EntityID.ResearchPropoganda1, "Propaganda", perks, BonusID.BonusMaxUnrest, ResourceID.Gems, new double[] { 50 }, new double[] { 0, 500 }, "maximum unrest"),
            Research(EntityID.ResearchWarFactory1, "Golden Touch", perks, BonusID.BonusCriticalGold, ResourceID.Gems, new double[] { 50 }, new double[] { 0, 99 }, "critical tap chance")).research;

        // The choice building offers the statue and the pole, each built in its place.
        ChoiceBuildingEntity choice = Folk(Building<ChoiceBuildingEntity>(city2, EntityID.BuildingStatuePole1, 1), "Sculptor");
        StatueBuilding statue = Sub<StatueBuilding>(choice, EntityID.BuildingStatue1, 3, "Statue Keeper");
        // Both statue levels cost 0 gold, with bonuses of 0.05 and then 0.1.
        ResearchEntity statueBonus = Research(EntityID.ResearchStatue1, "Statue", statue, BonusID.BonusGold, ResourceID.Gold, new double[] { 0, 0 }, new[] { 0, 0.05, 0.1 }, "gold from all sources");
        statue.linkedEntityToPurchase = statueBonus;
        PoleEntity pole = Sub<PoleEntity>(choice, EntityID.BuildingPole1, 2, "Crier");
        // The pole's purchase is free and grants 50 UnrestPercentage.
        pole.linkedEntityToPurchase = Reward<RewardEntity>("PoleUnrest", EntityID.None, pole, ResourceID.None, 0, ResourceID.UnrestPercentage, 50);
        choice.buildingEntites = new BuildingEntity[] { statue, pole };
        // The returned holder is not kept; registering it in researchHolders is all that is
        // needed.
        Holder("TownResearch", true, villagerBonus, statueBonus);

        ShopBuildingEntity shop = Folk(Building<ShopBuildingEntity>(city2, EntityID.BuildingItemTrader1, 2), "Trader");
        shop.shopName = "Item Trader";
        shop.shopDesc = "Buy tokens and gold here.";
        // The shop sells 5 gamble tokens for 100000 gold and 60 gold for 20 gems.
        shop.gameEntitiesForSale = new GameEntity[]
        {
            Reward<RewardEntity>("GambleTokens", EntityID.None, shop, ResourceID.Gold, 100000, ResourceID.GambleTokens, 5),
            Reward<RewardEntity>("BagOfGold", EntityID.None, shop, ResourceID.Gems, 20, ResourceID.Gold, 60),
        };

        RewardBuilding reward = Folk(Building<RewardBuilding>(city2, EntityID.BuildingBonus1, 2), "Herald");
        // The city reward is priced at 1 CityComplete and pays 100 gems. The next line limits it
        // to a single purchase.
        reward.linkedEntityToPurchase = Reward<RewardEntity>("CityReward", EntityID.RewardCity1Complete, reward, ResourceID.CityComplete, 1, ResourceID.Gems, 100);
        ((RewardEntity)reward.linkedEntityToPurchase).purchaseOption = PurchaseOption.PurchaseOnce;

        StocksBuilding stocks = Folk(Building<StocksBuilding>(city2, EntityID.BuildingStocks1, 2), "Prisoner");
        // The pardon trades 200000 gold for 5 power crystals.
        stocks.linkedEntityToPurchase = Reward<RewardEntity>("Pardon", EntityID.None, stocks, ResourceID.Gold, 200000, ResourceID.PowerCrystals, 5);

        PrisonBuilding prison = Folk(Building<PrisonBuilding>(city2, EntityID.Court, 2), "Jailer");
        prison.achievementID = EntityID.AchievementPrison;
        // The prison gets two locks, each a BuildingLevel requirement with 1: one on the bribe
        // building, one on the stocks.
        prison.prisoners = new[] { Lock(prison, LockRequirement.BuildingLevel, EntityID.BuildingBribe1, 1), Lock(prison, LockRequirement.BuildingLevel, EntityID.BuildingStocks1, 1) };
        prison.linkedResearch = Holder("PrisonResearch", true,
            Research(EntityID.ResearchPrison1, "Curfew", prison, BonusID.BonusUnrestPerSec, ResourceID.Gold, new double[] { 1000000, 3000000 }, new double[] { 0, 1, 2 }, "less unrest per second"),
            Research(EntityID.ResearchPrison2, "Informers", prison, BonusID.BonusUnrestPerBribe, ResourceID.Gold, new double[] { 500000 }, new double[] { 0, 50 }, "unrest per bribe")).research;

        CutsceneBuilding cutscene = Building<CutsceneBuilding>(city2, EntityID.BuildingCutsceneReset, 1);
        cutscene.initialVillager = Villager(cutscene, "Stranger");
        // The cutscene building gets a Stranger villager and has its cutscene flag set.
        cutscene.cutscene = true;
        Others(cutscene);

        // The sky and the clouds are set up from here, after the economy's buildings.
        Dressing();
    }
}
