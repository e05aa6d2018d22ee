/*
 * Drives the running game through scripted command strings and checks the visible UI text, saved
 * currencies and object positions for the entourage, tournament, pledges, milestones, chests,
 * items and gambling. Scenario tests start a game and send commands through Play.Run, Text and
 * Currency, then compare the returned scene dumps and values. Unit-style tests look up managers
 * with Find and call their methods directly, with saved values set beforehand. Saved prefs are
 * read by the game once play starts or resumes, so each test writes them before the commands that
 * should see them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The entourage, tournament, quests, achievements, chests and items, gambling.</summary>
public class MetaTests
{
    /// <summary>
    /// Panel path prefixes: tests append an index and a child path, e.g. Court + "2/entityName"
    /// names the third entourage panel's name label.
    /// </summary>
    const string Court = "Canvas/EntourageUI/mainPanel/scrollHolder/contentHolder/Panel";
    const string Skin = "Canvas/EntourageCharacterUI/mainPanel/scrollHolder/contentHolder/Panel";
    const string Ask = "Canvas/ConfirmUI/mainPanel/";
    const string Mile = "Canvas/AchievementUI/mainPanel/scrollHolder/contentHolder/Panel";

    /// <summary>A game past its first run, reopened with these saved values (key, value, ...).</summary>
    static Play Resumed(params string[] prefs)
    {
        // Pairs are written as "key=value" before Start, so the reopened game loads them; an odd
        // number of arguments throws IndexOutOfRangeException at prefs[i + 1].
        Play play = new Play().Begin();
        for (int i = 0; i < prefs.Length; i += 2) Play.Save(prefs[i] + "=" + prefs[i + 1]);
        play.Start();
        // Escape after the three-second wait dismisses whatever opens on resume, so callers begin
        // from the plain scene.
        play.Run("wait 3", "key Escape", "wait 1");
        return play;
    }

    static float X(Play play, string path)
    {
        // Takes the first number after "position (" in the inspect output. The invariant culture
        // keeps "." as the decimal point on any machine locale. If the pattern is missing, the
        // group is empty and float.Parse throws.
        return float.Parse(Regex.Match(play.Run("inspect " + path), @"position \(([-\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Any text written to the error stream during the test fails it, shown as the mismatching
    /// string.
    /// </summary>
    static void NoErrors(Play play) { Assert.Equal("", play.Err.ToString()); }

    /// <summary>
    /// Defaults the object name to the component type's name; if no object has that name,
    /// GameObject.Find returns null and GetComponent throws.
    /// </summary>
    static T Find<T>(string name = null) where T : Component { return GameObject.Find(name ?? typeof(T).Name).GetComponent<T>(); }

    [Fact]
    public void CourtListCharacterPageSkinsAndEmpower()
    {
        using (Play play = new Play().Begin())
        {
            string list = play.Run("press UIManager ShowEntourageUI", "press ConversationManager UpdateTutorial", "wait 1", "show");
            // The third court member is still locked, so its name is masked and its button
            // disabled.
            Assert.Contains(Court + "2/entityName: ???", list);
            Assert.Contains(Court + "2/entourageButton [button, not interactable]", list);
            string page = play.Run("press " + Court + "0 PressButton", "wait 1", "show");
            // The first skin starts selected before anything is bought.
            Assert.Contains(Skin + "0/selectedText: Selected", page);
            play.Run("press " + Skin + "1 PressButton", "wait 1");
            Assert.Equal("Fine Robes", play.Text(Ask + "ConfirmPanel/entityName"));
            // Buying the second skin selects it and raises the character's bonus to +25% Gold,
            // leaving 50 Gems.
            page = play.Run("press ConfirmUI PurchaseEntity", "wait 1", "show");
            Assert.Contains(Skin + "1/selectedText: Selected", page);
            Assert.Contains("entourageBonus: +25% Gold", page);
            Assert.Equal(50, play.Currency("Gems"));
            // Pressing the first skin again moves the selection back to it without another
            // purchase.
            Assert.Equal("Selected", play.Text(Skin + "0/selectedText", "press " + Skin + "0 PressButton", "wait 1"));
            play.Run("press " + Skin + "2 PressButton", "wait 1");
            // The third skin costs 500 Gems, so the shortfall panel opens instead of a purchase.
            Assert.Equal("Not enough Gems. You need 500 but you only have 50.", play.Text(Ask + "NotEnoughCurrencyPanel/entityDesc"));
            play.Run("key Escape", "press UIManager ShowEntourageUI", "press " + Court + "0 PressButton", "press " + Skin + "3 PressButton", "wait 1");
            // The fourth skin sends the player to the shop's Perks page.
            Assert.Equal("Perks", play.Text("Canvas/ShopUI/mainPanel/infoText"));
            play.Run("key Escape", "press UIManager ShowEntourageUI", "press " + Court + "0 PressButton", "press EntourageCharacterUI PressEmpowerButton", "wait 1");
            // After empowering, the bonus reads +75% Gold and Gems drop from 50 to 10, so
            // empowering cost 40 here.
            page = play.Run("press ConfirmUI PurchaseEntity", "press UIManager ShowEntourageUI", "press " + Court + "0 PressButton", "wait 1", "show");
            Assert.Contains("entourageBonus: +75% Gold", page);
            // Empowering can be done once; the button is disabled afterwards.
            Assert.Contains("empowerButton [button, not interactable]", page);
            Assert.Equal(10, play.Currency("Gems"));
            NoErrors(play);
        }
    }

    [Fact]
    public void CourtFollowsEnemiesStandGoldTapperTapsEnemyOfTheStateIsCaught()
    {
        using (Play play = Resumed("EntityBuildingCottageLevel", "1", "CurrencyGoldTapperAmount", "60", "CurrencyUnrestAmount", "500"))
        {
            // The senate leader stands at x = 303 while the scene is at its starting building.
            Assert.Equal(303, X(play, "World/SenateLeader"), 0);
            play.Run("press BuildingManager ChangeBuildingByID BuildingTournament", "wait 8");
            // After travelling to the tournament building, the king stands 3 units short of x =
            // 312.
            Assert.Equal(312 - 3, X(play, "World/King"), 0);
            double gold = play.Currency("Gold");
            play.Run("press CurrencyManager ToggleGoldTapper", "wait 5");
            Assert.Equal(-3, X(play, "World/GoldTapper"), 0);
            // Five seconds of the gold tapper earn more than 200 Gold with the saved tapper amount
            // of 60.
            Assert.True(play.Currency("Gold") - gold > 200);
            play.Run("press CurrencyManager ToggleGoldTapper", "wait 2");
            gold = play.Currency("Gold");
            play.Run("wait 2");
            // Once the tapper is switched off, two seconds earn under 100, so its income has
            // stopped.
            Assert.True(play.Currency("Gold") - gold < 100);
            // Polls at most 125 one-second waits until the enemy's holder is no longer reported
            // inactive.
            for (int s = 0; s < 125 && play.Run("inspect World/EnemyOfTheState/holder").Contains("inactive"); s++) play.Run("wait 1");
            float x = X(play, "World/EnemyOfTheState");
            Assert.InRange(x, 312 - 5, 312 + 5);
            double unrest = play.Currency("Unrest");
            // Maps world x to screen pixels with x = 312 at pixel 960 and 108 pixels per unit;
            // e.g. x = 313 taps pixel 1068.
            play.Run("touch " + (int)(960 + (x - 312) * 108) + " 551", "wait 0.5");
            // Catching the enemy cuts Unrest by 25; the range down to 24 leaves room for a small
            // rise during the half-second wait.
            Assert.InRange(play.Currency("Unrest"), unrest - 25, unrest - 24);
            Assert.Equal("-25", play.Text("World/EnemyOfTheState/enemyOfStateText"));
            NoErrors(play);
        }
    }

    [Fact]
    public void TournamentEnteredRivalsScorePromotesThenDemotes()
    {
        using (Play play = Resumed())
        {
            play.Run("press BuildingManager ChangeBuildingByID BuildingTournament", "wait 6", "press BuildingManager PressMainButton", "wait 1");
            // Entry to the tournament needs three revolts fled; the fresh save shows 0 of 3.
            Assert.Contains("Flee from 3 revolts. (0/3)", play.Text("Canvas/BuildingUI/mainPanel/BuildingChoicePanel/entityDesc"));
            // With the prestige count saved as 3, the next press of the main button offers entry
            // to the Bronze League.
            Play.Save("CurrencyPresitgeNumberAmount=3");
            Assert.Equal("Bronze League", play.Text(Ask + "EnterTournamentPanel/entityName", "press BuildingManager PressMainButton", "wait 1"));
            string board = play.Run("press TournamentManager StartNewTournament", "wait 1", "show");
            Assert.Contains("TournamentPanel0/rankUpText: <color=#33BA21FF>Promote</color>", board);
            // Sums the four rival slots 1 to 4; slot 5 is left out because IncreaseScore writes to
            // it, as the later tournament test shows.
            Func<double> rivals = () => Enumerable.Range(1, 4).Sum(i => play.Currency("TournamentScore" + i));
            double before = rivals();
            play.Run("wait 20");
            Assert.True(rivals() > before);
            before = rivals();
            // Backdates the saved offline time by 50 seconds, stored as DateTime.ToBinary text, so
            // the resume below credits 50 seconds away.
            PlayerPrefs.SetString("OfflineTime", DateTime.Now.AddSeconds(-50).ToBinary().ToString());
            play.Run("resume");
            // The rivals' combined offline gain is 50 × 1.5 × 2.85 = 213.75, checked to within 1.
            Assert.InRange(rivals() - before, 50 * 1.5 * 2.85 - 1, 50 * 1.5 * 2.85 + 1);
            Play.Save("CurrencyTournamentScore5Amount=5000");
            // A score of 5000 in slot 5 with 2 seconds left ends the tournament within the
            // 3-second wait, in first place.
            Play.Save("CurrencyTournamentTimeAmount=2");
            play.Run("wait 3");
            Assert.Equal("1st Place", play.Text(Ask + "ExitTournamentPanel/entityName"));
            Assert.Equal("You've been promoted to the Silver League.", play.Text(Ask + "ExitTournamentPanel/rankUpDesc"));
            play.Run("press TournamentManager CompleteTournament", "wait 1");
            // Completing the tournament pays out, leaving 120 Gems.
            Assert.Equal(120, play.Currency("Gems"));
            Assert.Equal("Silver League", play.Text(Ask + "EnterTournamentPanel/entityName", "press BuildingManager PressMainButton", "wait 1"));
            play.Run("press TournamentManager StartNewTournament", "wait 1");
            Play.Save("CurrencyTournamentTimeAmount=1");
            // A new tournament with 1 second left ends in a demotion from the Silver League.
            Assert.Equal("<color=#ff0000ff>Demoted</color>", play.Text(Ask + "ExitTournamentPanel/rankUpText", "wait 2"));
            play.Run("press TournamentManager CompleteTournament", "wait 1");
            // The demotion sets the next tournament back to tier 1, the tier whose rank texts have
            // no demotion in the later test.
            Assert.Equal(1, PlayerPrefs.GetInt("NextTournamentNumber"));
            NoErrors(play);
        }
    }

    [Fact]
    public void PledgeKeptClaimedOnceThenTheNext()
    {
        using (Play play = Resumed("EntityBuildingCottageLevel", "2", "CurrencyGoldAmount", "2000"))
        {
            play.Run("press UIManager ShowQuestUI", "press ConversationManager UpdateTutorial", "wait 1");
            Assert.Equal("Revolutionize the Old Weavers", play.Text("Canvas/QuestUI/mainPanel/questTitle"));
            // The claim button stays disabled until the pledge is kept.
            Assert.Contains("QuestUI/mainPanel/button [button, not interactable]", play.Show());
            // Buying the Old Weavers keeps the pledge; six seconds give the completion banner time
            // to show.
            play.Run("key Escape", "press BuildingManager ChangeBuildingByID BuildingWeavers", "wait 5", "press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "press ConversationManager UpdateTutorial", "wait 6");
            Assert.Equal("Pledge Complete", play.Text("Canvas/CoreUI/mainPanel/QuestCompletePanel/questText"));
            Assert.Equal("Pledge Complete!", play.Text("Canvas/QuestUI/mainPanel/questTitle", "press UIManager ShowQuestUI", "wait 1"));
            // The next pledge is chosen past the wall, the frontier's last building (the combat part of the scene).
            Assert.NotNull(GameObject.Find("BuildingWall"));
            // Claiming twice still advances the quest number only to 1, so a reward is paid once.
            play.Run("press QuestManager ClaimQuestReward", "press QuestManager ClaimQuestReward", "wait 1");
            Assert.Equal(1, play.Currency("QuestNumber"));
            // The claimed pledge adds +25 Max Unrest, and a different pledge takes its place.
            Assert.Equal("+25 Max Unrest", play.Text("Canvas/QuestUI/mainPanel/totalQuestBonus"));
            Assert.NotEqual("Pledge Complete!", play.Text("Canvas/QuestUI/mainPanel/questTitle"));
            NoErrors(play);
        }
    }

    [Fact]
    public void MilestoneReachedClaimedOnceAndReportedToPlayGames()
    {
        using (Play play = Resumed())
        {
            // 120 taps earn enough gold to unlock the first gold milestone, which is reported to
            // Play Games.
            play.Tap(120);
            Assert.Contains("Play Games: achievement unlocked AchievementGold_1", play.Out.ToString());
            string list = play.Run("press UIManager ShowAchievementUI", "wait 1", "show");
            Assert.Contains(Mile + "0/entityName: Hoarder", list);
            Assert.Contains(Mile + "0/achievementButton [button]", list);
            // The first press claims the milestone, which leaves its claimable row and shows as
            // the second panel; the second press hits that claimed panel and is rejected as not
            // interactable.
            list = play.Run("press " + Mile + "0 PressButton", "press " + Mile + "1 PressButton", "wait 1", "show");
            // The claim lifts Gems to 105.
            Assert.Equal(105, play.Currency("Gems"));
            Assert.Contains(Mile + "1/entityName: Hoarder", list);
            Assert.Contains("  AchievementGold_1", play.Run("press AchievementManager ShowAchievements"));
            Assert.Contains("  LEADERBOARD_SCORE_ID: ", play.Run("press AchievementManager ShowLeaderboard"));
            Assert.Contains("Play Games: signed out", play.Run("press AchievementManager SignOut"));
            // The sign-in flag reads 1 after signing out and 0 once the leaderboard call signs
            // back in.
            Assert.Equal(1, PlayerPrefs.GetInt("GooglePlaySignIn"));
            Assert.Contains("Play Games: signed in", play.Run("press AchievementManager ShowLeaderboard"));
            Assert.Equal(0, PlayerPrefs.GetInt("GooglePlaySignIn"));
            // The rejected press of the claimed panel is the only error expected.
            Assert.Equal("press: " + Mile + "1 is not interactable", play.Err.ToString().Trim());
        }
    }

    [Fact]
    public void ChestGivesAnItemOrGemsForADuplicateShownOnTheItemsScreen()
    {
        using (Play play = new Play().Begin())
        {
            string items = play.Run("press UIManager ShowItemUI", "press ConversationManager UpdateTutorial", "wait 1", "show");
            Assert.Contains("CommonChestsButton/chestAmount: x1", items);
            // A fresh save starts with one common chest and no item progress.
            Assert.Contains("itemLevel: 0.0%", items);
            Assert.Equal("Common Chest", play.Text("Canvas/ChestUI/mainPanel/chestName", "press CommonChestsButton PressButton", "wait 1"));
            play.Run("press ChestUI OpenChest", "wait 3");
            // A common chest yields only Common or Rare items, and opening one unlocks the chest
            // milestone.
            Assert.Contains(play.Text("Canvas/ChestUI/mainPanel/rarityText"), new[] { "Common", "Rare" });
            Assert.Contains("achievement unlocked AchievementChests_1", play.Out.ToString());
            // One item won from the chest moves the overall item level to 7.7%.
            Assert.Equal("7.7%", play.Text("Canvas/ItemUI/mainPanel/itemLevel", "key Escape", "wait 1"));
            play.Run("press CommonChestsButton PressButton", "press ChestUI OpenChest", "wait 1");
            // The only chest is gone, so a second open shows the shortfall panel.
            Assert.Equal("Not enough Common Chest. You need 1 but you don't have any.", play.Text(Ask + "NotEnoughCurrencyPanel/entityDesc"));
            // Sets saved levels for four items and one more chest, so the next open finds the item
            // it draws already maxed.
            foreach (string item in new[] { "Apple=3", "Sandal=3", "Compass=2", "Telescope=2" }) PlayerPrefs.SetInt("EntityItem" + item.Split('=')[0] + "Level", int.Parse(item.Split('=')[1]));
            Play.Save("CurrencyCommonChestsAmount=1");
            play.Run("key Escape", "press UIManager ShowItemUI", "press CommonChestsButton PressButton", "press ChestUI OpenChest", "wait 3");
            Assert.Equal("Maxed", play.Text("Canvas/ChestUI/mainPanel/rarityText"));
            // A maxed draw pays 5 Gems instead, bringing Gems to 105.
            Assert.Equal("5", play.Text("Canvas/ChestUI/mainPanel/gemText"));
            Assert.Equal(105, play.Currency("Gems"));
            play.Run("key Escape", "wait 1", "press ItemPanel(Clone) PressButton", "wait 1");
            // An item not yet won opens as Locked.
            Assert.Equal("Locked", play.Text(Ask + "EntityPanel/entityText"));
            NoErrors(play);
        }
    }

    [Fact]
    public void GamblingSpinsForAVillagersPrizeWithAdvertTokens()
    {
        using (Play play = Resumed("EntityBuildingCottageLevel", "1", "EntityBuildingWeaversLevel", "1", "EntityBuildingPoorHouseLevel", "1"))
        {
            string hall = play.Run("press BuildingManager ChangeBuildingByID BuildingPoorHouse", "wait 5", "press BuildingManager PressMainButton", "wait 1", "show");
            // With three villager buildings owned, the hall lists three prizes with a top prize of
            // 50,000.
            Assert.Equal(3, Regex.Matches(hall, @"GamblePanel\(Clone\)/prizeAmount").Count);
            Assert.Contains("topPrizeAmount: 50,000", hall);
            play.Run("press BuildingPoorHouse PressGambleButton", "wait 1");
            // Spinning needs a gamble token, and a fresh save has none.
            Assert.Equal("Not enough Gamble Tokens", play.Text(Ask + "NotEnoughCurrencyPanel/entityName"));
            play.Run("key Escape", "press BuildingManager PressMainButton", "press GambleUI PressTokenButton", "wait 1");
            // The token button grants 3 tokens.
            Assert.Equal(3, play.Currency("GambleTokens"));
            double gold = play.Currency("Gold");
            play.Run("key Escape", "press BuildingManager PressMainButton", "press BuildingPoorHouse PressGambleButton", "wait 20");
            Assert.Equal(2, play.Currency("GambleTokens"));
            string prize = play.Text("Canvas/GambleUI/mainPanel/rewardAmount");
            // A spin costs one token and pays 50,000 for the Dealer or 10,000 for anyone else.
            Assert.Equal(play.Text("Canvas/GambleUI/mainPanel/rewardName") == "Dealer" ? "50,000" : "10,000", prize);
            // Gold may rise by more than the prize from other income during the 20-second wait.
            Assert.True(play.Currency("Gold") - gold >= double.Parse(prize, NumberStyles.AllowThousands));

            // With one gambler left the spin wraps its only panel round and still pays out.
            PlayerPrefs.SetInt("EntityBuildingCottageLevel", 0);
            // With both other buildings back to level 0, only the Dealer's panel is listed.
            PlayerPrefs.SetInt("EntityBuildingWeaversLevel", 0);
            Assert.Single(Regex.Matches(play.Run("key Escape", "press BuildingManager PressMainButton", "wait 1", "show"), @"GamblePanel\(Clone\)/prizeAmount"));
            Assert.Equal("Dealer", play.Text("Canvas/GambleUI/mainPanel/rewardName", "press BuildingPoorHouse PressGambleButton", "wait 20"));
            Assert.Equal(1, play.Currency("GambleTokens"));
            NoErrors(play);
        }
    }

    [Fact]
    public void QuestProgressCountsOnlyItsKindAndBuilding()
    {
        using (Play play = new Play().Begin())
        {
            QuestManager q = Find<QuestManager>();
            BuildingEntity cottage = Find<BuildingEntity>("BuildingCottage"), weavers = Find<BuildingEntity>("BuildingWeavers");
            q.SetQuestID((int)QuestID.EarnGold); q.SetQuestGoal(100); q.SetQuestCurrent(0);
            // Only progress of the quest's own kind counts: the 60 for raids leaves gold at 60 of
            // 100.
            q.ProgressQuest(QuestID.EarnGold, 60, null, true);
            q.ProgressQuest(QuestID.RaidNumber, 60, null, true);
            Assert.Equal("Earn 100 gold: 60 of 100 gold earned.", q.GetQuestName() + ": " + q.GetQuestDesc());
            // The further 40 adds up to exactly the goal of 100, which completes the quest.
            q.ProgressQuest(QuestID.EarnGold, 40, null, true);
            Assert.True(q.IsQuestComplete());
            q.SetQuestID((int)QuestID.LevelUpVillager); q.SetEntityTargetID((int)EntityID.BuildingCottage); q.SetQuestGoal(20); q.SetQuestCurrent(0);
            // Levels from a building other than the quest's target are ignored.
            q.ProgressQuest(QuestID.LevelUpVillager, 19, weavers);
            q.ProgressQuest(QuestID.LevelUpVillager, 18, cottage);
            // Villager levels are set, not added: passing 18 shows 19 of 20, and passing 19 next
            // completes the goal of 20.
            Assert.Equal("Get Poor Farmer to level 20: 19 of 20 levels gained.", q.GetQuestName() + ": " + q.GetQuestDesc());
            q.ProgressQuest(QuestID.LevelUpVillager, 19, cottage);
            Assert.True(q.IsQuestComplete());
            q.SetQuestID((int)QuestID.MaxBuilding); q.SetEntityTargetID((int)EntityID.BuildingBank); q.SetQuestGoal(1); q.SetQuestCurrent(0);
            Assert.Equal("Max out the Old Bank: The Old Bank is not yet levelled up.", q.GetQuestName() + ": " + q.GetQuestDesc());
            // Switching the quest kind keeps goal 1 and current 0, so the raid text reads 0 of 1.
            q.SetQuestID((int)QuestID.RaidNumber);
            Assert.Equal("Complete a raid: 0 of 1 raids completed.", q.GetQuestName() + ": " + q.GetQuestDesc());
            q.ProgressQuest(QuestID.RaidNumber, 1, null, true);
            Assert.True(q.IsQuestComplete());

            // Once every questable building can be travelled to, the last one is the frontier and none lies beyond it.
            BuildingManager buildings = Find<BuildingManager>();
            // Makes every questable building travellable before asking for the next one.
            buildings.questableBuildings.ForEach(b => b.SetCurrentlyTravellable(true));
            Assert.Equal(buildings.questableBuildings.Last(), buildings.GetNextQuestableBuilding(0));
            // With index 2 there is no further questable building, so the result is null.
            Assert.Null(buildings.GetNextQuestableBuilding(2));
        }
    }

    [Fact]
    public void ChestsDrawTheirRaritiesByChanceNeverAlienItems()
    {
        using (Play play = new Play())
        {
            play.Run("wait 1");
            // A fixed seed makes the 700 draws of each chest repeat from run to run.
            System.Random seeded = new System.Random(6);
            foreach (RewardChest chest in new[] { "CommonChests", "RareChests", "EpicChests" }.Select(name => Find<RewardChest>(name)))
            {
                UnityEngine.Random.random = seeded;
                ItemEntity[] drawn = Enumerable.Range(0, 700).Select(i => chest.GetRandomItem()).ToArray();
                Assert.All(drawn, item => Assert.Contains(item.rarity, chest.rarities));
                Assert.DoesNotContain(drawn, item => item.alien);
                int total = chest.rarities.Sum(r => chest.GetChanceAmount(r));
                foreach (Rarity r in chest.rarities)
                    Assert.InRange(drawn.Count(item => item.rarity == r), 700 * chest.GetChanceAmount(r) / total - 50, 700 * chest.GetChanceAmount(r) / total + 50);

                // One draw of each number: every item comes up exactly as often as its rarity's chance.
                UnityEngine.Random.random = new Cycle();
                // The pool adds the chance of every distinct item drawn, so one pass through it
                // should return each item as many times as its rarity's chance.
                int pool = drawn.Distinct().Sum(item => chest.GetChanceAmount(item.rarity));
                Assert.All(Enumerable.Range(0, pool).Select(i => chest.GetRandomItem()).GroupBy(item => item), g => Assert.Equal(chest.GetChanceAmount(g.Key.rarity), g.Count()));
            }
            // Restores an unseeded generator so later tests do not inherit the cycle.
            UnityEngine.Random.random = new System.Random();
        }
    }

    [Fact]
    public void TournamentPlacesFollowScoresTiersPromoteOrDemoteWhereLinked()
    {
        using (Play play = new Play())
        {
            play.Run("wait 1");
            TournamentManager t = Find<TournamentManager>();
            string[] scores = { "50", "400", "300", "200", "100" };
            for (int i = 0; i < 5; i++) Play.Save("CurrencyTournamentScore" + (i + 1) + "Amount=" + scores[i]);
            // Positions are slot indexes ordered by score: 400, 300, 200 and 100 come before the
            // 50 in slot index 0.
            Assert.Equal(new[] { 1, 2, 3, 4, 0 }, t.GetTournamentPositions());
            Assert.Equal("4th Place", t.GetTournamentPositionText(t.GetTournamentPositionByNumber(4)));
            string[] texts = { "Promote Maintain Maintain", "Promote Maintain Demote", "Maintain Maintain Demote" };
            for (int tier = 1; tier <= 3; tier++)
            {
                t.SetTournamentNumber(tier);
                // Rank texts for places 0, 2 and 4 with colour tags stripped: the first tier never
                // demotes and the third never promotes.
                Assert.Equal(texts[tier - 1], Regex.Replace(string.Join(" ", new[] { 0, 2, 4 }.Select(place => t.GetUpdateRankText(place, false))), "<[^>]+>", ""));
            }
            // With the second argument true, the rank text for place 3 reports a demotion.
            Assert.Contains("Demoted", t.GetUpdateRankText(3, true));
            Play.Save("CurrencyTournamentTimeAmount=300");
            // 900 offline seconds are capped at the 300 remaining, so slot 1 gains 300 × 1.5 × 0.5
            // = 225 to reach 275 and slot 4 gains 450 to reach 650.
            t.AdjustTournamentForOfflineTime(900);
            Assert.Equal(50 + 300 * 1.5 * 0.5, play.Currency("TournamentScore1"), 3);
            Assert.Equal(200 + 300 * 1.5, play.Currency("TournamentScore4"), 3);
            Assert.True(t.IsTournamentOver());
            t.IncreaseScore(1000);
            // Once the tournament is over, IncreaseScore leaves slot 5 at its saved 100.
            Assert.Equal(100, play.Currency("TournamentScore5"));
            Play.Save("CurrencyTournamentTimeAmount=100");
            t.IncreaseScore(1000);
            // While time remains, IncreaseScore sets slot 5 to the player's Score currency.
            Assert.Equal(play.Currency("Score"), play.Currency("TournamentScore5"));
        }
    }

    [Fact]
    public void MilestonesAddOrSetProgressEachLevelPaysOnce()
    {
        using (Play play = new Play())
        {
            play.Run("wait 1");
            AchievementManager m = Find<AchievementManager>();
            Achievement chests = m.FindAchievementByID(EntityID.AchievementChests), control = m.FindAchievementByID(EntityID.AchievementTotalControl);
            double gems = play.Currency("Gems");
            m.IncreaseAchievementValue(EntityID.AchievementChests, 4);
            // Chest progress adds up: 4 reaches the first level, which is ready to claim.
            Assert.Equal("Claim this reward.", chests.GetEntityDesc());
            chests.ClaimAchievement();
            chests.ClaimAchievement();
            // Claiming twice pays the first level's 5 Gems once, and the next level asks for 5
            // chests.
            Assert.Equal(gems + 5, play.Currency("Gems"));
            Assert.Equal("Opened 4 of 5 chests.", chests.GetEntityDesc());
            m.IncreaseAchievementValue(EntityID.AchievementChests, 6);
            chests.ClaimAchievement();
            chests.ClaimAchievement();
            // Adding 6 makes 10 chests; the next level pays 30 more, for 35 in all, and the
            // milestone is then complete.
            Assert.Equal(gems + 35, play.Currency("Gems"));
            Assert.Equal("This milestone has been completed.", chests.GetEntityDesc());
            m.IncreaseAchievementValue(EntityID.AchievementTotalControl, 30);
            m.IncreaseAchievementValue(EntityID.AchievementTotalControl, 20);
            // Total control progress is set rather than added, so 30 then 20 leaves 20.
            Assert.Equal(20, control.GetAchievementProgress());
        }
    }
}
