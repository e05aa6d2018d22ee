/*
 * Declares the integer-backed enums the game uses to name entities, cities, achievements, cutscene
 * actors, conversation speakers, confirm dialogs, lock rules, purchase rules and bosses to show.
 * All members except FadeToBlack have explicit values, so reordering the lines leaves their
 * numbers unchanged. Each enum begins with a zero member, which an unassigned field of that type
 * holds by default. EntityID is the widest, packing many kinds of things into numbered bands that
 * other files compare against and turn into save keys.
 */
using UnityEngine;

/// <summary>
/// Shared numbering for buildings, research, items, spells, units, empower upgrades, perks,
/// revolution confirm messages, cities, rewards, entourages, skins and achievements, grouped into
/// bands with gaps between them. When a value is concatenated into a string it renders as its
/// member name, not its number. Villager's save key for BuildingCottage becomes
/// "EntityBuildingCottageVillagerLevel", so renaming a member changes the key that saved data is
/// read and written under, while renumbering it does not.
/// </summary>
public enum EntityID
{
    /// <summary>
    /// Zero means no entity; a new EntityID field or array slot holds this value until it is
    /// assigned.
    /// </summary>
    None = 0,

    //1 - 10 Special
    Portal = 1,
    BuildingTournament = 2,

    /// <summary>
    /// The first ordinary building block runs from 11 to 18, and two NomansLand members follow at
    /// 22 and 23; the next three building bands likewise end with a NomansLand pair (37-38, 48-49,
    /// 57-58).
    /// </summary>
    BuildingCastle = 11,
    BuildingCottage = 12,
    BuildingWeavers = 13,
    BuildingRecruiters = 14,
    BuildingWindmill = 15,
    BuildingTavern = 16,
    BuildingSeers = 17,
    Court = 18,
    NomansLand1 = 22,
    NomansLand2 = 23,

    //30 - 40
    BuildingForagers = 30,
    BuildingArchers = 31,
    BuildingFarm = 32,
    BuildingTownHall = 33,
    BuildingHunters = 34,
    BuilingTemple = 35,
    BuildingApothecary = 36,

    NomansLand3 = 37,
    NomansLand4 = 38,

    //41 - 50
    BuildingEnchanters = 41,
    BuildingFishery = 42,
    BuildingFoodStores = 43,
    BuildingFishMarket = 44,
    BuildingSmithy = 45,
    BuildingBakers = 46,
    BuildingDragon = 47,

    NomansLand5 = 48,
    NomansLand6 = 49,

    //50 - 60
    BuildingLibrary = 50,
    BuildingMonastary = 51,
    BuildingWritersGuild = 52,
    BuildingPeoplesCourt = 53,
    BuildingSenate = 54,
    BuildingBard = 55,
    BuildingUniversity = 56,

    NomansLand7 = 57,
    NomansLand8 = 58,

    //60 - 70
    BuildingWizardTower = 60,
    BuildingOrphanage = 61,
    BuildingSpellFactory = 62,
    BuildingBank = 63,
    BuildingPoorHouse = 64,
    BuildingGoldMine = 65,
    BuildingWall = 66,

    //70 - 80
    BuildingWasteland1 = 70,
    BuildingWasteland2 = 71,
    BuildingWasteland3 = 72,
    BuildingWasteland4 = 73,
    BuildingWasteland5 = 74,
    BuildingWastelandReward = 75,
    WastelandsMoveToNext = 76,

    //80 - 90
    BuildingBonus1 = 80,
    BuildingBribe1 = 81,
    BuildingBribe2 = 82,
    BuildingBribe3 = 83,
    BuildingBribe4 = 84,
    BuildingBribe5 = 85,

    //90 
    BuildingGreenAlien = 90,
    BuildingCyanAlien = 91,
    BuildingBlueAlien = 92,
    BuildingPurpleAlien = 93,
    BuildingRedAlien = 94,

    /// <summary>
    /// Three villager-level buildings at 100 to 102, each one number apart.
    /// </summary>
    BuildingVillagerLevel1 = 100,
    BuildingVillagerLevel2 = 101,
    BuildingVillagerLevel3 = 102,



    /// <summary>
    /// These two sit alone at 180 and 190, outside any neighbouring band.
    /// </summary>
    BuildingTimeWarpPortal = 180,
    BuildingCutsceneReset = 190,

    //Research 
    ResearchAlienGoldPerTap = 260,
    ResearchAlienGoldPerSec = 261,
    ResearchAlienUnrestPerSec = 262,
    ResearchAlienMaxUnrest = 263,
    ResearchAlienDamage = 264,
    ResearchAlienHealth = 265,

