/*
 * Checks the economy through saved games: offline gold, daily rewards, taps, building and villager
 * upgrades, research, choices, bribes, travel and the cost rules on GameClass. Saved writes
 * tutorial flags and the given keys with Play.Save, starts the game, waits and closes the opening
 * screen. Tests then save more keys and call Start again to simulate another launch. Ago and Day
 * build the two saved timestamps relative to now, so the offline and daily tests work on any date.
 * Labels are read through Play.Text or Show after a run of commands, and amounts through
 * Play.Currency.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The economy, the buildings and the scene's dressing.</summary>
public class EconomyTests
{
    /// <summary>
    /// Pick is the prefix of a choice panel path; the index and " PressButton" are appended, as in
    /// Pick + "0 PressButton".
    /// </summary>
    const string Go = "press BuildingManager ChangeBuildingByID ", Core = "press BuildingManager PressMainButton", Buy = "press ConfirmUI PurchaseEntity",
        Upgrade = "press BuildingUpgradePanel PressButton", Choose = "press BuildingChoicePanel PressButton", Pick = "press ChoiceUI/mainPanel/scrollHolder/contentHolder/Panel";

    /// <summary>A saved game past the intro and the tutorials, with these keys (Currency keys and
    /// values that are not whole numbers as strings), started again and the announcement closed.</summary>
    static Play Saved(params string[] save)
    {
        Play play = new Play();
        // Replace turns each space into "=1 ", so "Initial TutorialInitial" becomes "Initial=1
        // TutorialInitial=1"; the last key gets no "=1" and goes in bare, like other bare keys
        // passed in this file.
        Play.Save("Initial TutorialInitial TutorialUpgrade TutorialNextBuilding TutorialBribe TutorialVillagerLevels TutorialFastTravel TutorialDaily TutorialShop TutorialSpell".Replace(" ", "=1 ").Split(' '));
        // The caller's keys are written after the tutorial flags.
        Play.Save(save);
        play.Start();
        play.Run("wait 2", "key Escape", "wait 0.5");
        return play;
    }

    /// <summary>
    /// ToBinary keeps the local time as a 64-bit number written with invariant digits; e.g.
    /// Ago(TimeSpan.FromHours(1)) stores the moment one hour before now.
    /// </summary>
    static string Ago(TimeSpan span) { return "OfflineTime=" + DateTime.Now.Subtract(span).ToBinary().ToString(CultureInfo.InvariantCulture); }
    /// <summary>
    /// Day(-1) stores yesterday; the invariant culture gives text that doesn't depend on the thread
    /// culture, which the culture check at the end relies on.
    /// </summary>
    static string Day(int days) { return "DailyRewardDate=" + Convert.ToString(DateTime.Now.AddDays(days), CultureInfo.InvariantCulture); }
    /// <summary>
    /// PerTap is the upgrade confirm's gold-per-tap label, read as "current &gt;&gt; next", e.g. "1
    /// &gt;&gt; 5".
    /// </summary>
    const string BuildingName = "Canvas/CoreUI/mainPanel/buildingNameText", Confirm = "Canvas/ConfirmUI/mainPanel/", PerTap = Confirm + "UpgradePanel/ConfirmGoldGenPanel/currentPT";


    [Fact]
    public void OfflineGoldIsPaidOnStartAndResumeAndItsAdvertDoublesItOnceADay()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1"))
        {
            Play.Save(Ago(TimeSpan.FromHours(1)), "CurrencyGoldAmount=0");
            play.Start();
            // A level-1 cottage earns 1,800 over one hour away, 0.5 gold a second.
            Assert.Contains("offlineGold: 1,800", play.Run("wait 1", "show"));
            Assert.Contains("Doubled Offline Gold", play.Run("press OfflineGoldUI PressDoubleGoldButton", "show"));
            // Doubling pays the 1,800 again; the range leaves room for gold earned while waiting.
            Assert.InRange(play.Currency("Gold"), 3600, 3602);

            play.Run("key Escape", "wait 1", "key Escape", "wait 1");
            // An hour-old time and a resume instead of a start pays another hour: 3,600 + 1,800 =
            // 5,400, with up to 300 more for time passing; the double button is used up for the
            // day.
            Play.Save(Ago(TimeSpan.FromHours(1)));
            string resumed = play.Run("resume", "wait 1", "show");
            Assert.Contains("doubleGoldButton [button, not interactable]", resumed);
            Assert.Contains("until available)", resumed);
            Assert.InRange(play.Currency("Gold"), 5400, 5700);
            Assert.Equal("", play.Err.ToString());
        }
    }

    [Fact]
    public void TheDailyRewardOfTodayIsClaimedOnce()
    {
        // Yesterday's date with day 1 claimed makes today day 2.
        using (Play play = Saved(Day(-1), "DailyRewardNumber=1", "DailyClaimNumber=1"))
        {
            const string panel = "DailyRewardUI/mainPanel/scrollHolder/contentHolder/Panel";
            string shown = play.Run("press UIManager ShowDailyRewardUI", "show");
            // Panels count from 0: Panel0 is day 1 (claimed), Panel1 day 2 (claimable), Panel2 day
            // 3 (locked).
            Assert.Contains("dayNumber: 2", shown);
            Assert.Contains(panel + "0/entityDesc: Claimed", shown);
            Assert.Contains(panel + "2/entityDesc: Locked", shown);
            shown = play.Run("press " + panel + "1 PressButton", "key Escape", "show");
            Assert.Equal(10, play.Currency("Gems"));
            Assert.Contains(panel + "1/button [button, not interactable]", shown);
            Assert.Contains(panel + "1/entityDesc: Claimed", shown);
            // Claiming again the same day is refused, leaving the only error, and gems stay at 10.
            play.Run("press UIManager ShowDailyRewardUI", "press " + panel + "1 PressButton");
            Assert.Equal("press: " + panel + "1 is not interactable", play.Err.ToString().Trim());
            Assert.Equal(10, play.Currency("Gems"));
        }
    }

    [Fact]
    public void WipingTheSaveStartsAgainFromLoading()
    {
        using (Play play = Saved("CurrencyGemsAmount=777"))
        {
            // The wipe takes up to 16 s to pass through loading to the first tutorial; gems return
            // to 100 despite the 777 saved.
            string shown = play.Run("press UIManager ShowOptionsUI", "press ResetVariables PressButton", "wait 16", "show");
            Assert.Contains("gemAmount: 100", shown);
            Assert.Contains("TutorialUI/mainPanel/mainText: Welcome, my lord.", shown);
            Assert.Equal(0, PlayerPrefs.GetInt("TutorialUpgrade"));
        }
    }

    [Fact]
    public void TapsHoldToTapCriticalsFloatingGoldAndTapFrenzy()
    {
        using (Play play = Saved())
        {
            // A touch dragged from (960, 0) to (960, 3000) earns nothing until hold-to-tap is
            // owned; with it the same drag pays between 3 and 100 gold.
            play.Run("touch 960 0 960 3000");
            Assert.Equal(0, play.Currency("Gold"));
            Play.Save("CurrencyHoldToTapAmount");
            play.Run("touch 960 0 960 3000");
            Assert.InRange(play.Currency("Gold"), 3, 100);

            // After 112 taps the TapMaster holder exists in the world.
            play.Tap(112);
            Assert.Contains("World/TapMaster/holder position", play.Run("inspect TapMaster/holder"));

            // A fresh start with EntityResearchWarFactory1Level set and hold-to-tap cleared makes
            // one tap pay exactly 10, shown by a floating coin text.
            Play.Save("EntityResearchWarFactory1Level", "CurrencyHoldToTapAmount=0");
            play.Start();
            play.Run("wait 2", "key Escape");
            double gold = play.Currency("Gold");
            play.Tap(1);
            Assert.Equal(gold + 10, play.Currency("Gold"));
            Assert.Matches(@"CoinDisplayText\d/mainText: 10\r?\n", play.Show());
        }
    }

    [Fact]
    public void UpgradesGoThroughTheConfirmAndTheBuildSequence()
    {
        using (Play play = Saved("CurrencyGoldAmount=2000"))
        {
            // The first cottage upgrade raises gold per tap from 1 to 5, costs 100 gold and adds
            // 50 unrest.
            Assert.Equal("1 >> 5", play.Text(PerTap, Upgrade));
            play.Run(Buy);
            Assert.Equal(1900, play.Currency("Gold"));
            Assert.Equal(50, play.Currency("Unrest"));
            // The build overlay's animator is visible half a second after buying and hidden again
            // by 4.5 s.
            Assert.Contains("[Visible, True]", play.Run("wait 0.5", "inspect BuildingOverlay/animator"));
            Assert.Contains("[Visible, False]", play.Run("wait 4", "inspect BuildingOverlay/animator"));

            Assert.Equal("5 >> 20", play.Text(PerTap, Upgrade));
            // The second cottage upgrade (5 >> 20) brings it to level 2; the weavers then reach
            // level 1, and their next upgrade asks 5,000, more than is left.
            play.Run(Buy, "wait 4", "press BuildingManager MoveToNextBuilding", "wait 3", Upgrade, Buy, "wait 4", Upgrade, Buy);
            Assert.Equal(2, PlayerPrefs.GetInt("EntityBuildingCottageLevel"));
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingWeaversLevel"));
            Assert.StartsWith("Not enough Gold. You need 5,000", play.Text(Confirm + "NotEnoughCurrencyPanel/entityDesc"));
        }
    }

    [Fact]
    public void VillagersLevelOneAtATimeThenByTheMultiBuySize()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "CurrencyGoldAmount=100000", "TutorialTextPressUpgradeVillager=1"))
        {
            const string villager = "press BuildingVillagerPanel PressButton", size = "press MultiplLevelPanel PressButton";
            // Only the villager panel and the tutorial text are highlighted before the first
            // villager press.
            Assert.Contains("[Grow, True]", play.Run("inspect BuildingVillagerPanel"));
            Assert.Contains("[Grow, False]", play.Run("inspect BuildingChoicePanel"));
            Assert.Contains("[Grow, True]", play.Run("inspect tutorialTextAnimation"));
            // At building level 1 these presses, the second at size x5, end at villager level 2;
            // after the building upgrade one press at x5 goes from 2 to 7.
            play.Run(villager, size, villager);
            Assert.Contains("[Grow, False]", play.Run("inspect tutorialTextAnimation"));
            Assert.Equal(2, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));

            play.Run(Upgrade, Buy, "wait 5", villager);
            Assert.Equal(7, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
            string sizes = "";
            // Each size press moves on one size and wraps: x5 goes to x10, x25, xMAX, x1 and back
            // to x5.
            for (int i = 0; i < 5; i++) sizes += play.Text("Canvas/BuildingUI/mainPanel/MultiplLevelPanel/levelTimesText", size) + " ";
            Assert.Equal("x10 x25 xMAX x1 x5 ", sizes);

            // Three presses from x5 reach xMAX; one buy ends between 12 and 15, and a second MAX
            // buy changes nothing.
            play.Run(size, size, size, villager);
            int level = PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel");
            Assert.InRange(level, 12, 15);
            play.Run(villager);
            Assert.Equal(level, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
        }
    }

    [Fact]
    public void LinkedResearchIsBoughtAndItsBonusReachesGoldPerTap()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCastleLevel=1", "CurrencyGoldAmount=60000", "CurrencyPrestigePointsAmount=15", "EntityBuildingRedAlienCutsceneUnlocked=1"))
        {
            Assert.Contains("nextDesc: Gold Leaf 1: gold per tap +0.25.", play.Run(Go + "BuildingCastle", "wait 3", "press BuildingResearchPanel1 PressButton", "show"));
            // 60000 gold buys the castle's first research but not the second.
            play.Run(Buy, "press BuildingResearchPanel2 PressButton", Buy);
            Assert.Equal(1, PlayerPrefs.GetInt("EntityResearchCastle1Level"));
            Assert.Equal("Not enough Gold", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName"));

            // The alien research costs 10 prestige points (15 to 5); afterwards the level-1
            // cottage's per tap reads 8 >> 35, against 5 >> 20 in the upgrade test.
            play.Run("key Escape", Go + "BuildingRedAlien", "wait 3", "press BuildingResearchPanel1 PressButton", Buy);
            Assert.Equal(5, play.Currency("PrestigePoints"));
            Assert.Equal("8 >> 35", play.Text(PerTap, Go + "BuildingCottage", "wait 3", Upgrade));
        }
    }

    [Fact]
    public void PerkSpellShopAndBuildChoicesAreMadeOnce()
    {
        using (Play play = Saved("EntityBuildingPerkWizard1Level=1", "EntityBuildingItemTrader1Level=1", "EntityBuildingWizardTowerLevel=1",
            "CurrencyGemsAmount=60", "CurrencyGoldAmount=2000000", "CurrencyUnrestAmount=400"))
        {
            // The perk choice costs 50 of the 60 gems and lifts the unrest maximum to 1,500;
            // buying the maxed perk building again leaves gems at 10.
            Assert.Contains("choiceName: Choose Perk!", play.Run(Go + "BuildingPerkWizard1", "wait 3", Choose, "wait 0.1", "show"));
            play.Run(Pick + "0 PressButton", "wait 0.5");
            Assert.Equal(10, play.Currency("Gems"));
            Assert.EndsWith("/1,500", play.Text("Canvas/CurrencyUI/mainPanel/unrestAmount"));
            Assert.Equal("Maxed", play.Text(Confirm + "UpgradePanel/levelText", Core, Buy));
            Assert.Equal(10, play.Currency("Gems"));

            // The wizard tower highlights its choice until a spell is picked, then highlights its
            // research panel instead.
            Assert.Contains("[Grow, True]", play.Run("key Escape", Go + "BuildingWizardTower", "wait 3", "inspect BuildingChoicePanel"));
            play.Run(Core, "wait 0.1", Pick + "0 PressButton", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("EntitySpellFireballLevel"));
            Assert.Contains("[Grow, False]", play.Run("inspect BuildingChoicePanel"));
            Assert.Contains("[Grow, True]", play.Run("inspect BuildingResearchPanel1"));
            play.Run(Go + "BuildingItemTrader1", "wait 3", Core, "wait 0.1", Pick + "0 PressButton");
            Assert.Equal(5, play.Currency("GambleTokens"));

            play.Run("press UIManager PressReturnButton", Go + "BuildingStatuePole1", "wait 3", Core, "wait 0.1");
            double unrest = play.Currency("Unrest");
            // Statue choice 1 halves unrest, and after 5 s the building shows as Propaganda Pole.
            play.Run(Pick + "1 PressButton");
            Assert.Equal(unrest / 2, play.Currency("Unrest"), 3);
            Assert.Equal("Propaganda Pole", play.Text(BuildingName, "wait 5"));
        }
    }

    [Fact]
    public void SwipesAndArrowsMoveOnlyPastCompletedBuildings()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=2"))
        {
            // Cottage level 2 is complete, so the right arrow can move on.
            Assert.Contains("mainPanel/rightArrow [button]", play.Show());
            // A swipe from x 1500 to 1000 moves to Old Weavers; it isn't built, so the arrow and
            // MoveToNextBuilding stay there, and a swipe back returns to Cottage.
            Assert.Equal("Old Weavers", play.Text(BuildingName, "touch 1500 500 1000 500", "wait 3"));
            Assert.Contains("mainPanel/rightArrow [button, not interactable]", play.Show());
            Assert.Equal("Old Weavers", play.Text(BuildingName, "press BuildingManager MoveToNextBuilding", "wait 3"));
            Assert.Equal("Cottage", play.Text(BuildingName, "touch 1000 500 1500 500", "wait 3"));

            // After a restart with the earlier buildings done, moving on from
            // BuildingVillagerLevel1 reaches the Time Machine; a jump straight to Seers also stops
            // at the Time Machine.
            Play.Save("EntityBuildingWeaversLevel=2", "EntityBuildingRecruitersLevel=2", "EntityBuildingWindmillLevel=2", "EntityBuildingTavernLevel=4", "EntityBuildingCastleLevel=1");
            play.Start();
            Assert.Equal("Time Machine", play.Text(BuildingName, "wait 2", "key Escape", Go + "BuildingVillagerLevel1", "wait 3", "press BuildingManager MoveToNextBuilding", "wait 3"));
            Assert.Equal("Village Green", play.Text(BuildingName, "press BuildingManager MoveToPreviousBuilding", "wait 3"));
            Assert.Equal("Time Machine", play.Text(BuildingName, Go + "BuildingSeers", "wait 6"));
        }
    }

    [Fact]
    public void FastTravelGoesToKnownPlacesAndTheTimeMachineToTheFuture()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=2", "EntityBuildingRedAlienCutsceneUnlocked=1"))
        {
            string travel = play.Run("press UIManager ShowFastTravelUI", "wait 0.5", "show");
            // The second city's travel button is disabled, while the building list shows Old
            // Weavers at Panel1.
            Assert.Contains("cityScrollHolder/contentHolder/Panel1/travelButton [button, not interactable]", travel);
            Assert.Contains("buildingScrollHolder/contentHolder/Panel1/entityName: Old Weavers", travel);
            Assert.Contains("Panel0/entityName: Hamlet", play.Run("press cityScrollHolder/contentHolder/Panel1 PressButton", "wait 3", "show"));
            Assert.Equal("Old Weavers", play.Text(BuildingName, "press buildingScrollHolder/contentHolder/Panel1 PressButton", "wait 3"));
            // Building Panel2 is refused, so the view stays at Old Weavers.
            Assert.Equal("Old Weavers", play.Text(BuildingName, "press UIManager ShowFastTravelUI", "wait 0.5", "press buildingScrollHolder/contentHolder/Panel2 PressButton", "key Escape", "wait 3"));
            Assert.EndsWith("press: buildingScrollHolder/contentHolder/Panel2 is not interactable", play.Err.ToString().Trim());

            // The portal's main button leads to "The Future"; its choice returns to Cottage.
            play.Run(Go + "Portal", "wait 3", Core, "wait 3");
            Assert.Equal("The Future", play.Text("Canvas/CoreUI/mainPanel/cityNameText"));
            Assert.Equal("Return to your current time.", play.Text("Canvas/BuildingUI/mainPanel/BuildingChoicePanel/entityDesc"));
            Assert.Equal("Cottage", play.Text(BuildingName, Choose, "wait 3"));
        }
    }

    [Fact]
    public void BribesLowerUnrestAndCostThirtyTimesMoreEachTime()
    {
        using (Play play = Saved("CurrencyGoldAmount=40000", "CurrencyUnrestAmount=500"))
        {
            // Each bribe costs 30 times the last: 1,000, 30,000, then 900,000. 40000 gold pays the
            // first two (31,000), leaving 9,000, so the third is refused; the two bribes take
            // unrest from 500 to 300.
            Assert.Contains("BuildingChoicePanel/entityCost: 1,000", play.Run(Go + "BuildingBribe1", "wait 3", "show"));
            Assert.Contains("BuildingChoicePanel/entityCost: 30,000", play.Run(Choose, "show"));
            play.Run(Choose);
            play.Run(Choose);
            Assert.StartsWith("Not enough Gold. You need 900,000", play.Text(Confirm + "NotEnoughCurrencyPanel/entityDesc"));
            Assert.Equal(300, play.Currency("Unrest"));
        }
    }

    [Fact]
    public void BuildingInfoShowsTheBuildingAndEmpowerDoublesItsGold()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "CurrencyGemsAmount=100"))
        {
            const string info = "press BuildingDetailsPanel PressButton", empower = "press BuildingInfoUI PressEmpowerButton";
            string shown = play.Run(info, "show");
            Assert.Contains("buildingLevel: Level 1", shown);
            Assert.Contains("empowerDesc: Doubles the gold of the Cottage.", shown);
            // 100 gems isn't enough to empower.
            Assert.Equal("Not enough Gems", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName", empower, Buy));

            Play.Save("CurrencyGemsAmount=300");
            // With 300 gems, empower costs 200, leaving 100; its button is then disabled and per
            // tap reads 10 >> 40, double the 5 >> 20 of the upgrade test.
            play.Run("key Escape", info, empower, Buy, "wait 6");
            Assert.Equal(100, play.Currency("Gems"));
            Assert.Contains("empowerButton [button, not interactable]", play.Run(info, "show"));
            Assert.Equal("10 >> 40", play.Text(PerTap, "key Escape", Upgrade));
        }
    }

    [Fact]
    public void VillagerBonusRewardStocksAndStatueBuildings()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCottageVillagerLevel=12", "CurrencyGoldAmount=4000000"))
        {
            // The villager reward's first stage shows 10/10; after claiming it, the next stage
            // needs 25 and 12 aren't enough.
            Assert.Contains("entityCost: 10/10", play.Run(Go + "BuildingVillagerLevel1", "wait 3", "show"));
            Assert.Contains("entityCost: 12/25", play.Run(Choose, "show"));
            Assert.Equal("Not enough Villager Levels", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName", Choose));

            // The bonus building needs a completed city; once CityComplete is saved it pays 100
            // gems.
            Assert.Equal("Not enough Cities Completed", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName", Go + "BuildingBonus1", "wait 3", Core, Buy));
            Play.Save("CurrencyCityCompleteAmount");
            play.Run(Core, Buy, "wait 5");
            Assert.Equal(100, play.Currency("Gems"));

            // Buying the stocks gives 5 power crystals and renames the building Empty Stocks.
            Assert.Equal("Empty Stocks", play.Text(BuildingName, Go + "BuildingStocks1", "wait 3", Core, Buy, "wait 1"));
            Assert.Equal(5, play.Currency("PowerCrystals"));

            // Statue choice 0 gives the king statue; a second buy brings Statue1 to level 2, and
            // the level-1 cottage's per tap then reads 78 >> 312.
            play.Run(Go + "BuildingStatuePole1", "wait 3", Core, "wait 0.1", Pick + "0 PressButton", "wait 5");
            Assert.Equal("A statue of the king. (+10% Gold all sources)", play.Text("Canvas/BuildingUI/mainPanel/BuildingDetailsPanel/entityDesc"));
            play.Run(Core, Buy, "wait 5");
            Assert.Equal(2, PlayerPrefs.GetInt("EntityResearchStatue1Level"));
            Assert.Equal("78 >> 312", play.Text(PerTap, Go + "BuildingCottage", "wait 3", Upgrade));
        }
    }

    [Fact]
    public void CameraSkyCloudsAndMusicFollowThePlayer()
    {
        using (Play play = Saved())
        {
            Assert.Contains("activeSprite = sky1", play.Run("inspect SkyManager"));
            Cloud clouds = GameObject.Find("Cloud").GetComponent<Cloud>();
            // Clouds drift 2 units a second toward lower x; within 10 s the first is destroyed,
            // Unity's == null being true for it, while the list holds only live clouds.
            Transform first = clouds.activeCloud[0], second = clouds.activeCloud[1];
            float x = second.position.x;
            play.Run("wait 1");
            Assert.Equal(x - 2, second.position.x, 1);
            play.Run("wait 10");
            Assert.True(first == null && clouds.activeCloud.All(c => c != null));

            // Moving to the fishery changes the sky and music and centres the camera on it to one
            // decimal place.
            play.Run(Go + "BuildingFishery", "wait 8");
            Assert.Contains("activeSprite = sky2", play.Run("inspect SkyManager"));
            Assert.Contains("clip = Town music", play.Run("inspect SoundManager"));
            Assert.Equal(GameObject.Find("BuildingFishery").transform.position.x, Camera.main.transform.position.x, 1);
        }
    }

    [Fact]
    public void CanAffordAndApplyCostFollowTheResourceType()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCottageVillagerLevel=4"))
        {
            // The cost methods are called through the GameClass type of the BuildingManager.
            GameClass g = GameObject.Find("BuildingManager").GetComponent<BuildingManager>();
            Play.Save("CurrencyGoldAmount=100", "CurrencyGemsAmount=5", "CurrencyPrestigePointsAmount=3", "CurrencyGambleTokensAmount=2", "CurrencyPowerCrystalsAmount=1",
                "CurrencyCityCompleteAmount=1", "DailyRewardNumber=3", "DailyClaimNumber=2");
            // For each spendable currency, one more than the balance fails and takes nothing, and
            // the exact balance succeeds and leaves 0.
            foreach (ResourceID paid in new[] { ResourceID.Gold, ResourceID.Gems, ResourceID.PrestigePoints, ResourceID.GambleTokens, ResourceID.PowerCrystals })
            {
                double have = play.Currency(paid.ToString());
                Assert.False(g.ApplyCost(paid, have + 1));
                Assert.True(g.ApplyCost(paid, have));
                Assert.Equal(0, play.Currency(paid.ToString()));
            }
            // VillagerLevel and CityComplete are checked rather than spent: ApplyCost succeeds,
            // yet villager level stays 4 and CityComplete stays 1.
            Assert.True(g.CanAfford(ResourceID.VillagerLevel, 4) && g.ApplyCost(ResourceID.VillagerLevel, 4) && g.ApplyCost(ResourceID.CityComplete, 1));
            // VillagerLevel 5 exceeds the cottage's 4, no raid has been made, and RequiresEntity
            // fails without an entity but holds with the built cottage.
            Assert.False(g.CanAfford(ResourceID.VillagerLevel, 5) || g.CanAfford(ResourceID.TotalRaidNumber, 1) || g.CanAfford(ResourceID.RequiresEntity, 0));
            Assert.Equal(4, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
            Assert.Equal(1, play.Currency("CityComplete"));
            Assert.True(g.ApplyCost(ResourceID.None, 1) && g.CanAfford(ResourceID.RequiresEntity, 0, GameObject.Find("BuildingCottage").GetComponent<BuildingEntity>()));

            // With reward number 3 and claim number 2, Day 2 is refused, paying Day 3 sets the
            // claim number to 3, and Day 3 is then refused.
            Assert.False(g.CanAfford(ResourceID.Day, 2));
            Assert.True(g.ApplyCost(ResourceID.Day, 3));
            Assert.Equal(3, PlayerPrefs.GetInt("DailyClaimNumber"));
            // Unrest is refused as a cost and a message is written to Out.
            Assert.False(g.CanAfford(ResourceID.Day, 3) || g.ApplyCost(ResourceID.Unrest, 0));
            Assert.Contains("Unrest Should not be used as a currency", play.Out.ToString());
        }
    }

    [Fact]
    public void MaxedEntitiesCostNothingAndCannotBeBoughtAgain()
    {
        using (Play play = Saved("EntityResearchAlienGoldPerTapLevel=3", "EntityBuildingCottageLevel=2", "EntityBuildingBribe1Level=2", "EntityResearchCastle1Level=3",
            "EntityBuildingCastleLevel=1", "EntityResearchStatue1Level=2", "CurrencyPrestigePointsAmount=500"))
        {
            Func<string, GameEntity> entity = name => GameObject.Find(name).GetComponent<GameEntity>();
            // Research at level 3 costs nothing, can't be bought and gives +2 per tap.
            ResearchEntity alien = (ResearchEntity)entity("ResearchAlienGoldPerTap");
            Assert.Equal(0, alien.GetCostAmount());
            Assert.False(alien.PurchaseEntity());
            Assert.Equal(2, alien.GetBonusAmount());
            Assert.Equal("Alien Tapping 3: gold per tap +2.", alien.GetEntityDesc());
            Assert.Equal("Free", entity("BuildingCottage").GetCostString());
            Assert.False(entity("BuildingCottage").PurchaseEntity());
            // Bribe1 at level 2 asks 1,000 × 30 × 30 = 900,000.
            Assert.Equal(900000, entity("BuildingBribe1").GetCostAmount());
            Assert.EndsWith("(+10% Gold all sources)", entity("BuildingStatue1").GetEntityDesc());
            // Castle research 1 at level 3 leaves its button disabled.
            Assert.Contains("BuildingResearchPanel1/activeButton [button, not interactable]", play.Run(Go + "BuildingCastle", "wait 3", "show"));
        }
    }

    [Fact]
    public void EveryBuildingReadsItsRowOfTheBuildingFile()
    {
        using (Play play = Saved())
        {
            // Collects every BuildingEntity component among the scene objects, including
            // Statue1's; each must have a name and alt name read from its row.
            BuildingEntity[] all = Engine.Objects.SelectMany(g => g.GetComponents<BuildingEntity>()).ToArray();
            Assert.Contains(all, b => b.name == "BuildingStatue1");
            Assert.All(all, b => Assert.True(b.entityName != "" && b.altName != "", b.name + " has no row"));
            GoldGenBuildingEntity fishery = GameObject.Find("BuildingFishery").GetComponent<GoldGenBuildingEntity>();
            Assert.Equal(new double[] { 2500000, 6000000 }, fishery.costAmount);
            Assert.Equal(new double[] { 500, 2500, 10000, 40000, 150000 }, fishery.baseGoldPerTap.Take(5));
            Assert.Equal(3.0, fishery.unrestPerSec);
            Assert.Equal(300.0, fishery.unrestForBuilding);
            Assert.Equal("Old Fishery", fishery.GetEntityName());
        }
    }

    [Fact]
    public void OfflineGoldNeedsAMinuteAwayAndStopsAtAWeek()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1"))
        {
            // Thirty seconds away pays nothing and shows no offline panel.
            Play.Save(Ago(TimeSpan.FromSeconds(30)), "CurrencyGoldAmount=0");
            play.Start();
            Assert.DoesNotContain("offlineGold:", play.Run("wait 0.5", "show"));
            Assert.Equal(0, play.Currency("Gold"));
            // Fourteen days away pays only seven: 604,800 s × 0.5 = 302,400, written as
            // 25*7*24*3600/50, which divides exactly in integers.
            Play.Save(Ago(TimeSpan.FromDays(14)), "CurrencyGoldAmount=0");
            play.Start();
            Assert.Contains("offlineGold: 302,400", play.Run("wait 0.5", "show"));
            Assert.Equal(25 * 7 * 24 * 3600 / 50, play.Currency("Gold"));
        }
    }

    [Fact]
    public void TheDayCounterWrapsAfterTheSeventhDayAndRestartsAfterAGap()
    {
        using (Play play = Saved(Day(-1), "DailyRewardNumber=7", "DailyClaimNumber=7"))
        {
            // Shows "reward/claim" numbers, e.g. "4/4".
            Func<string> days = () => PlayerPrefs.GetInt("DailyRewardNumber") + "/" + PlayerPrefs.GetInt("DailyClaimNumber");
            // After day 7, yesterday's claim wraps the counter to day 1 with nothing claimed.
            Assert.Equal("1/0", days());
            // A three-day gap also restarts at 1/0, while today's date leaves 4/4.
            Play.Save(Day(-3), "DailyRewardNumber=4", "DailyClaimNumber=4");
            play.Start();
            play.Run("wait 0.1");
            Assert.Equal("1/0", days());
            Play.Save(Day(0), "DailyRewardNumber=4", "DailyClaimNumber=4");
            play.Start();
            play.Run("wait 0.1");
            Assert.Equal("4/4", days());

            // The day saved on a phone set to Persian is read back the same once it is set to English.
            Play.Save(Day(-1));
            // From 4/4 a day later, the fa-IR start moves to 5/4 and the en-US start must not move
            // it again; CurrentCulture is restored in finally so later tests keep theirs.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fa-IR");
                play.Start();
                play.Run("wait 0.1");
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                play.Start();
                play.Run("wait 0.1");
            }
            finally { CultureInfo.CurrentCulture = culture; }
            Assert.Equal("5/4", days());
            Assert.Equal("", play.Err.ToString());
        }
    }
}
