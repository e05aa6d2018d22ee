using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J4 to J16 and J39: the economy, the buildings and the scene's dressing.</summary>
public class EconomyTests
{
    const string Confirm = "Canvas/ConfirmUI/mainPanel/";
    const string Choice = "ChoiceUI/mainPanel/scrollHolder/contentHolder/Panel";

    /// <summary>A saved game past the intro and the tutorials, with these save keys, resumed and the
    /// announcement closed. Keys starting with Currency, and values that are not whole numbers, are strings.</summary>
    static Play Saved(params string[] save)
    {
        Play play = new Play();
        foreach (string t in "Initial TutorialInitial TutorialUpgrade TutorialNextBuilding TutorialBribe TutorialVillagerLevels TutorialFastTravel TutorialDaily TutorialShop TutorialSpell".Split(' '))
            PlayerPrefs.SetInt(t, 1);
        Set(save);
        play.Start();
        play.Run("wait 2", "key Escape", "wait 0.5");
        return play;
    }

    static void Set(params string[] save)
    {
        foreach (string[] kv in save.Select(s => s.Split('=', 2)))
        {
            int n;
            if (kv[0].StartsWith("Currency") || !int.TryParse(kv[1], out n)) PlayerPrefs.SetString(kv[0], kv[1]);
            else PlayerPrefs.SetInt(kv[0], n);
        }
    }

    static string Ago(TimeSpan span) { return DateTime.Now.Subtract(span).ToBinary().ToString(); }