    ResearchCastle1 = 290,
    ResearchCastle2 = 291,
    ResearchCourt1 = 292,
    ResearchCourt2 = 293,
    ResearchPoorHouse1 = 294,
    ResearchPoorHouse2 = 295,
    ResearchPropoganda1 = 296,
    ResearchPropoganda2 = 297,
    ResearchWarFactory1 = 298,
    ResearchWarFactory2 = 299,
    ResearchPrison1 = 300,
    ResearchPrison2 = 301,
    ResearchGamble = 302,
    ResearchVillagerLevelGoldPerTap = 310,

    ResearchStatue1 = 311,
    ResearchStatue2 = 312,
    ResearchStatue3 = 313,
    ResearchStatue4 = 314,
    ResearchStatue5 = 315,


    //Items
    ItemNapoleon = 350,
    ItemRayGun = 351,
    ItemApple = 352,
    ItemGoujian = 353,
    ItemCalendar = 354,
    ItemBrush = 355,
    ItemCigar = 356,
    ItemMonalisa = 357,
    ItemJadeDragon = 358,
    ItemHandcuffs = 359,
    ItemCompass = 360,
    ItemViolin = 361,
    ItemCrownJewels = 362,
    ItemFabergeEgg = 363,
    ItemLuluaMask = 364,
    ItemHolyGrail = 365,
    ItemExcalibur = 366,
    ItemRosettaStone = 367,
    ItemProbe = 368,
    ItemSandal = 369,
    ItemTelescope = 370,
    ItemMagnaCarta = 371,
    ItemAstroSuit = 372,
    ItemCloner = 373,
    ItemCake = 374,
    ItemWatch = 375,
    ItemTopHat = 376,
    ItemSoup = 377,
    ItemComet = 378,
    ItemRedBook = 379,

    //Spells
    SpellFireball = 400,
    SpellLightningBolt = 401,
    SpellFreeze = 402,
    SpellHeal = 403,
    SpellInspire = 404,
    SpellDarkStrike = 405,

    //Statues
    BuildingStatuePole1 = 450,
    BuildingStatuePole2 = 451,
    BuildingStatuePole3 = 452,
    BuildingStatuePole4 = 453,
    BuildingStatuePole5 = 454,

    BuildingStatue1 = 460,
    BuildingStatue2 = 461,
    BuildingStatue3 = 462,
    BuildingStatue4 = 463,
    BuildingStatue5 = 464,

    BuildingPole1 = 470,
    BuildingPole2 = 471,
    BuildingPole3 = 472,
    BuildingPole4 = 473,
    BuildingPole5 = 474,

    BuildingStocks1 = 480,
    BuildingStocks2 = 481,
    BuildingStocks3 = 482,

    //Enemies
    Miltia = 500,

    //Entourages
    Sniper = 501,
    Glutton = 502,
    Assassin = 503,
    Necromancer = 504,
    Ranger = 505, 
    Knight = 506,
    Wizard = 507,


    OrcHeavy = 508,
    OrcMage = 509,
    OrcAssassin = 510,
    OrcArcher = 511,
    OrcPeon = 512,


    //Empower Entourage
    EmpowerKing = 550,
    EmpowerSteward = 551,
    EmpowerSneak = 552,
    EmpowerPRAgent = 553,
    EmpowerGeneral = 554,
    EmpowerQueen = 555,

    //Empower Villager
    EmpowerCottage = 560,
    EmpowerWeavers = 561,
    EmpowerRecruiters = 562,
    EmpowerWindmill = 563,
    EmpowerTavern = 564,
    EmpowerSeers = 565,

    EmpowerCastle = 566,

    //Foragers 7
    EmpowerWoods = 570,
    EmpowerArcher = 571,
    EmpowerFarm = 572,
    EmpowerTownHall = 573,
    EmpowerHunters = 574,
    EmpowerAlchemyLab = 575,
    EmpowerTemple = 576,

    //Fisherman 7
    EmpowerEnchanters = 580,
    EmpowerFishery = 581,
    EmpowerFoodstores = 582,
    EmpowerBakers = 583,
    EmpowerSmith = 584,
    EmpowerFishMarket = 585,
    EmpowerDragon = 586,

    //Scholar 7
    EmpowerLibrary = 590,
    EmpowerMonastary = 591,
    EmpowerWritersGuild = 592,
    EmpowerCourt = 593,
    EmpowerArena = 594,
    EmpowerBards = 595,
    EmpowerUniversity = 596,


    //wizard, orphanage, spell factory, bank, poorhouse, goldmine, wall
    EmpowerSpellFactory = 600,
    EmpowerOrphanage = 601,
    EmpowerWizardTower = 602,
    EmpowerGoldmine = 603,
    EmpowerPoorHouse = 604,
    EmpowerBank = 605,
    EmpowerWall = 606,

