/*
 * Drives the game through a Play harness to check revolutions, prestige resets, troop deployment
 * and upgrades, spells, the dragon, wars and raids. Each test builds a save with Saved, which
 * writes PlayerPrefs, starts the game and dismisses the first screen. It then sends text commands
 * through Run and reads back currencies, entity levels and the live CombatManager lists. Until
 * polls a condition in half-second waits for fights of uncertain length. EnemyHealth snapshots
 * enemy health so a spell's effect can be compared. Each test ends by checking Play.Err is empty,
 * or holds exactly the "not interactable" presses it made on purpose.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Revolution, prestige, combat, troop upgrades, spells, the dragon, war and raid.</summary>
public class CombatTests
{
    /// <summary>
    /// Save fragments end in a space so they can be joined directly to further "Key=value" pairs;
    /// Spells sets the three spell buildings to level 1.
    /// </summary>
    const string Spells = "EntityBuildingWizardTowerLevel=1 EntityBuildingSpellFactoryLevel=1 EntityBuildingEnchantersLevel=1 ";
    /// <summary>
    /// Go ends in a space so a building ID is appended directly, as in Go + "NomansLand1"; Deploy
    /// presses the "MiltiaButton" troop button once.
    /// </summary>
    const string Go = "press BuildingManager ChangeBuildingByID ", Main = "press BuildingManager PressMainButton", Buy = "press ConfirmUI PurchaseEntity", Deploy = "press MiltiaButton PressButton";
    /// <summary>
    /// Sets the flag that the deployment test waits for after a win, for both NomansLand
    /// encounters, so later buildings can be reached without fighting them.
    /// </summary>
    const string Roads = "EntityNomansLand1CombatUnlocked=1 EntityNomansLand2CombatUnlocked=1 ";

    /// <summary>A saved game past its first run and tutorials, with these PlayerPrefs ("Key=value", currencies as text).</summary>
    static Play Saved(string prefs)
    {
        Play play = new Play();
        // RemoveEmptyEntries drops the empty piece left when a caller's string ends in a space, as
        // it does when Spells comes last.
        Play.Save(("Initial=1 TutorialCombat=1 TutorialRevolution=1 TutorialUnrest=1 TutorialUpgrade=1 TutorialNextBuilding=1 " + prefs).Split(' ', StringSplitOptions.RemoveEmptyEntries));
        play.Start();
        play.Run("wait 1", "key Escape");
        return play;
    }

    /// <summary>
    /// Read anew on each use, so it reflects whatever encounter is active after the latest
    /// commands.
    /// </summary>
    static CombatManager Combat { get { return GameManager.gameManager.combatManager; } }
    /// <summary>
    /// Builds the key from the ID, e.g. Level("Sniper") reads "EntitySniperLevel".
    /// </summary>
    static int Level(string id) { return PlayerPrefs.GetInt("Entity" + id + "Level"); }
    /// <summary>
    /// ToArray takes the healths at call time, so a snapshot from before a spell can be compared
    /// with one taken after.
    /// </summary>
    static double[] EnemyHealth() { return Combat.enemyCombatEntities.Select(e => e.GetCurrentHealth()).ToArray(); }

    /// <summary>
    /// Waits at most seconds * 2 half-second steps and stops early once done holds; e.g. seconds 30
    /// allows up to 60 waits, after which a still-false condition fails the test.
    /// </summary>
    static void Until(Play play, Func<bool> done, int seconds)
    {
        for (int i = 0; i < seconds * 2 && !done(); i++) play.Run("wait 0.5");
        Assert.True(done());
    }

    [Fact]
    public void UnrestPastItsMaximumStartsARevolutionThatAnAdvertEnds()
    {
        // Unrest 999 is past the maximum a level-1 cottage allows, so a revolution starts within
        // three seconds; with 0 gems, Suppress (Panel2) must be refused.
        using (Play play = Saved("EntityBuildingCottageLevel=1 CurrencyUnrestAmount=999 CurrencyGemsAmount=0"))
        {
            Assert.Contains("ConfirmUI/mainPanel/RevolutionPanel", play.Run("wait 3", "show"));
            Assert.NotNull(GameObject.Find("Agitator1/holder"));
            string options = play.Run("key Escape", "press UIManager PressRevolutionPanel", "wait 0.1", "show");
            string[] listed = { "Propaganda", "Royal Speech", "Suppress", "Flee" };
            // Panel indexes follow the listed order, Panel0 Propaganda through Panel3 Flee.
            for (int i = 0; i < listed.Length; i++) Assert.Contains("Panel" + i + "/entityName: " + listed[i], options);
            Assert.DoesNotContain("Festival", options);
            Assert.Contains("Not enough Gems", play.Run("press contentHolder/Panel2 PressButton", "show"));

            // Propaganda keeps 70% of the unrest read just before it, e.g. 1000 becomes 700,
            // compared to six decimal places.
            double unrest = play.Currency("Unrest");
            play.Run("key Escape", "press UIManager PressRevolutionPanel", "wait 0.1", "press contentHolder/Panel0 PressButton");
            Assert.Equal(unrest * 0.7, play.Currency("Unrest"), 6);
            Assert.Equal(1, play.Currency("RevolutionNumber"));
            Assert.Null(GameObject.Find("Agitator1/holder"));
            Assert.Contains("totalUnrest: 1.10 ps", play.Run("key Escape", "press UIManager PressRevolutionPanel", "show"));

            // A second revolution: the advert already used gives way to the next one.
            PlayerPrefs.SetString("CurrencyUnrestAmount", "999.9");
            string again = play.Run("key Escape", "wait 2", "key Escape", "press UIManager PressRevolutionPanel", "wait 0.1", "show");
            Assert.Contains("Panel0/entityName: Festival", again);
            Assert.DoesNotContain("Propaganda", again);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void FleeingWithDoubleCreditsPlaysTheResetCinematicAndStartsInTheFuture()
    {
        // 60 gems pays for the double-credits bonus once; the second press must then report too
        // few gems.
        using (Play play = Saved("EntityBuildingCottageLevel=2 CurrencyUnrestAmount=999.5 CurrencyGemsAmount=60"))
        {
            // Flee is Panel3, and it opens the prestige screen with its point amount.
            Assert.Contains("PrestigeUI/mainPanel/prestigePointAmount", play.Run("wait 2", "key Escape", "press UIManager PressRevolutionPanel", "wait 0.1", "press contentHolder/Panel3 PressButton", "show"));
            Assert.Contains("ConfirmPanel/entityName: DoubleCredits", play.Run("press PrestigeUI PressDoubleButton", "show"));
            // Buy confirms the purchase; the prestige screen is reopened so the next press starts
            // from it.
            play.Run(Buy, "press UIManager ShowPrestigeUI");
            Assert.Equal(1, play.Currency("DoublePrestigeBonus"));
            Assert.Contains("Not enough Gems", play.Run("press PrestigeUI PressDoubleButton", "show"));

            // The reset shows its cinematic line within a second; eight more seconds bring the
            // game to the Time Portal in the future.
            Assert.Contains("We must flee through time!", play.Run("key Escape", "press GameManager PressResetButton", "wait 1", "show"));
            string future = play.Run("wait 8", "show");
            Assert.Contains("buildingNameText: Time Portal", future);
            Assert.Contains("We have fled into the future.", future);
            Assert.Equal(1, play.Currency("PresitgeNumber"));
            Assert.Equal(0, Level("BuildingCottage"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void PrestigePointsFollowDominationAndOnlySomeCurrenciesReset()
    {
        using (Play play = Saved("MasterCutscenesOn=1 EntityBuildingCottageLevel=2 EntityMiltiaLevel=2 EntitySpellFireballLevel=1 EntityNomansLand1CombatUnlocked=1 EntityRevolutionAdvertise1Purchased=1 " + Spells +
            "CurrencyGoldAmount=5000 CurrencyUnrestAmount=300 CurrencySpell1Amount=20 CurrencyDragonTimeAmount=30 CurrencyDoublePrestigeBonusAmount=1 CurrencyGemsAmount=120 CurrencyDragonTokensAmount=2 CurrencyOrcRankAmount=1"))
        {
            // Ten points a percent of domination, doubled by the double-credits bonus.
            int points = GameManager.gameManager.currencyManager.GetDominationConversion();
            // The cast truncates before doubling, e.g. domination 3.47 gives 34 and then 68
            // points; the expected value is rebuilt from the same domination reading.
            Assert.Equal((int)(GameManager.gameManager.buildingManager.GetDominationAmount() * 10) * 2, points);
            play.Run("press GameManager PressResetButton", "wait 0.1");
            Assert.Equal(points, play.Currency("PrestigePoints"));
            Assert.Equal(1, play.Currency("PresitgeNumber"));
            // The listed currencies drop to 0, while Gems, DragonTokens and OrcRank keep their
            // saved 120, 2 and 1.
            foreach (string gone in new[] { "Gold", "Unrest", "Spell1", "DragonTime", "DoublePrestigeBonus" }) Assert.Equal(0, play.Currency(gone));
            Assert.Equal(new double[] { 120, 2, 1 }, new[] { "Gems", "DragonTokens", "OrcRank" }.Select(play.Currency));
            foreach (string id in new[] { "BuildingCottage", "Miltia", "SpellFireball", "BuildingWizardTower" }) Assert.Equal(0, Level(id));
            Assert.Equal(0, PlayerPrefs.GetInt("EntityNomansLand1CombatUnlocked"));
            Assert.Equal(0, PlayerPrefs.GetInt("EntityRevolutionAdvertise1Purchased"));
            // With its unlock flag cleared, NomansLand1 is the active encounter again.
            Assert.Equal("NomansLand1", Combat.activeCombatEncounter.name);
            Assert.Equal("Time Portal", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void DeployedTroopsWinTheEncounterAndTheRoadOnwardOpens()
    {
        using (Play play = Saved("CurrencyGoldAmount=5000"))
        {
            // Gold 5000 buys the recruiters building, which gives Miltia level 1.
            play.Run(Go + "BuildingRecruiters", "wait 4", Main, Buy, "wait 5");
            Assert.Equal(1, Level("Miltia"));
            string screen = play.Run(Go + "NomansLand1", "wait 4", "show");
            Assert.Contains("MiltiaButton [button]", screen);
            Assert.Contains("SniperButton [button, not interactable]", screen);
            // Sniper has no level here, so its button is shown but disabled; this press deploys
            // nothing and logs the one error checked at the end.
            play.Run("press SniperButton PressButton");
            Assert.Empty(Combat.playerCombatEntities);
            double unrest = play.Currency("Unrest");
            // Two presses put two troops on the field and together add 40 unrest.
            play.Run(Deploy, Deploy);
            Assert.Equal(2, Combat.playerCombatEntities.Count);
            Assert.Equal(unrest + 40, play.Currency("Unrest"));
            // The fight may take up to 30 s; the unlock flag turning to 1 marks the win, and the
            // next 3 s let the view reach the Orc Warband.
            Until(play, () => PlayerPrefs.GetInt("EntityNomansLand1CombatUnlocked") == 1, 30);
            play.Run("wait 3");
            Assert.Equal("Orc Warband", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            Assert.True(play.Currency("Score") >= 100);
            Assert.Equal("press: SniperButton is not interactable", play.Err.ToString().Trim());
        }
    }

    [Fact]
    public void UpgradingTroopsShowsTheStatChangesThenTakesTheGold()
    {
        // 320000 gold covers the archers building and two sniper upgrades, leaving 8000, too
        // little for a third.
        using (Play play = Saved(Roads + "CurrencyGoldAmount=320000"))
        {
            play.Run(Go + "BuildingArchers", "wait 5", Main, Buy, "wait 6");
            Assert.Equal(1, Level("Sniper"));
            string confirm = play.Run("press BuildingResearchPanel1 PressButton", "show");
            // Each stat line reads "old > new" for level 1 to 2; the second confirm shows damage
            // 40 > 60 for level 2 to 3.
            foreach (string change in new[] { "Damage: 25 > 40", "Health: 60 > 90", "Unrest: 30 > 35", "Range: Range: 3" }) Assert.Contains("combat" + change, confirm);
            Assert.Contains("combatDamage: 40 > 60", play.Run(Buy, "press BuildingResearchPanel1 PressButton", "show"));
            play.Run(Buy);
            Assert.Equal(3, Level("Sniper"));
            // 320000 - 8000 = 312000 spent on the building and the two upgrades.
            Assert.Equal(8000, play.Currency("Gold"));
            Assert.Contains("Not enough Gold", play.Run("press BuildingResearchPanel1 PressButton", Buy, "show"));
            Assert.Equal(3, Level("Sniper"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void SpellsCostUnrestAndWaitForTheirCooldown()
    {
        using (Play play = Saved("EntityMiltiaLevel=1 EntitySpellFireballLevel=1 EntitySpellHealLevel=1 EntitySpellFreezeLevel=1 " + Spells))
        {
            play.Run(Go + "NomansLand1", "wait 4", Deploy, "wait 2");
            double unrest = play.Currency("Unrest");
            // Fireball adds 20 unrest, starts a 30 s cooldown in Spell1 and attaches to an enemy.
            play.Run("press SpellManager FireSpell1");
            Assert.Equal(unrest + 20, play.Currency("Unrest"));
            Assert.Equal(30, play.Currency("Spell1"));
            Assert.True(GameObject.Find("SpellFireball(Clone)").GetComponent<SpellEntity>().attachedEntity.enemy);
            // Fired again during its cooldown it adds no unrest.
            play.Run("press SpellManager FireSpell1");
            Assert.Equal(unrest + 20, play.Currency("Unrest"));

            // Buttons 2 and 3 together add another 40, 60 over the start; button 2 is then
            // disabled and button 3 shows a 30 s wait.
            string screen = play.Run("press SpellButton2 PressButton", "press SpellButton3 PressButton", "show");
            Assert.Equal(unrest + 60, play.Currency("Unrest"));
            Assert.Contains("SpellButton2 [button, not interactable]", screen);
            Assert.Contains("SpellButton3/spellTime: 30s", screen);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void SpellsFindTheirTargetsAndTheOrcsCastBack()
    {
        using (Play play = Saved("EntityNomansLand1CombatUnlocked=1 EntityMiltiaLevel=1 EntitySpellLightningBoltLevel=1 EntitySpellInspireLevel=1 EntitySpellFreezeLevel=1 " + Spells))
        {
            // Without troops on the field, FireSpell2 spends nothing: Spell2 stays 0 and unrest is
            // unchanged.
            play.Run(Go + "NomansLand2", "wait 3");
            double unrest = play.Currency("Unrest");
            play.Run("press SpellManager FireSpell2");
            Assert.Equal(0, play.Currency("Spell2"));
            Assert.Equal(unrest, play.Currency("Unrest"));

            double[] health = EnemyHealth();
            // Together spells 1 and 3 take exactly 50 health from every enemy, and exactly one
            // enemy ends up frozen.
            play.Run("press SpellManager FireSpell1", "press SpellManager FireSpell3", "wait 0.1");
            Assert.Equal(health.Select(h => h - 50), EnemyHealth());
            CombatEntity frozen = Combat.enemyCombatEntities.Single(e => e.IsFrozen());

            // Once a troop is deployed, FireSpell2 inspires it.
            play.Run(Deploy, "press SpellManager FireSpell2", "wait 0.1");
            Assert.True(Combat.playerCombatEntities.Single().IsInspire());
            // The orcs freeze a troop within 10 s; six seconds later the enemy frozen earlier must
            // have thawed unless it is dying.
            Until(play, () => Combat.playerCombatEntities.Any(t => t.IsFrozen()), 10);
            play.Run("wait 6");
            Assert.True(!frozen.IsFrozen() || frozen.IsDying());
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void DamageKillsThenTheEncounterReinforcesAsItsTimerAllows()
    {
        using (Play play = Saved("EntitySpellFireballLevel=1 EntitySpellDarkStrikeLevel=1 " + Spells))
        {
            play.Run(Go + "NomansLand1", "wait 10");
            // One fireball kills this first enemy outright.
            CombatEntity first = Combat.enemyCombatEntities[0];
            double score = play.Currency("Score");
            play.Run("press SpellManager FireSpell1", "wait 0.1");
            Assert.True(first.IsDying());
            // The dying enemy stays listed until it is removed within 2.5 s; its kill adds 50
            // score and two enemies remain.
            play.Run("wait 2.5");
            Assert.DoesNotContain(first, Combat.enemyCombatEntities);
            Assert.Equal(2, Combat.enemyCombatEntities.Count);
            Assert.Equal(score + 50, play.Currency("Score"));

            // Dark strike kills another within five seconds, leaving one; six seconds later the
            // encounter has reinforced back to two.
            play.Run("press SpellManager FireSpell3", "wait 5");
            Assert.Single(Combat.enemyCombatEntities);
            play.Run("wait 6");
            Assert.Equal(2, Combat.enemyCombatEntities.Count);
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void TheDragonBurnsTheEnemiesAndAnAdvertGivesATokenOnceADay()
    {
        using (Play play = Saved("EntityBuildingDragonLevel=1 CurrencyDragonTokensAmount=1"))
        {
            play.Run(Go + "NomansLand1", "wait 4");
            double[] health = EnemyHealth();
            // One token buys the dragon: tokens drop to 0 and DragonTime is set to 60.
            play.Run("press DragonButton PressButton");
            Assert.Equal(0, play.Currency("DragonTokens"));
            Assert.Equal(60, play.Currency("DragonTime"));
            // 2.6 s later every enemy's health is halved and DragonTime has fallen to 55–59; the
            // second press is refused and logs the first expected error.
            play.Run("wait 2.6", "press DragonButton PressButton");
            Assert.Equal(health.Select(h => h / 2), EnemyHealth());
            Assert.InRange(play.Currency("DragonTime"), 55, 59);

            // The den shows no tokens and a once-per-day advert whose button gives one token.
            string den = play.Run(Go + "BuildingDragon", "wait 5", Main, "show");
            Assert.Contains("tokenAmount: x0", den);
            Assert.Contains("notAvailableText: (Once per Day)", den);
            play.Run("press DragonUI PressTokenButton", "key Escape");
            Assert.Equal(1, play.Currency("DragonTokens"));
            // A second press the same day is refused and the token count stays 1.
            Assert.Contains("until available)", play.Run(Main, "press DragonUI PressTokenButton", "show"));
            Assert.Equal(1, play.Currency("DragonTokens"));
            Assert.Equal("press: DragonButton is not interactable\npress: DragonUI is not interactable", play.Err.ToString().Trim());
        }
    }

    [Fact]
    public void AWarSendsTheArmyThroughTheWavesToRaidTheOutpost()
    {
        using (Play play = Saved(Roads + "EntityMiltiaLevel=4 EntityBuildingWallLevel=1 CurrencyGoldAmount=600000"))
        {
            // Miltia level 4 and 600000 gold; the war costs 500,000.
            Assert.Contains("WarPanel/entityCost: 500,000", play.Run(Go + "BuildingWall", "wait 5", Main, "show"));
            // Buying the war raises the wall to level 2, leaving 100000 gold, and the next
            // building is the first wave.
            play.Run(Buy, "wait 1", "press BuildingManager MoveToNextBuilding", "wait 4");
            Assert.Equal(2, Level("BuildingWall"));
            Assert.Equal(100000, play.Currency("Gold"));
            // Each wave is fought with four troops for up to 60 s; the wave's "CombatUnlocked"
            // flag marks its win. Two of the five waves are fought before the outpost is reached.
            foreach (string wave in new[] { "1", "2" })
            {
                Assert.Contains("waveNumber: " + wave + "/5", play.Show());
                play.Run(Deploy, Deploy, Deploy, Deploy);
                Until(play, () => PlayerPrefs.GetInt("EntityBuildingWasteland" + wave + "CombatUnlocked") == 1, 60);
                play.Run("wait 3");
            }

            Assert.Equal("Orc Outpost", play.Text("Canvas/CoreUI/mainPanel/buildingNameText"));
            // The second Raid press adds no rank or raid count.
            play.Run(Main, "press RaidUI Raid", "press RaidUI Raid");
            Assert.Equal(1, play.Currency("OrcRank"));
            Assert.Equal(1, play.Currency("TotalRaidNumber"));
            Assert.True(play.Currency("Gold") > 100000);
            Assert.Contains("claimButton [button]", play.Run("wait 2.5", "show"));
            // The loot screen's first prize matches the raid's reward text.
            Assert.Contains("RaidPrize0/entityName: " + play.Text("Canvas/RaidUI/mainPanel/rewardText") + " Gold", play.Run("press UIManager ShowOrcLootUI", "show"));

            // At wall level 2 the next war asks 1.0 Mill, beyond the gold left.
            Assert.Contains("You need 1.0 Mill", play.Run("key Escape", Go + "BuildingWall", "wait 5", Main, Buy, "show"));
            Assert.Empty(play.Err.ToString());
        }
    }

    [Fact]
    public void AfterARaidTheNextWarResetsTheWastelandsWithStrongerOrcs()
    {
        // OrcRank 1, wall level 2, both wastelands won and reward level 1.
        using (Play play = Saved(Roads + "EntityBuildingWallLevel=2 EntityBuildingWasteland1CombatUnlocked=1 EntityBuildingWasteland2CombatUnlocked=1 EntityBuildingWastelandRewardLevel=1 CurrencyOrcRankAmount=1 CurrencyGoldAmount=1500000"))
        {
            Assert.Null(Combat.activeCombatEncounter);
            // 1,500,000 - 1,000,000 = 500,000 left; the war clears the reward level and wave flags
            // and restarts at BuildingWasteland1.
            play.Run(Go + "BuildingWall", "wait 5", Main, Buy);
            Assert.Equal(500000, play.Currency("Gold"));
            Assert.Equal(0, Level("BuildingWastelandReward"));
            Assert.Equal(0, PlayerPrefs.GetInt("EntityBuildingWasteland1CombatUnlocked"));
            Assert.Equal("BuildingWasteland1", Combat.activeCombatEncounter.name);
            // Orc peons use index 1 of baseMaxHealth and other orcs index 2, times 1.5; e.g. a
            // base of 200 gives a cached maximum of 300.
            Assert.All(Combat.enemyCombatEntities, e => Assert.Equal(e.baseMaxHealth[e.entityID == EntityID.OrcPeon ? 1 : 2] * 1.5, e.cachedMaxHealth));

            // Rank 1 opens the first two rewards of the outpost's loot, a rank past its end all of them.
            WastelandRewards outpost = GameObject.Find("BuildingWastelandReward").GetComponent<WastelandRewards>();
            // Cycle is installed before each set of draws; with rank 1 two draws must return the
            // first two rewards in list order.
            UnityEngine.Random.random = new Cycle();
            Assert.Equal(outpost.wastelandRewards.Take(2), new[] { outpost.GetRandomWastelandReward(), outpost.GetRandomWastelandReward() });
            // With rank 5, one draw per reward returns the whole list in order.
            Play.Save("CurrencyOrcRankAmount=5");
            UnityEngine.Random.random = new Cycle();
            Assert.Equal(outpost.wastelandRewards, outpost.wastelandRewards.Select(r => outpost.GetRandomWastelandReward()));
            // The random source is static, so it is restored for the tests that follow.
            UnityEngine.Random.random = new System.Random();
            Assert.Empty(play.Err.ToString());
        }
    }
}