    [Fact]
    public void OfflineGoldIsPaidOnStartAndResumeAndItsAdvertDoublesItOnceADay()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "CurrencyGoldAmount=0"))
        {
            Set("OfflineTime=" + Ago(TimeSpan.FromHours(1)), "CurrencyGoldAmount=0");
            play.Start();
            Assert.Contains("OfflineGoldUI/mainPanel/offlineGold: 1,800", play.Run("wait 1", "show"));
            Assert.InRange(play.Currency("Gold"), 1800, 1801);
            Assert.Contains("Doubled Offline Gold", play.Run("press OfflineGoldUI PressDoubleGoldButton", "show"));
            Assert.InRange(play.Currency("Gold"), 3600, 3602);

            play.Run("key Escape", "wait 1", "key Escape", "wait 1");
            Set("OfflineTime=" + Ago(TimeSpan.FromHours(1)));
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
        using (Play play = Saved("DailyRewardDate=" + Convert.ToString(DateTime.Now.AddDays(-1)), "DailyRewardNumber=1", "DailyClaimNumber=1", "CurrencyGemsAmount=0"))
        {
            string shown = play.Run("press UIManager ShowDailyRewardUI", "show");
            Assert.Contains("dayNumber: 2", shown);
            Assert.Contains("Panel0/entityDesc: Claimed", shown);
            Assert.Contains("Panel1/entityDesc: Claim\n", shown.Replace("\r", ""));
            Assert.Contains("Panel2/entityDesc: Locked", shown);
            shown = play.Run("press DailyRewardUI/mainPanel/scrollHolder/contentHolder/Panel1 PressButton", "key Escape", "press UIManager ShowDailyRewardUI", "show");
            Assert.Equal(10, play.Currency("Gems"));
            Assert.Contains("Panel1/button [button, not interactable]", shown);
            Assert.Contains("Panel1/entityDesc: Claimed", shown);
        }
    }

    [Fact]
    public void WipingTheSaveStartsAgainFromLoading()
    {
        using (Play play = Saved("CurrencyGemsAmount=777"))
        {
            string shown = play.Run("press ResetVariables PressButton", "wait 16", "show");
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
            play.Run("touch 960 0 960 3000");
            Assert.Equal(0, play.Currency("Gold"));
            Set("CurrencyHoldToTapAmount=1");
            play.Run("touch 960 0 960 3000");
            Assert.InRange(play.Currency("Gold"), 3, 100);

            play.Tap(112);
            Assert.Contains("World/TapMaster/holder position", play.Run("inspect TapMaster/holder"));
            Assert.Contains("CoinDisplayText0/mainText: 1", play.Show());

            Set("EntityResearchWarFactory1Level=1", "CurrencyHoldToTapAmount=0");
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
            play.Run("press BuildingUpgradePanel PressButton");
            Assert.Equal("1 >> 5", play.Text(Confirm + "UpgradePanel/ConfirmGoldGenPanel/currentPT"));
            play.Run("press ConfirmUI PurchaseEntity");
            Assert.Equal(1900, play.Currency("Gold"));
            Assert.Equal(50, play.Currency("Unrest"));
            Assert.Contains("[Visible, True]", play.Run("wait 0.5", "inspect BuildingOverlay/animator"));
            Assert.Contains("smoke position", play.Run("wait 1", "inspect BuildingOverlay/smoke"));
            Assert.Contains("[Visible, False]", play.Run("wait 3", "inspect BuildingOverlay/animator"));

            Assert.Contains("5 >> 20", play.Run("press BuildingUpgradePanel PressButton", "show"));
            double gold = play.Currency("Gold");
            play.Run("press ConfirmUI PurchaseEntity", "wait 4");
            Assert.Equal(2, PlayerPrefs.GetInt("EntityBuildingCottageLevel"));
            Assert.InRange(play.Currency("Gold"), gold - 500, gold - 300);

            play.Run("press BuildingManager MoveToNextBuilding", "wait 3", "press BuildingUpgradePanel PressButton", "press ConfirmUI PurchaseEntity", "wait 4");
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingWeaversLevel"));
            play.Run("press BuildingUpgradePanel PressButton", "press ConfirmUI PurchaseEntity");
            Assert.StartsWith("Not enough Gold. You need 5,000", play.Text(Confirm + "NotEnoughCurrencyPanel/entityDesc"));
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingWeaversLevel"));
        }
    }

    [Fact]
    public void VillagersLevelOneAtATimeThenByTheMultiBuySize()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "CurrencyGoldAmount=100000"))
        {
            play.Run("press BuildingVillagerPanel PressButton", "press MultiplLevelPanel PressButton", "press BuildingVillagerPanel PressButton");
            Assert.Equal(2, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));

            play.Run("press BuildingUpgradePanel PressButton", "press ConfirmUI PurchaseEntity", "wait 5", "press BuildingVillagerPanel PressButton");
            Assert.Equal(7, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
            string sizes = "";
            for (int i = 0; i < 4; i++) sizes += play.Run("press MultiplLevelPanel PressButton") + play.Text("Canvas/BuildingUI/mainPanel/MultiplLevelPanel/levelTimesText") + " ";
            Assert.Equal("x10 x25 xMAX x1 ", sizes);

            play.Run("press MultiplLevelPanel PressButton", "press MultiplLevelPanel PressButton", "press MultiplLevelPanel PressButton", "press MultiplLevelPanel PressButton", "press BuildingVillagerPanel PressButton");
            int level = PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel");
            Assert.InRange(level, 12, 15);
            play.Run("press BuildingVillagerPanel PressButton");
            Assert.Equal(level, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
        }
    }

    [Fact]
    public void LinkedResearchIsBoughtAndItsBonusReachesGoldPerTap()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCastleLevel=1", "CurrencyGoldAmount=60000", "CurrencyPrestigePointsAmount=15", "EntityBuildingRedAlienCutsceneUnlocked=1"))
        {
            Assert.Contains("BuildingResearchPanel1/entityName: Gold Leaf", play.Run("press BuildingManager ChangeBuildingByID BuildingCastle", "wait 3", "show"));
            Assert.Contains("nextDesc: Gold Leaf 1: gold per tap +0.25.", play.Run("press BuildingResearchPanel1 PressButton", "show"));
            play.Run("press ConfirmUI PurchaseEntity", "press BuildingResearchPanel2 PressButton", "press ConfirmUI PurchaseEntity");
            Assert.Equal(1, PlayerPrefs.GetInt("EntityResearchCastle1Level"));
            Assert.Equal(0, PlayerPrefs.GetInt("EntityResearchCastle2Level"));
            Assert.StartsWith("Not enough Gold", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName"));

            play.Run("key Escape", "press BuildingManager ChangeBuildingByID BuildingRedAlien", "wait 3", "press BuildingResearchPanel1 PressButton", "press ConfirmUI PurchaseEntity");
            Assert.Equal(5, play.Currency("PrestigePoints"));
            play.Run("press BuildingManager ChangeBuildingByID BuildingCottage", "wait 3", "press BuildingUpgradePanel PressButton");
            Assert.Equal("8 >> 35", play.Text(Confirm + "UpgradePanel/ConfirmGoldGenPanel/currentPT"));
        }
    }

    [Fact]
    public void PerkSpellShopAndBuildChoicesAreMadeOnce()
    {
        using (Play play = Saved("EntityBuildingPerkWizard1Level=1", "EntityBuildingItemTrader1Level=1", "EntityBuildingWizardTowerLevel=1",
            "CurrencyGemsAmount=60", "CurrencyGoldAmount=2000000", "CurrencyUnrestAmount=400"))
        {
            Assert.Contains("choiceName: Choose Perk!", play.Run("press BuildingManager ChangeBuildingByID BuildingPerkWizard1", "wait 3", "press BuildingChoicePanel PressButton", "wait 0.1", "show"));
            play.Run("press " + Choice + "0 PressButton", "wait 0.5");
            Assert.Equal(10, play.Currency("Gems"));
            Assert.Contains("/1,500", play.Text("Canvas/CurrencyUI/mainPanel/unrestAmount"));
            Assert.Contains("levelText: Maxed", play.Run("press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "show"));
            Assert.Equal(10, play.Currency("Gems"));

            play.Run("press BuildingManager ChangeBuildingByID BuildingWizardTower", "wait 3", "press BuildingManager PressMainButton", "wait 0.1", "press " + Choice + "0 PressButton");
            Assert.Equal(1, PlayerPrefs.GetInt("EntitySpellFireballLevel"));

            play.Run("press BuildingManager ChangeBuildingByID BuildingItemTrader1", "wait 3", "press BuildingManager PressMainButton", "wait 0.1", "press " + Choice + "0 PressButton");
            Assert.Equal(5, play.Currency("GambleTokens"));

            play.Run("press UIManager PressReturnButton", "press BuildingManager ChangeBuildingByID BuildingStatuePole1", "wait 3", "press BuildingManager PressMainButton", "wait 0.1");
            double unrest = play.Currency("Unrest");
            play.Run("press " + Choice + "1 PressButton");
            Assert.Equal(unrest / 2, play.Currency("Unrest"), 3);
            play.Run("wait 5");
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingPole1Level"));
            Assert.Contains("buildingNameText: Propaganda Pole", play.Show());
        }
    }

    [Fact]
    public void SwipesAndArrowsMoveOnlyPastCompletedBuildings()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=2"))
        {
            Assert.Equal("Old Weavers", play.Run("touch 1500 500 1000 500", "wait 3") + play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.Equal("Old Weavers", play.Run("press BuildingManager MoveToNextBuilding", "wait 3") + play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.Equal("Cottage", play.Run("touch 1000 500 1500 500", "wait 3") + play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));

            Set("EntityBuildingWeaversLevel=2", "EntityBuildingRecruitersLevel=2", "EntityBuildingWindmillLevel=2", "EntityBuildingTavernLevel=4", "EntityBuildingCastleLevel=1");
            play.Start();
            play.Run("wait 2", "key Escape", "press BuildingManager ChangeBuildingByID BuildingVillagerLevel1", "wait 3", "press BuildingManager MoveToNextBuilding", "wait 3");
            Assert.Equal("Time Machine", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.Equal("Village Green", play.Run("press BuildingManager MoveToPreviousBuilding", "wait 3") + play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.Equal("Time Machine", play.Run("press BuildingManager ChangeBuildingByID BuildingSeers", "wait 6") + play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
        }
    }

    [Fact]
    public void FastTravelGoesToKnownPlacesAndTheTimeMachineToTheFuture()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=2", "EntityBuildingRedAlienCutsceneUnlocked=1"))
        {
            string travel = play.Run("press UIManager ShowFastTravelUI", "wait 0.5", "show");
            Assert.Contains("cityScrollHolder/contentHolder/Panel0/entityName: Hamlet", travel);
            Assert.Contains("cityScrollHolder/contentHolder/Panel1/travelButton [button, not interactable]", travel);
            Assert.Contains("buildingScrollHolder/contentHolder/Panel1/entityName: Old Weavers", travel);
            Assert.Contains("buildingScrollHolder/contentHolder/Panel2/entityName: ???", travel);
            Assert.Contains("cityScrollHolder/contentHolder/Panel0/entityName: Hamlet", play.Run("press cityScrollHolder/contentHolder/Panel1 PressButton", "wait 3", "show"));
            play.Run("press buildingScrollHolder/contentHolder/Panel1 PressButton", "wait 3");
            Assert.Equal("Old Weavers", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));

            play.Run("press BuildingManager ChangeBuildingByID Portal", "wait 3", "press BuildingManager PressMainButton", "wait 3");
            Assert.Equal("The Future", play.Text("Canvas/CoreUI/mainPanel/cityNameText"));
            Assert.Equal("Return to your current time.", play.Text("Canvas/BuildingUI/mainPanel/BuildingChoicePanel/entityDesc"));
            play.Run("press BuildingChoicePanel PressButton", "wait 3");
            Assert.Equal("Cottage", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
        }
    }

    [Fact]
    public void BribesLowerUnrestAndCostThirtyTimesMoreEachTime()
    {
        using (Play play = Saved("CurrencyGoldAmount=40000", "CurrencyUnrestAmount=500"))
        {
            Assert.Contains("BuildingChoicePanel/entityCost: 1,000", play.Run("press BuildingManager ChangeBuildingByID BuildingBribe1", "wait 3", "show"));
            Assert.Contains("BuildingChoicePanel/entityCost: 30,000", play.Run("press BuildingChoicePanel PressButton", "show"));
            play.Run("press BuildingChoicePanel PressButton");
            Assert.Equal(300, play.Currency("Unrest"));
            Assert.Equal(9000, play.Currency("Gold"));
            play.Run("press BuildingChoicePanel PressButton");
            Assert.StartsWith("Not enough Gold. You need 900,000", play.Text(Confirm + "NotEnoughCurrencyPanel/entityDesc"));
            Assert.Equal(300, play.Currency("Unrest"));
        }
    }

    [Fact]
    public void BuildingInfoShowsTheBuildingAndEmpowerDoublesItsGold()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "CurrencyGemsAmount=100"))
        {
            string info = play.Run("press BuildingDetailsPanel PressButton", "show");
            Assert.Contains("buildingLevel: Level 1", info);
            Assert.Contains("buildingCategory: This is a gold generating building.", info);
            Assert.Contains("empowerDesc: Doubles the gold of the Cottage.", info);
            play.Run("press BuildingInfoUI PressEmpowerButton", "press ConfirmUI PurchaseEntity");
            Assert.Equal("Not enough Gems", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName"));

            Set("CurrencyGemsAmount=300");
            play.Run("key Escape", "press BuildingDetailsPanel PressButton", "press BuildingInfoUI PressEmpowerButton", "press ConfirmUI PurchaseEntity", "wait 6");
            Assert.Equal(100, play.Currency("Gems"));
            Assert.Contains("empowerButton [button, not interactable]", play.Run("press BuildingDetailsPanel PressButton", "show"));
            play.Run("key Escape", "press BuildingUpgradePanel PressButton");
            Assert.Equal("10 >> 40", play.Text(Confirm + "UpgradePanel/ConfirmGoldGenPanel/currentPT"));
        }
    }

    [Fact]
    public void VillagerBonusRewardStocksAndStatueBuildings()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCottageVillagerLevel=12", "CurrencyGoldAmount=4000000", "CurrencyGemsAmount=0"))
        {
            Assert.Contains("entityCost: 10/10", play.Run("press BuildingManager ChangeBuildingByID BuildingVillagerLevel1", "wait 3", "show"));
            Assert.Contains("entityCost: 12/25", play.Run("press BuildingChoicePanel PressButton", "show"));
            play.Run("press BuildingChoicePanel PressButton");
            Assert.Equal("Not enough Villager Levels", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName"));
            Assert.Equal(1, PlayerPrefs.GetInt("EntityResearchVillagerLevelGoldPerTapLevel"));

            play.Run("press BuildingManager ChangeBuildingByID BuildingBonus1", "wait 3", "press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity");
            Assert.Equal("Not enough Cities Completed", play.Text(Confirm + "NotEnoughCurrencyPanel/entityName"));
            Set("CurrencyCityCompleteAmount=1");
            play.Run("press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "wait 5");
            Assert.Equal(100, play.Currency("Gems"));

            play.Run("press BuildingManager ChangeBuildingByID BuildingStocks1", "wait 3", "press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "wait 1");
            Assert.Equal(5, play.Currency("PowerCrystals"));
            Assert.Equal("Empty Stocks", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));

            play.Run("press BuildingManager ChangeBuildingByID BuildingStatuePole1", "wait 3", "press BuildingManager PressMainButton", "wait 0.1", "press " + Choice + "0 PressButton", "wait 5");
            Assert.Equal("A statue of the king. (+10% Gold all sources)", play.Text("Canvas/BuildingUI/mainPanel/BuildingDetailsPanel/entityDesc"));
            play.Run("press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "wait 5");
            Assert.Equal(2, PlayerPrefs.GetInt("EntityResearchStatue1Level"));
            play.Run("press BuildingManager ChangeBuildingByID BuildingCottage", "wait 3", "press BuildingUpgradePanel PressButton");
            Assert.Equal("78 >> 312", play.Text(Confirm + "UpgradePanel/ConfirmGoldGenPanel/currentPT"));
        }
    }

    [Fact]
    public void CameraSkyCloudsAndMusicFollowThePlayer()
    {
        using (Play play = Saved())
        {
            Assert.Contains("activeSprite = sky1", play.Run("inspect SkyManager"));
            Cloud clouds = GameObject.Find("Cloud").GetComponent<Cloud>();
            Transform first = clouds.activeCloud[0], second = clouds.activeCloud[1];
            float x = second.position.x;
            play.Run("wait 1");
            Assert.Equal(x - 2, second.position.x, 1);
            play.Run("wait 10");
            Assert.True(first == null);
            Assert.True(clouds.activeCloud.All(c => c != null));

            play.Run("press BuildingManager ChangeBuildingByID BuildingFishery", "wait 8");
            Assert.Contains("activeSprite = sky2", play.Run("inspect SkyManager"));
            Assert.Contains("clip = Town music", play.Run("inspect SoundManager"));
            Assert.InRange(Camera.main.transform.position.x - GameObject.Find("BuildingFishery").transform.position.x, -0.1f, 0.1f);
        }
    }

    [Fact]
    public void CanAffordAndApplyCostFollowTheResourceType()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1", "EntityBuildingCottageVillagerLevel=4"))
        {
            GameClass g = GameObject.Find("BuildingManager").GetComponent<BuildingManager>();
            Set("CurrencyGoldAmount=100", "CurrencyGemsAmount=5", "CurrencyPrestigePointsAmount=3", "CurrencyGambleTokensAmount=2", "CurrencyPowerCrystalsAmount=1",
                "CurrencyCityCompleteAmount=1", "DailyRewardNumber=3", "DailyClaimNumber=2");
            foreach (ResourceID paid in new[] { ResourceID.Gold, ResourceID.Gems, ResourceID.PrestigePoints, ResourceID.GambleTokens, ResourceID.PowerCrystals })
            {
                double have = play.Currency(paid.ToString());
                Assert.False(g.ApplyCost(paid, have + 1));
                Assert.True(g.ApplyCost(paid, have));
                Assert.Equal(0, play.Currency(paid.ToString()));
            }
            Assert.True(g.CanAfford(ResourceID.VillagerLevel, 4) && g.ApplyCost(ResourceID.VillagerLevel, 4) && g.ApplyCost(ResourceID.CityComplete, 1));
            Assert.False(g.CanAfford(ResourceID.VillagerLevel, 5) || g.CanAfford(ResourceID.TotalRaidNumber, 1) || g.CanAfford(ResourceID.RequiresEntity, 0));
            Assert.Equal(4, PlayerPrefs.GetInt("EntityBuildingCottageVillagerLevel"));
            Assert.Equal(1, play.Currency("CityComplete"));
            Assert.True(g.ApplyCost(ResourceID.None, 1) && g.CanAfford(ResourceID.RequiresEntity, 0, GameObject.Find("BuildingCottage").GetComponent<BuildingEntity>()));

            Assert.False(g.CanAfford(ResourceID.Day, 2));
            Assert.True(g.ApplyCost(ResourceID.Day, 3));
            Assert.Equal(3, PlayerPrefs.GetInt("DailyClaimNumber"));
            Assert.False(g.CanAfford(ResourceID.Day, 3));
            Assert.False(g.ApplyCost(ResourceID.Unrest, 0));
            Assert.Contains("Unrest Should not be used as a currency", play.Out.ToString());
        }
    }

    [Fact]
    public void MaxedEntitiesCostNothingAndCannotBeBoughtAgain()
    {
        using (Play play = Saved("EntityResearchAlienGoldPerTapLevel=3", "EntityBuildingCottageLevel=2", "EntityBuildingBribe1Level=2", "EntityResearchCastle1Level=3",
            "EntityBuildingCastleLevel=1", "EntityBuildingStatue1Level=2", "EntityResearchStatue1Level=2", "CurrencyPrestigePointsAmount=500", "CurrencyGoldAmount=5000000"))
        {
            Func<string, GameEntity> entity = name => GameObject.Find(name).GetComponent<GameEntity>();
            ResearchEntity alien = (ResearchEntity)entity("ResearchAlienGoldPerTap");
            Assert.Equal(0, alien.GetCostAmount());
            Assert.False(alien.PurchaseEntity());
            Assert.Equal(500, play.Currency("PrestigePoints"));
            Assert.Equal(2, alien.GetBonusAmount());
            Assert.Equal("Alien Tapping 3: gold per tap +2.", alien.GetEntityDesc());
            Assert.Equal("Free", entity("BuildingCottage").GetCostString());
            Assert.False(entity("BuildingCottage").PurchaseEntity());
            Assert.Equal(900000, entity("BuildingBribe1").GetCostAmount());
            Assert.EndsWith("(+10% Gold all sources)", entity("BuildingStatue1").GetEntityDesc());
            Assert.Contains("BuildingResearchPanel1/activeButton [button, not interactable]", play.Run("press BuildingManager ChangeBuildingByID BuildingCastle", "wait 3", "show"));
        }
    }

    [Fact]
    public void EveryBuildingReadsItsRowOfTheBuildingFile()
    {
        using (Play play = Saved())
        {
            BuildingEntity[] all = Engine.Objects.SelectMany(g => g.GetComponents<BuildingEntity>()).ToArray();
            Assert.Contains(all, b => b.name == "BuildingStatue1");
            Assert.All(all, b => Assert.True(b.entityName != "" && b.altName != "", b.name + " has no row"));
            GoldGenBuildingEntity fishery = GameObject.Find("BuildingFishery").GetComponent<GoldGenBuildingEntity>();
            Assert.Equal(new double[] { 2500000, 6000000 }, fishery.costAmount);
            Assert.Equal(new double[] { 500, 2500, 10000, 40000, 150000 }, fishery.baseGoldPerTap.Take(5));
            Assert.Equal(3, fishery.unrestPerSec);
            Assert.Equal(300, fishery.unrestForBuilding);
            Assert.Equal("Old Fishery", fishery.GetEntityName());
        }
    }

    [Fact]
    public void OfflineGoldNeedsAMinuteAwayAndStopsAtAWeek()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1"))
        {
            Set("OfflineTime=" + Ago(TimeSpan.FromSeconds(30)), "CurrencyGoldAmount=0");
            play.Start();
            Assert.DoesNotContain("offlineGold:", play.Run("wait 0.5", "show"));
            Assert.Equal(0, play.Currency("Gold"));
            Set("OfflineTime=" + Ago(TimeSpan.FromDays(14)), "CurrencyGoldAmount=0");
            play.Start();
            Assert.Contains("offlineGold: 302,400", play.Run("wait 0.5", "show"));
            Assert.Equal(25 * 7 * 24 * 3600 / 50, play.Currency("Gold"));
        }
    }

    [Fact]
    public void TheDayCounterStepsAfterADayWrapsAfterTheSeventhAndRestartsAfterAGap()
    {
        using (Play play = Saved("DailyRewardDate=" + Convert.ToString(DateTime.Now.AddDays(-1)), "DailyRewardNumber=7", "DailyClaimNumber=7"))
        {
            Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardNumber"));
            Assert.Equal(0, PlayerPrefs.GetInt("DailyClaimNumber"));
            Set("DailyRewardDate=" + Convert.ToString(DateTime.Now.AddDays(-3)), "DailyRewardNumber=4", "DailyClaimNumber=4");
            play.Start();
            play.Run("wait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardNumber"));
            Assert.Equal(0, PlayerPrefs.GetInt("DailyClaimNumber"));
            Set("DailyRewardDate=" + Convert.ToString(DateTime.Now.AddHours(-1)), "DailyRewardNumber=4");
            play.Start();
            play.Run("wait 0.1");
            Assert.Equal(4, PlayerPrefs.GetInt("DailyRewardNumber"));
        }
    }
}