    //Perks
    BuildingPerkWizard1 = 700,
    BuildingPerkWizard2 = 701,
    BuildingPerkWizard3 = 702,
    BuildingPerkWizard4 = 703,
    BuildingPerkWizard5 = 704,

    BuildingCombatTrainer1 = 710,
    BuildingCombatTrainer2 = 711,
    BuildingCombatTrainer3 = 712,

    BuildingItemTrader1 = 720,
    BuildingItemTrader2 = 721,

    BuildingShadyDealer1 = 730,
    BuildingShadyDealer2 = 731,

    //Confirm Messages
    RevolutionFlee = 750,
    RevolutionAdvertise1 = 751,
    RevolutionItem = 752,
    RevolutionSurpress = 754,
    RevolutionAdvertise2 = 755,
    RevolutionAdvertise3 = 756,

    RevolutionSteward = 757,
    RevolutionSneak = 758,
    RevolutionPRAgent = 759,
    RevolutionGeneral = 760,
    RevolutionQueen = 761,

    AdRewardOfflineGold = 790,
    AdRewardDragon = 791,

    /// <summary>
    /// Each City value is 800 plus the matching CityID value: CityPortal 801 pairs with
    /// CityID.Portal 1, and CityWastelands 812 pairs with CityID.Wastelands 12.
    /// </summary>
    CityPortal = 801, 
    City1 = 802,
    CityNoman1 = 803,
    City2 = 804, 
    CityTimeWarp = 805,
    CityNoman2 = 806,
    City3 = 807,
    CityNoman3 = 808,
    City4 = 809,
    CityNoman4 = 810,
    City5 = 811,

    CityWastelands = 812,

    /// <summary>
    /// The completion rewards run from 901 to 909, five for cities and four for raids, right after
    /// DoublePrestige at 900.
    /// </summary>
    DoublePrestige = 900,

    RewardCity1Complete = 901,
    RewardCity2Complete = 902,
    RewardCity3Complete = 903,
    RewardCity4Complete = 904,
    RewardCity5Complete = 905,
    RewardRaid1Complete = 906,
    RewardRaid2Complete = 907,
    RewardRaid3Complete = 908,
    RewardRaid4Complete = 909,

    //Entourages
    KingEntourage = 950,
    StewardEntourage = 951,
    SneakEntourage = 952,
    PRManagerEntourage = 953,
    MinisterOfInformationEntourage = 954,
    QueenEntourage = 955,

    //Skins
    KingSkin1 = 1000,
    KingSkin2 = 1001,
    KingSkin3 = 1002,
    KingSkin4 = 1003,
    KingSkin5 = 1004,
    KingSkin6 = 1005,
    KingSkin7 = 1006,
    KingSkin8 = 1007,
    KingSkin9 = 1008,
    KingSkin10 = 1009,
    KingSkin11 = 1010,

    SneakSkin1 = 1020,
    SneakSkin2 = 1021,
    SneakSkin3 = 1022,
    SneakSkin4 = 1023,
    SneakSkin5 = 1024,

    PRManagerSkin1 = 1030,
    PRManagerSkin2 = 1031,
    PRManagerSkin3 = 1032,
    PRManagerSkin4 = 1033,
    PRManagerSkin5 = 1034,

    General1 = 1040,
    General2 = 1041,
    General3 = 1042,
    General4 = 1043,
    General5 = 1044,
    General6 = 1045,

    QueenSkin1 = 1050,
    QueenSkin2 = 1051,
    QueenSkin3 = 1052,
    QueenSkin4 = 1053,
    QueenSkin5 = 1054,
    QueenSkin6 = 1055,
    QueenSkin7 = 1056,


    StewardSkin1 = 1060,
    StewardSkin2 = 1061,
    StewardSkin3 = 1062,
    StewardSkin4 = 1063,
    StewardSkin5 = 1064,
    StewardSkin6 = 1065,
    StewardSkin7 = 1066,
    StewardSkin8 = 1067,
    StewardSkin9 = 1068,
    StewardSkin10 = 1069,

    //Achievements
    AchievementKillEnemeies = 1100,
    AchievementGold = 1101,
    AchievementMilitia = 1102,
    AchievementSniper = 1103,
    AchievementGlutton = 1104,
    AchievementAssassin = 1105,
    AchievementNecromancer = 1106,

    AchievementTotalControl = 1107,

    AchievementCastle = 1108,
    AchievementPrison = 1109,
    AchievementWarFactory = 1110,
    AchievementCourt = 1111,
    AchievementPropogandaBuilding = 1112,
    AchievementCountingHouse = 1113,

    AchievementItemCollector = 1114,
    AchievementMaxItem = 1115,

    AchievementMaxSpell = 1116,

    AchievementRevolutionCount = 1117,

    AchievementAlien1 = 1118,
    AchievementAlien2 = 1119,
    AchievementAlien3 = 1120,
    AchievementAlien4 = 1121,

