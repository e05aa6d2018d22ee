/*
 * Plays tutorials, hint banners, villager conversations, cinematics and screen navigation through
 * Play. Results are checked both in printed text and in live objects reached through
 * GameManager.gameManager. Saved writes PlayerPrefs and restarts, so a test begins past the intro
 * and the common tutorials. Text picks one path's line from `show`, so many assertions compare
 * exact strings from the game's data. Two tests parse conversation text on a bare
 * ConversationManager, outside any running game. Most tests end by requiring an empty error
 * writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tutorials, conversations, cinematics and screens.</summary>
public class StoryTests
{
    /// <summary>
    /// Go needs a building ID appended. Said, Spoken, Hint and Tutorial are paths for Text. Upgrade
    /// followed by Buy confirms an upgrade.
    /// </summary>
    const string Go = "press BuildingManager ChangeBuildingByID ", Next = "press ConversationManager UpdateTutorial", Said = "ConversationManager/mainText",
        Spoken = "CinematicManager/mainText", Hint = "Canvas/CoreUI/mainPanel/tutorialTextAnimation/tutorialTextText", Tutorial = "Canvas/TutorialUI/mainPanel/mainText",
        Upgrade = "press BuildingManager PressMainButton", Buy = "press ConfirmUI PurchaseEntity";

    static GameManager Game { get { return GameManager.gameManager; } }
    /// <summary>
    /// Name of the screen now active. Assertions use it to follow where the back key leads.
    /// </summary>
    static string Active { get { return Game.uiManager.activeUI.name; } }

    /// <summary>A saved game past the intro and these tutorials, with these PlayerPrefs ("Key=value", currencies as text).</summary>
    static Play Saved(string prefs = "", bool closeAnnouncement = true)
    {
        Play play = new Play();
        // Each key without "=" is saved as 1 by Play.Save. Currency keys stay text. The restart
        // that follows loads them.
        Play.Save(("Initial=1 TutorialInitial=1 TutorialUpgrade=1 TutorialNextBuilding=1 TutorialCombat=1 TutorialRevolution=1 " + prefs).Split(' ', StringSplitOptions.RemoveEmptyEntries));
        play.Start();
        // A restarted game opens on the announcement; this closes it unless a test needs to see
        // it.
        if (closeAnnouncement) play.Run("wait 1", "key Escape");
        return play;
    }

    static float X(string path) { return GameObject.Find(path).transform.position.x; }

    [Fact]
    public void TutorialsReadLineByLineAreSavedAndTheHintBannerLeadsOn()
    {
        using (Play play = new Play())
        {
            // After the twelve-second intro the first tutorial line shows, and while it is up the
            // UI allows no interruption.
            Assert.Equal("Welcome, my lord. This land is ready for a new ruler.", play.Text(Tutorial, "wait 12"));
            Assert.False(Game.uiManager.AllowInterruption());
            Assert.Equal("Tap the cottage to earn your first gold.", play.Text(Tutorial, Next));
            Assert.Equal("Steward portrait", Game.uiManager.tutorialUI.otherImage.sprite.name);
            // Reading the last line and closing saves TutorialInitial as 1 and removes the
            // tutorial panel.
            play.Run(Next, "wait 1", "key Escape");
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialInitial"));
            Assert.Null(GameObject.Find("Canvas/TutorialUI/mainPanel"));
            Assert.Equal("Tap the cottage to earn gold.", play.Text(Hint));

            play.Tap(120);
            // The taps take the tap hint's flag to 2, and the banner moves on to the next hint.
            Assert.Equal(2, PlayerPrefs.GetInt("TutorialTextTapToEarnGold"));
            Assert.Equal("Press Revolutionize to take over the cottage.", play.Text(Hint));
            // A tutorial already read is not shown again.
            play.Run("press ConversationManager ShowTutorial Initial");
            Assert.False(Game.uiManager.isTutorialActive);

            // A screen's tutorial shows over it; the back key closes both but leaves it unread.
            Assert.Equal("Come back every day for a reward.", play.Text(Tutorial, "press UIManager ShowDailyRewardUI"));
            play.Run("key Escape", "press UIManager ShowDailyRewardUI");
            // Escape left the daily tutorial unread, so reopening the screen shows it again. The
            // Next below reads it, and quit saves it.
            Assert.Equal(0, PlayerPrefs.GetInt("TutorialDaily"));
            play.Run(Next, "quit");
            play.Start();
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialDaily"));
            // The hint banner comes back after a restart with the same hint.
            Assert.Equal("Press Revolutionize to take over the cottage.", play.Text(Hint, "wait 1", "key Escape", "wait 1"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void EveryTutorialTheCodeShowsReadsToItsEndAndOneHintShowsAtATimeWithItsBuildingsText()
    {
        using (Play play = Saved("TutorialTextPurchaseNextBuilding=1 EntityBuildingCottageLevel=2 CurrencyGoldAmount=5000"))
        {
            Assert.Equal("Go to the weavers.", play.Text(Hint));
            // Each tutorial is set back to unread and shown. Up to three Next presses must read it
            // to the end and save it as 1.
            foreach (string name in "NextBuilding Initial Reset Unrest2 Bribe VillagerLevels Tournament Unrest Upgrade Daily Shop Entourage Revolution Items Quest FastTravel Combat Spell".Split(' '))
            {
                PlayerPrefs.SetInt("Tutorial" + name, 0);
                play.Run("press ConversationManager ShowTutorial " + name);
                Assert.True(Game.uiManager.isTutorialActive, name);
                for (int i = 0; i < 3 && Game.uiManager.isTutorialActive; i++) play.Run(Next);
                Assert.Equal(1, PlayerPrefs.GetInt("Tutorial" + name));
            }
            // Reading the tutorials sets none of these four hint flags.
            Assert.Equal(0, new[] { "PressMoveToNextCity", "TapToEarnGold", "Unrest", "DeployTroops" }.Sum(h => PlayerPrefs.GetInt("TutorialText" + h)));
            // Going to the weavers changes the banner to this building's hint.
            Assert.Equal("Revolutionize the weavers.", play.Text(Hint, Go + "BuildingWeavers", "wait 3"));
            play.Run(Upgrade, Buy, "wait 5");
            Assert.Equal(2, PlayerPrefs.GetInt("TutorialTextPurchaseNextBuilding"));
            // Buying the weavers sets the purchase hint to 2, and no hint stays active.
            Assert.Null(Game.tutorialTextManager.activeTutorialText);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void VillagersChatBeforeAndAfterTheChangeTroopsInCombatTheCutsceneIsSkippedAndTheRevoltTalks()
    {
        using (Play play = Saved("CurrencyGoldAmount=1000"))
        {
            // The cottage opens with one of these two lines, chosen at random.
            Assert.Contains(play.Text(Said), new[] { "Who rules the cottage now?", "Times are hard at the cottage." });
            // StartSpecificConversation 1 picks the second of them.
            Assert.Equal("Times are hard at the cottage.", play.Text(Said, "press ConversationManager StartSpecificConversation 1", "wait 0.1"));
            // The upgrade plays its lines in order: this one, then the welcome 3.5 s later.
            Assert.Equal("We follow you now, sire.", play.Text(Said, Upgrade, Buy, "wait 4"));
            Assert.Equal("Welcome to the kingdom.", play.Text(Said, "wait 3.5"));
            // Opening and closing options gives a new line from the two the cottage now has.
            Assert.Contains(play.Text(Said, "press UIManager ShowOptionsUI", "key Escape"), new[] { "Long live the king of the cottage!", "Business is good." });

            // The orcs speak; the line that needs an allied troop waits for one.
            Assert.Equal("Turn back, humans!", play.Text(Said, Go + "NomansLand1", "wait 8"));

            // The bank's cutscene: the back key skips it, once and for all.
            Assert.Equal("The senate owns this bank.", play.Text(Said, Go + "BuildingBank", "wait 6"));
            // The cutscene screen is active, and Escape skips it to the building screen. The
            // unlocked flag is saved so it does not play again.
            Assert.Equal("CutsceneUI", Active);
            play.Run("key Escape", "wait 3.5");
            Assert.Equal("BuildingUI", Active);
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingBankCutsceneUnlocked"));
            Assert.Equal("The senate owns this bank.", play.Text(Said));

            // Unrest of 999.9 makes the cottage's line one of the revolt lines.
            PlayerPrefs.SetString("CurrencyUnrestAmount", "999.9");
            Assert.Contains(play.Text(Said, Go + "BuildingCottage", "wait 1.5"), new[] { "Order! Order!", "They are storming the gates!" });
            Assert.Empty(play.Err.ToString());
        }
    }

    static ConversationManager Read(params string[] lines)
    {
        Engine.Reset();
        ConversationManager manager = new GameObject("ConversationManager").AddComponent<ConversationManager>();
        manager.mainTextFile = new TextAsset(string.Join("\r\n", lines));
        manager.ReadFile();
        return manager;
    }

    [Fact]
    public void TheConversationFileKeepsQuotedCommasAndStopsAtABadHeaderOrABrokenLine()
    {
        const string Header = "Building,Conversation type,Speaker,Dialogue";
        // A quoted dialogue keeps its comma. An unquoted one keeps commas and quotes, since the
        // fourth column takes the rest of the line. ",,," ends a conversation, and rows with a
        // blank building continue the one above.
        ConversationManager m = Read(Header, "BuildingCottage,Before,Villager1,\"Hello, sire.\"", ",,King,Hi, \"you\"", ",,,", "BuildingCottage,Before,Villager2,Hi", ",,,", "BuildingCottage,Later,Villager3,Unended");
        Assert.Equal(new[] { "Hello, sire.", "Hi, \"you\"" }, new[] { m.GetDialog("BuildingCottage", "Before", 0, 0), m.GetDialog("BuildingCottage", "Before", 0, 1) });
        Assert.Equal("King", m.GetSpeaker("BuildingCottage", "Before", 0, 1));
        // Two ",,," lines give two cottage conversations of type Before.
        Assert.Equal(2, m.GetNumConversations("BuildingCottage", "Before"));
        // The Later conversation is never closed by ",,,", so it is not kept.
        Assert.False(Has(m, "BuildingCottage", "Later"));
        // A header whose second column is "Type" reads nothing.
        Assert.False(Has(Read("Building,Type,Speaker,Dialogue", "BuildingCottage,Before,Villager1,Hi", ",,,"), "BuildingCottage", "Before"));
        // The line without commas stops the read. The tutorial conversation before it stays, and
        // the one after it is lost.
        ConversationManager broken = Read(Header, "Tutorial,Initial,King,Hi", ",,,", "no commas here", "BuildingCottage,Before,Villager1,Hi", ",,,");
        Assert.True(Has(broken, "Tutorial", "Initial"));
        Assert.False(Has(broken, "BuildingCottage", "Before"));
        // A row with an empty type stores nothing under "".
        Assert.False(Has(Read(Header, "BuildingCottage,,Villager1,Hi", ",,,"), "BuildingCottage", ""));
    }

    [Fact]
    public void TheBuildingAndItsLevelChooseTheConversationTypeAndOnlyPresentSpeakersCount()
    {
        using (Play play = Saved("TutorialBribe=1"))
        {
            ConversationManager talk = Game.conversationManager;
            // At cottage level 0 the type is Before; at level 1 it is Later.
            Assert.Equal("Before", talk.RandomConversationBeforeOrAfter());
            PlayerPrefs.SetInt("EntityBuildingCottageLevel", 1);
            Assert.Equal("Later", talk.RandomConversationBeforeOrAfter());
            // Villager1 resolves to a Villager component named Farmer, and an unknown speaker
            // gives null.
            Assert.Equal("Farmer", ((Villager)talk.FindConversationEntity("Villager1")).villagerName);
            Assert.Null(talk.FindConversationEntity("Nobody"));
            play.Run(Go + "NomansLand1", "wait 1");
            // At NomansLand1 the type is Combat. The enemy can speak, but the ally cannot until a
            // troop is deployed.
            Assert.Equal("Combat", talk.RandomConversationBeforeOrAfter());
            Assert.True(talk.CanConversationEntitySpeak("EnemyTroop"));
            Assert.False(talk.CanConversationEntitySpeak("AllyTroop"));

            play.Run(Go + "BuildingTournament", "wait 1");
            Assert.Equal("Before", talk.RandomConversationBeforeOrAfter());
            // The tournament turns to Later once this saved prestige count is 3. The key is
            // spelled as the game saves it.
            PlayerPrefs.SetString("CurrencyPresitgeNumberAmount", "3");
            Assert.Equal("Later", talk.RandomConversationBeforeOrAfter());

            play.Run(Go + "BuildingStatuePole1", "wait 1");
            Assert.Equal("BuildingStatuePole1", talk.GetActiveBuildingString());
            PlayerPrefs.SetInt("EntityBuildingPole1Level", 1);
            // Once the pole's own level is 1, the statue's ID maps to BuildingPole1 and its type
            // becomes Later.
            Assert.Equal("BuildingPole1", talk.GetActiveBuildingString());
            Assert.Equal("Later", talk.RandomConversationBeforeOrAfter());

            // The sneak speaks only once he is in the court.
            Assert.False(talk.CanConversationEntitySpeak("Sneak"));
            PlayerPrefs.SetInt("EntitySneakEntourageLevel", 1);
            Assert.True(talk.CanConversationEntitySpeak("Sneak"));

            // Of the conversations only those whose speakers are all present can be chosen, or none.
            talk.mainTextFile = new TextAsset(string.Join("\r\n", "Building,Conversation type,Speaker,Dialogue", "Hall,Before,Nobody,Hi", ",,,", "Hall,Before,King,Hi", ",,,", "Hall,Later,Nobody,Hi", ",,,"));
            talk.ReadFile();
            // The result indexes conversations within the type, so 1 is the King's, and -1 means
            // none can be chosen.
            Assert.Equal(1, talk.FindAnEligibleConversation("Hall", "Before"));
            Assert.Equal(-1, talk.FindAnEligibleConversation("Hall", "Later"));
            Assert.Empty(play.Err.ToString());
        }
    }

    static bool Has(ConversationManager talk, string building, string type)
    {
        return talk.GetNumConversations(building, type) > 0;
    }

    [Fact]
    public void EveryBuildingOfTheSceneHasTheConversationsItsCodeAsksFor()
    {
        using (Play play = Saved())
        {
            ConversationManager talk = Game.conversationManager;
            // Every building, plus the buildings held inside choice buildings.
            foreach (BuildingEntity b in Game.buildingManager.GetAllBuildings().Concat(Game.buildingManager.GetAllBuildings().OfType<ChoiceBuildingEntity>().SelectMany(c => c.buildingEntites)))
            {
                // A building has levels if it has more than one state, is a bribe building, or
                // sits under a choice building.
                bool levels = b.buildingState.Length > 1 || b is BribeBuilding || b.transform.parent.GetComponent<ChoiceBuildingEntity>() != null;
                List<string> types = new List<string> { "Before" };
                if (levels || b is TournamentBuilding) types.Add("Later");
                if (levels && !(b is WastelandRewards)) types.Add("Change"); // the outpost's level follows the raid, not a build
                if (b.cutscene) types.Add("Cutscene");
                if (b.GetComponent<CombatEncounter>() != null) types.Add("Combat");
                // A failure names the building and the missing conversation type.
                foreach (string type in types) Assert.True(Has(talk, b.entityID.ToString(), type), b.entityID + "/" + type);
            }
            // The revolution has exactly two conversations.
            Assert.Equal(2, talk.GetNumConversations("Revolution", "Revolution"));
        }
    }

    [Fact]
    public void TheIntroWalksAndVoicesItsActorsStateByStateThenFadesToTheCottage()
    {
        using (Play play = new Play())
        {
            play.Run("wait 0.2");
            // Start positions of the actors after 0.2 s, before the fade exists.
            float king = X("World/CinematicKing"), rabble = X("World/CinematicRabble1");
            Assert.Null(GameObject.Find("Canvas/FadeController/blackScreen"));
            Assert.Equal("This land needs a ruler.", play.Text(Spoken, "wait 2"));
            // In two seconds the king walks 2 to 4 units right and his speech bubble fades in.
            Assert.InRange(X("World/CinematicKing") - king, 2, 4);
            Assert.True(Game.cinematicManager.speechBubbleAnimator.GetBool("FadeIn"));
            Assert.Equal("CutsceneUI", Active);
            Assert.Equal("Who are you to rule us?", play.Text(Spoken, "wait 2.5"));
            // The rabble moves 1 to 2.5 units toward smaller x.
            Assert.InRange(rabble - X("World/CinematicRabble1"), 1, 2.5);
            Assert.Equal("Let us begin at the cottage.", play.Text(Spoken, "wait 2.5"));
            // The fade to black starts with the last line.
            Assert.True(Game.uiManager.fadeController.blackScreen.GetBool("FadeIn"));

            play.Run("wait 4");
            Assert.Null(GameObject.Find("World/CinematicKing"));
            // Four seconds later the actors are gone, the cottage screen shows and a tutorial is
            // up.
            Assert.Equal("Old Cottage", play.Text("Canvas/BuildingUI/mainPanel/BuildingDetailsPanel/entityName"));
            Assert.True(Game.uiManager.isTutorialActive);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void TheResetCinematicShowsTheQueenOnlyOnceTheBankIsTakenAndIsSkippedByTheBackKeyOrTheOption()
    {
        using (Play play = Saved("EntityBuildingCottageLevel=1"))
        {
            // The cottage is taken but the bank is not, so the reset cinematic has no queen.
            Assert.Equal("We must flee through time!", play.Text(Spoken, "press GameManager PressResetButton", "wait 1"));
            Assert.Null(GameObject.Find("World/CinematicQueen/animator"));
            Assert.Equal("Hold on to your crown.", play.Text(Spoken, "wait 3"));
            Assert.True(Game.uiManager.fadeController.blackScreen.GetBool("FadeIn"));
            play.Run("key Escape", "wait 0.1");
            // Escape skips to the reset: the prestige count is 1 and the new building is the Time
            // Portal.
            Assert.Equal(1, play.Currency("PresitgeNumber"));
            Assert.Equal("Time Portal", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));

            PlayerPrefs.SetInt("EntityBuildingBankLevel", 1);
            // With the bank at level 1, the second reset brings the queen's line and her animator.
            play.Run(Next, Next, "press GameManager PressResetButton", "wait 4");
            Assert.Equal("Wait for me, my king!", play.Text(Spoken));
            Assert.NotNull(GameObject.Find("World/CinematicQueen/animator"));
            play.Run("key Escape", "wait 0.1");

            // With cutscenes off the reset comes at once.
            PlayerPrefs.SetInt("MasterCutscenesOn", 1);
            play.Run("press GameManager PressResetButton", "wait 0.1");
            // The third reset counts prestige 3 with no actors loaded.
            Assert.Equal(3, play.Currency("PresitgeNumber"));
            Assert.Null(GameObject.Find("World/CinematicKing"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void EveryScreenOpensWithItsContentAndReturnsTheBackKeyClosesItOrQuits()
    {
        using (Play play = Saved("TutorialDaily=1 TutorialShop=1 TutorialEntourage=1 TutorialItems=1 TutorialQuest=1 TutorialFastTravel=1 TutorialUnrest=1 CurrencyGoldAmount=500"))
        {
            // Each entry holds a UIManager method, the screen that must become active, and a text
            // under its panel; "|" stands for a space inside the method's arguments.
            string[] screens =
            {
                "ShowReviewUI ReviewUI reviewText: Enjoying the kingdom?", "ShowAchievementUI AchievementUI Panel0/entityName: Slayer",
                "ShowRaidUI RaidUI returnButton [button]", "ShowOfflineGoldUI OfflineGoldUI desc: The people kept working",
                "ShowUnrestUI UnrestUI totalUnrest: 0.00 ps", "ShowPrestigeUI PrestigeUI prestigePointAmount: 0",
                "ShowAnnouncementUI AnnouncementUI announcement: News from the court", "ShowDragonUI DragonUI tokenAmount: x0",
                "ShowBuildingInfoUI BuildingInfoUI buildingName: Old Cottage", "ShowDailyRewardUI DailyRewardUI Panel0/entityCost: Day 1",
                "ShowOptionsUI OptionsUI optionsText: Version 1.0", "ShowEntourageUI EntourageUI Panel0/entityName: King",
                "ShowOrcLootUI OrcLootUI RaidPrize1/entityName: Gem Chest", "ShowRevolutionUI RevolutionUI Panel0/entityName: Propaganda",
                "ShowItemUI ItemUI chestAmount: x0", "ShowQuestUI QuestUI questTitle: Revolutionize the Old Weavers",
                "ShowFastTravelUI FastTravelUI Panel0/entityName: Hamlet", "ShowGamblePanel GambleUI tokenAmount: x0",
                "PressRevolutionPanel UnrestUI unrestHalved: Not Active", "ShowShopUI|1 ShopUI infoText: Gems",
            };
            // Split at most into three, so the expected text keeps its spaces.
            foreach (string[] screen in screens.Select(line => line.Split(' ', 3)))
            {
                string shown = play.Run("press UIManager " + screen[0].Replace('|', ' '), "wait 0.1", "show");
                Assert.Equal(screen[1], Active);
                Assert.Contains("Canvas/" + screen[1] + "/mainPanel/", shown);
                Assert.Contains("/" + screen[2], shown);
                // Both the return button and the back key must bring back the building screen.
                play.Run("press UIManager PressReturnButton", "wait 0.1");
                Assert.Equal("BuildingUI", Active);
                play.Run("press UIManager " + screen[0].Replace('|', ' '), "key Escape");
                Assert.Equal("BuildingUI", Active);
            }

            // The upgrade's confirm dialog: the back key leaves it unbought.
            Assert.Equal("Old Cottage", play.Text("Canvas/ConfirmUI/mainPanel/UpgradePanel/entityName", Upgrade, "wait 0.1"));
            play.Run("key Escape", "wait 4");
            // Escape on the confirm dialog leaves the 500 gold unspent.
            Assert.Equal(500, play.Currency("Gold"));
            Assert.Equal("BuildingUI", Active);
            Assert.Empty(play.Err.ToString());

            // On the building screen the back key quits the game.
            play.Run("key Escape");
            // With the game quit, `show` prints nothing.
            Assert.Equal("", play.Run("show"));
        }
    }

    [Fact]
    public void AtTheStartOfflineGoldComesFirstThenTheAnnouncementThenTheRevoltsConfirm()
    {
        // Offline time is two minutes ago, saved with ToBinary, and unrest starts at 999.9. The
        // announcement is left open for this test.
        using (Play play = Saved("EntityBuildingCottageLevel=1 CurrencyUnrestAmount=999.9 OfflineTime=" + DateTime.Now.AddSeconds(-120).ToBinary(), false))
        {
            // Two minutes away give 60 offline gold, and the game is in revolution.
            Assert.Equal("60", play.Text("Canvas/OfflineGoldUI/mainPanel/offlineGold", "wait 2"));
            Assert.True(Game.currencyManager.InRevolution());
            Assert.Equal("News from the court: new cities await their king.", play.Text("Canvas/AnnouncementUI/mainPanel/announcement", "key Escape", "wait 1"));
            // Each Escape gives the next screen in turn: offline gold, then the announcement, then
            // the revolt confirm.
            Assert.Equal("The people revolt! Calm them before they overthrow you.", play.Text("Canvas/ConfirmUI/mainPanel/RevolutionPanel/revolutionText", "key Escape", "wait 1"));
            play.Run("key Escape", "wait 2");
            Assert.Equal("BuildingUI", Active);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void ACarouselFollowsTheFingerCoastsAndSnapsToTheNearestPanel()
    {
        using (Play play = Saved("TutorialDaily=1"))
        {
            const string Content = "Canvas/DailyRewardUI/mainPanel/scrollHolder/contentHolder";
            UIScrollHolder days = Game.uiManager.dailyRewardUI.scrollHolder;
            // A tap, then a drag along y 100. The content stays at x 900 with Panel0 active.
            play.Run("press UIManager ShowDailyRewardUI", "wait 1", "touch 1000 540", "touch 1500 100 500 100", "wait 1");
            Assert.Equal(900, X(Content), 1);
            Assert.Equal("Panel0", days.activePanel.name);

            // A 40-pixel drag leaves no panel active while the content coasts between 800 and 860.
            play.Run("touch 1000 540 960 540");
            Assert.Null(days.activePanel);
            Assert.InRange(X(Content), 800, 860);
            play.Run("wait 2");
            Assert.Equal("Panel2", days.activePanel.name);
            // Panels are 300 apart: Panel2 sits at 900 - 2 × 300 = 300, and inertia is off once a
            // panel is snapped.
            Assert.Equal(300, X(Content), 1);
            Assert.False(days.activeScrollRect.inertia);

            play.Run("touch 1500 540 300 540", "wait 3");
            // A 1200-pixel drag reaches the last panel, Panel6, at 900 - 6 × 300 = -900.
            Assert.Equal("Panel6", days.activePanel.name);
            Assert.Equal(-900, X(Content), 1);
            Assert.Equal("DailyRewardUI", Active);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void TheBackKeyReturnsToTheScreenAPopupCameFromWaitsForAChestAndQuitsFromBattle()
    {
        using (Play play = Saved("TutorialItems=1 TutorialEntourage=1 CurrencyCommonChestsAmount=1"))
        {
            play.Run("press UIManager ShowItemUI", "press CommonChestsButton PressButton", "press ChestUI OpenChest", "key Escape");
            // The back key is held off while the chest opens. Three seconds later it returns to
            // the item screen.
            Assert.Equal("ChestUI", Active);
            play.Run("wait 3", "key Escape");
            Assert.Equal("ItemUI", Active);
            play.Run("press UIManager ShowEntourageUI", "press EntourageUI/mainPanel/scrollHolder/contentHolder/Panel0 PressButton", "key Escape");
            // The popup from an entourage panel closes back to the entourage screen, and one more
            // Escape goes to the building screen.
            Assert.Equal("EntourageUI", Active);
            play.Run("key Escape");
            Assert.Equal("BuildingUI", Active);

            play.Run(Go + "NomansLand1", "wait 4");
            Assert.Equal("CombatUI", Active);
            play.Run("key Escape");
            // In combat the back key quits, so `show` prints nothing.
            Assert.Equal("", play.Run("show"));
            Assert.Empty(play.Err.ToString());
        }
    }
}
