/*
 * Checks a new game started from the loading scene, a quit and resume on the same save, and the
 * updates that run once a second. Amounts are read from PlayerPrefs through Play.Currency, so the
 * assertions use what the game saved, not what it shows.
 */
using UnityEngine;
using Xunit;

/// <summary>The start, saving and resuming, and the per-second tick.</summary>
public class StartTests
{
    [Fact]
    public void StartLoadsMainGrantsTheFirstRunGiftsAndPlaysTheIntro()
    {
        using (Play play = new Play("Loading"))
        {
            // After 1.4 s the loading bar reads 40%.
            Assert.Contains("progressText: 40%", play.Run("wait 1.4", "show"));
            Assert.Contains("CinematicManager/mainText: This land needs a ruler.", play.Run("wait 2", "show"));
            string hud = play.Run("wait 12", "show");
            Assert.Contains("gemAmount: 100", hud);
            Assert.Contains("BuildingDetailsPanel/entityName: Old Cottage", hud);
            Assert.Contains("TutorialUI/mainPanel/mainText: Welcome, my lord.", hud);
            Assert.Contains("mainPanel/rightArrow [button, not interactable]", hud);
            // A first run gives one dragon token, one common chest and 100 gems.
            Assert.Equal(1, play.Currency("DragonTokens"));
            Assert.Equal(1, play.Currency("CommonChests"));
            Assert.Equal("", play.Err.ToString());
        }
    }

    [Fact]
    public void QuitSavesAndTheNextStartResumesWithoutTheIntro()
    {
        using (Play play = new Play())
        {
            play.Begin().Run("press UIManager ShowChestUI CommonChests");
            // ShowChestUI with an argument is not accepted as a command, and that is the only
            // error.
            Assert.Equal("Bad command: press UIManager ShowChestUI CommonChests", play.Err.ToString().Trim());
            // 120 taps earn enough gold for the cottage's upgrade, which is then confirmed.
            play.Tap(120);
            play.Run("press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "wait 6", "quit");
            play.Start();
            // The resumed game opens on the announcement. Escape closes it and skips the intro.
            Assert.Contains("announcement: News from the court", play.Run("wait 3", "show"));
            string resumed = play.Run("key Escape", "wait 1", "show");
            Assert.Contains("gemAmount: 100", resumed);
            Assert.Contains("buildingNameText: Cottage", resumed);
            Assert.DoesNotContain("This land needs a ruler.", resumed);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialInitial"));
            Assert.Equal(1, PlayerPrefs.GetInt("EntityBuildingCottageLevel"));
        }
    }

    [Fact]
    public void EachSecondOwnedBuildingsPayUnrestRisesAndTimersRunDown()
    {
        using (Play play = new Play())
        {
            play.Begin().Tap(120);
            play.Run("press BuildingManager PressMainButton", "press ConfirmUI PurchaseEntity", "wait 6", "press ConversationManager UpdateTutorial", "wait 1");
            // A 30 s gold boost is saved before the baseline is read.
            PlayerPrefs.SetString("CurrencyFiftyPercentGoldBoostAmount", "30");
            double gold = play.Currency("Gold"), unrest = play.Currency("Unrest");
            play.Run("wait 10");
            // Allows 9 to 11 seconds at 2 × 25 gold a second, that is 450 to 550 gold, for frame
            // timing.
            Assert.InRange(play.Currency("Gold") - gold, 9 * 25 * 2, 11 * 25 * 2);
            // About half a unit of unrest a second over the ten seconds.
            Assert.InRange(play.Currency("Unrest") - unrest, 4.5, 5.5);
            // The boost counts down from 30 to about 20.
            Assert.InRange(play.Currency("FiftyPercentGoldBoost"), 19, 21);
        }
    }
}