    AchievementRaidNumber = 1122,

    AchievementGamble = 1123,

    AchievementDragons = 1124,
    AchievementChests = 1125,

    AchievementCityCount = 1126

}

/// <summary>
/// City numbering from 1 to 12 in travel order, with the wasteland last; the EntityID City members
/// repeat it offset by 800.
/// </summary>
public enum CityID
{
    None = 0,

    //Normal Cities
    Portal = 1,
    City1 = 2,
    Noman1 = 3,
    City2 = 4,
    TimeWarp = 5,
    Noman2 = 6,
    City3 = 7,
    Noman3 = 8,
    City4 = 9,
    Noman4 = 10,
    City5 = 11,

    //Wasteland
    Wastelands = 12

}

/// <summary>
/// Categories of achievement condition, numbered independently of the EntityID achievement values.
/// </summary>
public enum AchievementType
{
    None = 0,
    AchievementKillEnemies = 1,
    AchievementCityComplete = 2,
    AchievementGold = 3,
    AchievementMaxResearch = 4,
    AchievementTotalControl = 5,
    AchievementMaxResearchBuilding = 6,

    AchievementItemNumber = 7,
    AchievementItemLevels = 8,
    AchievementMaxSpells = 9,

    AchievementRevolutionNumber = 10,

    AchievementRaidNumbers = 11,

    AchievementGamble = 12,

    AchievementDragon = 13,

    AchivementChests = 14
}

/// <summary>
/// Actors that can appear in cinematics; this numbering is separate from EntityID and
/// ConversationEntityID.
/// </summary>
public enum CinematicEntityID
{
    None = 0,
    King = 1,
    Steward = 2,
    Rabble1 = 3,
    Rabble2 = 4,
    Rabble3 = 5,
    Rabble4 = 6,
    Rabble5 = 7,
    Sneak = 8,
    PRManager = 9,
    General = 10,
    Queen = 11,
    Alien = 12
}


/// <summary>
/// FadeToBlack has no explicit value, so it takes 2, one more than TimeWarp.
/// </summary>
public enum FadeEffectType
{
    None = 0,
    TimeWarp = 1,
    FadeToBlack
}

/// <summary>
/// Speakers grouped by scene: revolution 1 to 7, city villagers 8 to 11, battle troops 12 and 13.
/// </summary>
public enum ConversationEntityID
{
    None = 0,

    //Revolution
    King = 1,
    Steward = 2,
    Enemy = 3,
    Sneak = 4,
    PRAgent = 5,
    General = 6,
    Queen = 7,

    //City
    Villager1 = 8, 
    Villager2 = 9,
    Villager3 = 10,
    Villager4 = 11,

    //Battle
    AllyTroop = 12,
    EnemyTroop = 13
}

/// <summary>
/// The kind of confirm dialog to open; WallBuilding passes UpgradeEntity when unbuilt and War
/// afterwards.
/// </summary>
public enum ConfirmUIID
{
    None = 0,
    NotEnoughCurrency = 1,
    UpgradeEntity = 2,
    GainedCurrency = 3,
    EntityUnlocked = 4,
    EntityViewed = 5,
    Empower = 6,
    Confirm = 7,
    War = 8,
    EnterRevolution = 9, 
    IAPPurchase = 10,

    EnterTournament = 11,
    ExitTournament = 12
}

/// <summary>
/// The action taken for a back-button press, defaulting to Nothing at zero.
/// </summary>
public enum OnBackButtonPressed
{
    Nothing = 0,
    CloseGame = 1,
    ClosePanel = 2
}

/// <summary>
/// Kinds of unlock condition; None at zero means no requirement.
/// </summary>
public enum LockRequirement
{
    None = 0,
    CityRequirement = 1,
    PrestigeRequirement = 2,

    BuildingUnlocked = 3,
    BuildingNotUnlocked = 4,

    BuildingCutscene = 5,
    BuildingCutsceneRevert = 6,
    BuildingLevel = 7,

    AnyAchievements = 8,

    EntourageUnlocked = 9,
    TournamentStarted = 10
}

/// <summary>
/// When an offer may be bought again; the lowercase member names are part of the identifiers as
/// written.
/// </summary>
public enum PurchaseOption
{
    None = 0,
    PurchaseOnce = 1,
    purchaseOncePerRevolution = 2,
    purchaseOncePerDay = 3,
    purchaseIncreaseCosts = 4,
}

/// <summary>
/// Which leader or boss to display, with None at zero.
/// </summary>
public enum EnemyToShow
{
    None = 0, 
    Knight = 1, 
    Elder = 2, 
    BlackKnight = 3,
    SenateLeader = 4,
    General = 5,
    Queen = 6,

    OrcLeader = 7
};
