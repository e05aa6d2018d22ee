// The Main scene: every manager GameManager holds, the currencies, every screen UIManager names,
// and the world's content. Each part of the game adds its content in its own file of this class;
// Build wires the lists together at the end, as the scene file would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class MainScene
{
    /// <summary>
    /// Each manager field is set once in Build and read by the other partial files of this class.
    /// No content method may run before Build has assigned the fields it uses.
    /// </summary>
    static GameManager game;
    static UIManager ui;
    static BuildingManager buildings;
    static CurrencyManager currencies;
    static EntourageManager entourage;
    static CombatManager combat;
    static ResearchManager research;
    static ConversationManager conversations;
    static IAPManager iap;
    static AchievementManager achievements;
    static QuestManager quests;
    static TournamentManager tournaments;
    static CinematicManager cinematics;
    static TutorialTextManager tutorialTexts;
    static SpellManager spells;
    /// <summary>
    /// world is the parent of every character made through Character, and Build creates it before
    /// any content method runs.
    /// </summary>
    static Transform world;

    // Lists that the parts fill and Build hands to the scene's arrays.
    static readonly List<City> cities = new List<City>();
    /// <summary>
    /// Every city in cities needs an entry here before Build copies the arrays, or
    /// cityBuildings[city] throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<City, List<BuildingEntity>> cityBuildings = new Dictionary<City, List<BuildingEntity>>();
    static readonly List<Currency> allCurrencies = new List<Currency>();
    static readonly List<ResearchHolder> researchHolders = new List<ResearchHolder>();
    static readonly List<Entourage> allEntourage = new List<Entourage>();
    static readonly List<GameEntity> revolutionEntities = new List<GameEntity>();
    static readonly List<Achievement> allAchievements = new List<Achievement>();
    static readonly List<IAPItem> inApps = new List<IAPItem>();

    public static void Build()
    {
        // The lists are static, so they are cleared first. Without this, a second Build would
        // carry the earlier build's cities, currencies and other content into the new arrays.
        cities.Clear(); cityBuildings.Clear(); allCurrencies.Clear(); researchHolders.Clear();
        allEntourage.Clear(); revolutionEntities.Clear(); allAchievements.Clear(); inApps.Clear();

        // GameManager comes first: the other objects' Awake and OnEnable reach it through its static.
        game = Kit.Add<GameManager>();
        game.versionNumber = "1.0";
        game.saveManager = Kit.Add<SaveManager>();
        // Each manager is stored both on GameManager and in this class's static field, so the
        // content methods reach it directly instead of through game.
        game.uiManager = ui = Kit.Add<UIManager>();
        game.buildingManager = buildings = Kit.Add<BuildingManager>();
        game.currencyManager = currencies = Kit.Add<CurrencyManager>();
        game.entourageManager = entourage = Kit.Add<EntourageManager>();
        game.combatManager = combat = Kit.Add<CombatManager>();
        game.researchManager = research = Kit.Add<ResearchManager>();
        game.conversationManager = conversations = Kit.Add<ConversationManager>();
        game.iapManager = iap = Kit.Add<IAPManager>();
        game.achievementManager = achievements = Kit.Add<AchievementManager>();
        game.questManager = quests = Kit.Add<QuestManager>();
        game.advertManager = Kit.Add<AdvertManager>();
        game.spellManager = spells = Kit.Add<SpellManager>();
        game.soundManager = Kit.Add<SoundManager>();
        // The sound manager's AudioSource goes on the sound manager's own object.
        game.soundManager.gameObject.AddComponent<AudioSource>();
        game.swipeManager = Kit.Add<SwipeManager>();
        game.cinematicManager = cinematics = Kit.Add<CinematicManager>();
        game.tutorialTextManager = tutorialTexts = Kit.Add<TutorialTextManager>();
        game.tournamentManager = tournaments = Kit.Add<TournamentManager>();

        // Unity's Camera.main finds the camera by the MainCamera tag, and the CameraManager gets
        // this camera's transform as its holder.
        Camera camera = Kit.Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        game.cameraManager = Kit.Add<CameraManager>();
        game.cameraManager.cameraHolder = camera.transform;

        world = Kit.Add<Transform>("World");
        buildings.mainTextFile = Scenes.Data("Buildings.csv");
        conversations.mainTextFile = Scenes.Data("Conversations.csv");
        buildings.villagerLevelMultiple = new[] { 1, 5, 10, 25, 99 };
        // The array has the largest BonusID value plus one entries, so every BonusID value is a
        // valid index even if the enum's values have gaps. For example, a largest value of 20
        // gives 21 slots. Cast<int> needs BonusID to have int as its underlying type.
        research.bonusValues = new double[Enum.GetValues(typeof(BonusID)).Cast<int>().Max() + 1];

        // Currencies and Screens run first because later content reads what they create. Meta's
        // chests use currencies.commonChests and ui.itemUI, and Revolution hangs its options on
        // ui.revolutionUI.
        Currencies();
        Screens();
        World();
        Entourage();
        Story();
        Shop();

        // The scene's arrays, as the scene file holds them.
        LinkCities();
        buildings.cities = cities.ToArray();
        // Each city's buildings array keeps the order in which its buildings were added to
        // cityBuildings.
        foreach (City city in cities) city.buildings = cityBuildings[city].ToArray();
        // Only cities flagged majorCity become domination cities, and they keep their order from
        // cities.
        buildings.dominationCities = cities.Where(c => c.majorCity).ToArray();
        currencies.currencies = allCurrencies.ToArray();
        research.researchHolders = researchHolders.ToArray();
        entourage.allEntourage = allEntourage.ToArray();
        game.revolutionEntities = revolutionEntities.ToArray();
        achievements.allAchievements = allAchievements.ToArray();
        iap.inApps = inApps.ToArray();

        Kit.Finish();
    }

    /// <summary>A sprite placeholder: the art is missing.</summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// With count 1 the single sprite takes the name as given, e.g. "GoldIcon". With a larger count
    /// each name gets its index, e.g. Icons("pressed", 2) gives "pressed0" and "pressed1". A count
    /// of 0 gives an empty array.
    /// </summary>
    static Sprite[] Icons(string name, int count = 1)
    {
        return Enumerable.Range(0, count).Select(i => Art(name + (count > 1 ? i.ToString() : ""))).ToArray();
    }

    /// <summary>A currency under the currency manager, saved under its resource id.</summary>
    static T Currency<T>(ResourceID id, string name, bool resets = false, bool time = false) where T : Currency
    {
        // The object and its icon are named from the resource id, so ResourceID.Gold gives "Gold"
        // and "GoldIcon".
        T c = Kit.Add<T>(id.ToString(), currencies);
        c.resourceID = id;
        c.entityName = name;
        c.entityIcon = Icons(id + "Icon");
        c.resetOnPrestige = resets;
        c.time = time;
        // allCurrencies keeps creation order, and that order becomes the order of
        // currencies.currencies.
        allCurrencies.Add(c);
        return c;
    }

    /// <summary>
    /// This is the non-generic form for plain currencies; chests and villager levels use the
    /// generic form to get their subclasses.
    /// </summary>
    static Currency Currency(ResourceID id, string name, bool resets = false, bool time = false)
    {
        return Currency<Currency>(id, name, resets, time);
    }

    static void Currencies()
    {
        CurrencyManager m = currencies;
        m.gold = Currency(ResourceID.Gold, "Gold", true);
        // The panelNumbers 3 for gold and 1 for gems line up with the "Gold" and "Gems" entries of
        // shop.shopText in Screens.
        m.gold.openShopIfNotEnough = true; m.gold.panelNumber = 3;
        m.gems = Currency(ResourceID.Gems, "Gems");
        m.gems.openShopIfNotEnough = true; m.gems.panelNumber = 1;
        m.unrest = Currency(ResourceID.Unrest, "Unrest", true);
        m.prestigePoints = Currency(ResourceID.PrestigePoints, "Alien Credits");
        m.powerCrystals = Currency(ResourceID.PowerCrystals, "Power Crystals");
        // The chests are created as RewardChest, which is why Meta can cast
        // currencies.commonChests and the others back to RewardChest.
        m.commonChests = Currency<RewardChest>(ResourceID.CommonChests, "Common Chest");
        m.rareChests = Currency<RewardChest>(ResourceID.RareChests, "Rare Chest");
        m.epicChests = Currency<RewardChest>(ResourceID.EpicChests, "Epic Chest");
        m.dragonTokens = Currency(ResourceID.DragonTokens, "Dragon Tokens");
        m.gambleTokens = Currency(ResourceID.GambleTokens, "Gamble Tokens");
        m.goldTapper = Currency(ResourceID.GoldTapper, "Golden Manager", false, true);
        m.advertTime = Currency(ResourceID.AdvertTime, "Advert Time");
        m.rateTime = Currency(ResourceID.RateTime, "Rate Time");
        m.fiftyPercentGoldBoost = Currency(ResourceID.FiftyPercentGoldBoost, "Gold Boost", false, true);
        m.fiftyPercentDamageBoost = Currency(ResourceID.FiftyPercentDamageBoost, "Damage Boost", false, true);
        m.fiftyPercentMoraleBoost = Currency(ResourceID.FiftyPercentMoraleBoost, "Morale Boost", false, true);
        // The spell and dragon cooldowns are timed and reset on prestige. The three boosts are
        // timed but are not reset.
        m.spell1Time = Currency(ResourceID.Spell1, "Spell 1 Cooldown", true, true);
        m.spell2Time = Currency(ResourceID.Spell2, "Spell 2 Cooldown", true, true);
        m.spell3Time = Currency(ResourceID.Spell3, "Spell 3 Cooldown", true, true);
        m.dragonTime = Currency(ResourceID.DragonTime, "Dragon Cooldown", true, true);
        m.orcRank = Currency(ResourceID.OrcRank, "Orc Rank");
        m.villagerLevel = Currency<VillagerLevelCurrency>(ResourceID.VillagerLevel, "Villager Levels");
        m.doublePrestige = Currency(ResourceID.DoublePrestigeBonus, "Double Alien Credits", true);
        m.revolutionNumber = Currency(ResourceID.RevolutionNumber, "Revolutions");
        m.prestigeNumber = Currency(ResourceID.PresitgeNumber, "Time Warps");
        m.totalRaidNumber = Currency(ResourceID.TotalRaidNumber, "Raids");
        m.cityCompleteNumber = Currency(ResourceID.CityComplete, "Cities Completed");
        m.questCompleteNumber = Currency(ResourceID.QuestNumber, "Pledges Completed");
        m.score = Currency(ResourceID.Score, "Score");
        m.highScore = Currency(ResourceID.HighScore, "High Score");
        m.tournamentTime = Currency(ResourceID.TournamentTime, "Tournament Time", false, true);
        m.removeAds = Currency(ResourceID.RemoveAds, "Remove Adverts");
        m.holdToTap = Currency(ResourceID.HoldToTap, "Hold to Tap");
        // The list holds four rivals followed by the player in the last slot, matching the four
        // initial rival scores that each tournament sets.
        m.torunamentScores = new[]
        {
            Currency(ResourceID.TournamentScore1, "Rival 1"), Currency(ResourceID.TournamentScore2, "Rival 2"),
            Currency(ResourceID.TournamentScore3, "Rival 3"), Currency(ResourceID.TournamentScore4, "Rival 4"),
            Currency(ResourceID.TournamentScore5, "You"),
        };
        // All seven decaying currencies were made with time set. goldTapper and tournamentTime are
        // timed as well but are left out of this list.
        m.decayCurrencies = new[] { m.fiftyPercentGoldBoost, m.fiftyPercentDamageBoost, m.fiftyPercentMoraleBoost, m.spell1Time, m.spell2Time, m.spell3Time, m.dragonTime };
    }
}
