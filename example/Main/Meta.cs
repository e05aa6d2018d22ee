// The Main scene's meta game: the capital's bank, tournament grounds and gambling hall, the
// tournaments and their reward packs, the achievements, and the chests with the items they hold.
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>A prize in a reward pack or for a chest's duplicate, granted without a dialog of its own.</summary>
    static RewardEntity Prize(Component pack, ResourceID type, double amount)
    {
        // The prize costs nothing (ResourceID.None, 0) and is named after its resource type, so a
        // pack holding gems and a rare chest has children "Gems" and "RareChests".
        RewardEntity r = Reward<RewardEntity>(type.ToString(), EntityID.None, pack, ResourceID.None, 0, type, amount);
        r.showCurrencyConfirmation = false;
        return r;
    }

    static RewardPack Pack(TournamentEntity t, int place, params (ResourceID type, double amount)[] prizes)
    {
        // Packs are named by place, "Place1" to "Place5", under their tournament, and prizes keep
        // the order in which they were passed.
        RewardPack pack = Kit.Add<RewardPack>("Place" + place, t);
        pack.rewards = prizes.Select(p => Prize(pack, p.type, p.amount)).ToArray();
        return pack;
    }

    /// <summary>A tier of the tournament: four rivals, an hour long, a reward pack for each place.</summary>
    static TournamentEntity Tournament(TournamentID id, string name, int tier)
    {
        TournamentEntity t = Kit.Add<TournamentEntity>(id.ToString(), tournaments);
        t.tournamentID = id;
        t.entityName = name;
        t.entityDesc = "Score more than four rival kings in the " + name + ".";
        t.entityIcon = Icons(id + "Icon");
        t.tournamentTime = 3600;
        // The four rival icons are the id followed by "Rival0" to "Rival3", one for each of the
        // four initial scores.
        t.tournamentIcons = Icons(id + "Rival", 4);
        // Rival scores scale with the tier: the Silver League (tier 2) starts its rivals at 200,
        // 400, 600 and 800.
        t.initialScores = new double[] { 100 * tier, 200 * tier, 300 * tier, 400 * tier };
        // Every prize scales with tier except fifth place's single Gamble Token. For example, the
        // Gold League (tier 3) gives first place 60 gems, a rare chest and 6 Gamble Tokens, and
        // fourth place 180 gold.
        t.rewardPacks = new[]
        {
            Pack(t, 1, (ResourceID.Gems, 20 * tier), (ResourceID.RareChests, 1), (ResourceID.GambleTokens, 2 * tier)),
            Pack(t, 2, (ResourceID.Gems, 10 * tier), (ResourceID.CommonChests, 1)),
            Pack(t, 3, (ResourceID.Gems, 5 * tier), (ResourceID.GambleTokens, tier)),
            Pack(t, 4, (ResourceID.Gold, 60 * tier)),
            Pack(t, 5, (ResourceID.GambleTokens, 1)),
        };
        return t;
    }

    /// <summary>A milestone with a goal and a gem reward for each of its levels.</summary>
    static void Milestone(EntityID id, string name, AchievementType type, bool additive, double[] goals, params double[] gems)
    {
        Achievement a = Kit.Add<Achievement>(id.ToString(), achievements);
        a.entityID = id;
        a.entityName = name;
        a.achievementType = type;
        a.isAdditive = additive;
        // goals and gems are parallel arrays with one entry per level, and every call in Meta
        // passes equal counts.
        a.costAmount = goals;
        a.rewardAmount = gems;
        // Google Play ids number the levels from 1, e.g. "AchievementGold_1" to
        // "AchievementGold_3".
        a.achievementIDGooglePlay = goals.Select((g, i) => id + "_" + (i + 1)).ToArray();
        // One icon is made per goal, e.g. "AchievementMaxItemIcon0" and "AchievementMaxItemIcon1"
        // for Curator. A single-goal milestone would get the unnumbered name "…Icon" from Icons.
        a.entityIcon = Icons(id + "Icon", goals.Length);
        allAchievements.Add(a);
    }

    /// <summary>An item found in chests: each level adds the step to its bonus.</summary>
    static ItemEntity Item(EntityID id, string name, Rarity rarity, BonusID bonus, double step, int levels, bool alien = false)
    {
        // Items are children of research.itemHolder, which Screens creates, so Item can only run
        // after Screens.
        ItemEntity item = Kit.Add<ItemEntity>(id.ToString(), research.itemHolder);
        item.entityID = id;
        item.entityName = name;
        item.rarity = rarity;
        item.alien = alien;
        item.bonusID = bonus;
        // bonusAmount has levels + 1 entries starting at 0. The Apple (step 0.0625, 3 levels) gets
        // 0, 0.0625, 0.125 and 0.1875.
        item.bonusAmount = Enumerable.Range(0, levels + 1).Select(l => l * step).ToArray();
        // Descriptions line up with bonusAmount by index, and index 0 is the not-found state.
        item.researchDesc = item.bonusAmount.Select((b, l) => l == 0 ? name + ": not found yet." : name + " level " + l + ".").ToArray();
        item.entityIcon = Icons(id + "Icon");
        return item;
    }

    /// <summary>A chest: the rarities it holds, its art, gems for a duplicate (shown on the chest screen), its button on the items screen.</summary>
    static ChestButton Chest(RewardChest chest, double gems, params Rarity[] rarities)
    {
        chest.rarities = rarities;
        chest.closedChest = Art(chest.resourceID + "Closed");
        chest.openedChest = Art(chest.resourceID + "Opened");
        chest.costAmount = new double[] { 1 };
        // A duplicate pays 5, 10 or 25 gems for common, rare and epic chests, through a prize
        // owned by the chest currency.
        chest.dupeReward = Prize(chest, ResourceID.Gems, gems);
        // The button goes on the items screen's main panel, so ui.itemUI must already exist.
        ChestButton button = Kit.Add<ChestButton>(chest.resourceID + "Button", ui.itemUI.mainPanel);
        button.rewardChest = chest;
        return button;
    }

    static partial void Meta()
    {
        // The capital: the senate's bank (its cutscene brings the queen), the tournament grounds and
        // the gambling hall, each with a story enemy until it is taken.
        GoldGenBuildingEntity bank = Gold(city3, EntityID.BuildingBank, 3, "Banker");
        // Gold must already have given the bank a laterVillager, or this line throws
        // NullReferenceException.
        bank.laterVillager.villagerBonus = 3;
        bank.cutscene = true;
        ShowEnemy senate = bank.gameObject.AddComponent<ShowEnemy>();
        // The senate leader shows, and teleports, both in the cutscene and in normal play. Its
        // normal lock opens at the bank's own level 1.
        senate.inCutsceneEnemyToShow = senate.normalEnemyToShow = EnemyToShow.SenateLeader;
        senate.inCutsceneTeleports = senate.normalTeleports = true;
        senate.normalLockRequirement = Lock(bank, LockRequirement.BuildingLevel, EntityID.BuildingBank, 1);

        TournamentBuilding grounds = Building<TournamentBuilding>(city3, EntityID.BuildingTournament, 1);
        grounds.initialVillager = Villager(grounds, "Herald");
        Others(grounds);

        GamblingBuilding hall = Building<GamblingBuilding>(city3, EntityID.BuildingPoorHouse, 2);
        hall.initialVillager = Villager(hall, "Beggar");
        hall.laterVillager = Villager(hall, "Dealer", 5);
        Others(hall);
        // A spin costs one Gamble Token. The back-link lets the reward entity reach the hall, as
        // with purchasable skins.
        hall.rewardEntity = Reward<RewardEntity>("Spin", EntityID.None, hall, ResourceID.GambleTokens, 1, ResourceID.None, 1);
        hall.rewardEntity.rewardEntity = hall;
        // Only the normal case is set for the black knight, and unlike the bank the hall is not
        // marked as a cutscene.
        ShowEnemy knight = hall.gameObject.AddComponent<ShowEnemy>();
        knight.normalEnemyToShow = EnemyToShow.BlackKnight;
        knight.normalTeleports = true;
        knight.normalLockRequirement = Lock(hall, LockRequirement.BuildingLevel, EntityID.BuildingPoorHouse, 1);
        // The gamble screen's advert grants three Gamble Tokens at no cost.
        ui.gambleUI.gambleAdReward = Reward<AdReward>("GambleTokensAdvert", EntityID.None, ui.gambleUI, ResourceID.None, 0, ResourceID.GambleTokens, 3);

        TournamentEntity bronze = Tournament(TournamentID.Tournament1, "Bronze League", 1);
        TournamentEntity silver = Tournament(TournamentID.Tournament2, "Silver League", 2);
        TournamentEntity gold = Tournament(TournamentID.Tournament3, "Gold League", 3);
        // The leagues form a two-way chain: Bronze has no previous league and Gold has no next
        // one.
        bronze.nextTournament = silver;
        silver.previousTournament = bronze;
        silver.nextTournament = gold;
        gold.previousTournament = silver;
        tournaments.tournaments = new[] { bronze, silver, gold };

        // Every achievement the code reports by its id.
        Milestone(EntityID.AchievementKillEnemeies, "Slayer", AchievementType.AchievementKillEnemies, true, new double[] { 10, 100, 1000 }, 5, 10, 20);
        Milestone(EntityID.AchievementGold, "Hoarder", AchievementType.AchievementGold, true, new double[] { 100, 100000, 1e8 }, 5, 10, 20);
        Milestone(EntityID.AchievementTotalControl, "Tyrant", AchievementType.AchievementTotalControl, false, new double[] { 10, 50, 100 }, 10, 20, 50);
        Milestone(EntityID.AchievementCityCount, "Conqueror", AchievementType.AchievementCityComplete, false, new double[] { 1, 2, 3 }, 10, 20, 50);
        Milestone(EntityID.AchievementItemCollector, "Collector", AchievementType.AchievementItemNumber, false, new double[] { 1, 3, 6 }, 5, 10, 20);
        Milestone(EntityID.AchievementMaxItem, "Curator", AchievementType.AchievementItemLevels, false, new double[] { 1, 3 }, 10, 20);
        Milestone(EntityID.AchievementMaxSpell, "Archmage", AchievementType.AchievementMaxSpells, false, new double[] { 1, 3, 6 }, 10, 20, 50);
        Milestone(EntityID.AchievementRevolutionCount, "Survivor", AchievementType.AchievementRevolutionNumber, true, new double[] { 1, 5, 10 }, 10, 20, 50);
        Milestone(EntityID.AchievementRaidNumber, "Raider", AchievementType.AchievementRaidNumbers, true, new double[] { 1, 5, 10 }, 5, 10, 20);
        Milestone(EntityID.AchievementDragons, "Dragon Rider", AchievementType.AchievementDragon, true, new double[] { 1, 10, 50 }, 5, 10, 20);
        Milestone(EntityID.AchievementChests, "Treasure Hunter", AchievementType.AchivementChests, true, new double[] { 1, 5, 10 }, 5, 10, 20);

        // The items, and the chests that hold them by rarity; the alien's item is never in a chest.
        research.itemHolder.research = new ResearchEntity[]
        {
            Item(EntityID.ItemApple, "Apple", Rarity.Common, BonusID.BonusGold, 0.0625, 3),
            Item(EntityID.ItemSandal, "Sandal", Rarity.Common, BonusID.BonusOfflineGold, 0.25, 3),
            Item(EntityID.ItemCompass, "Compass", Rarity.Rare, BonusID.BonusCriticalGold, 0.125, 2),
            Item(EntityID.ItemTelescope, "Telescope", Rarity.Rare, BonusID.BonusGamblingRewards, 0.25, 2),
            Item(EntityID.ItemCrownJewels, "Crown Jewels", Rarity.Epic, BonusID.BonusMaxUnrest, 100, 1),
            Item(EntityID.ItemExcalibur, "Excalibur", Rarity.Epic, BonusID.BonusDamage, 0.25, 1),
            Item(EntityID.ItemRayGun, "Ray Gun", Rarity.Epic, BonusID.BonusDamage, 0.5, 1, true),
        };
        // Adding the item holder here puts it into research.researchHolders when Build copies the
        // list.
        researchHolders.Add(research.itemHolder);
        // Common chests hold Common and Rare items, rare chests hold all three rarities, and epic
        // chests hold Rare and Epic. The casts succeed because Currencies made these as
        // RewardChest.
        ui.itemUI.chestbuttons = new[]
        {
            Chest((RewardChest)currencies.commonChests, 5, Rarity.Common, Rarity.Rare),
            Chest((RewardChest)currencies.rareChests, 10, Rarity.Common, Rarity.Rare, Rarity.Epic),
            Chest((RewardChest)currencies.epicChests, 25, Rarity.Rare, Rarity.Epic),
        };
    }
}
