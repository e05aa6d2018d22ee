/*
 * Plays the shop, store purchases, reward adverts, offer-wall currency, the options screen and its
 * links through Play. Results are checked in the printed output and in the currency amounts saved
 * to PlayerPrefs. Shop takes a fresh game past the intro to a shop tab, and Buy reopens a tab,
 * presses one panel's button and returns the screen a second later. Store results follow the
 * static GoogleIAB.paid flag and owned list; the test that changes them puts them back in finally,
 * so the other tests run with purchases unpaid and nothing owned.
 */
using Prime31;
using TapjoyUnity;
using UnityEngine;
using Xunit;

/// <summary>The shop and purchases, adverts, Tapjoy and Facebook, options and links.</summary>
public class ShopTests
{
    /// <summary>
    /// Panel index is appended to this path, for example Panel + "3" for the fourth item of the
    /// current tab.
    /// </summary>
    const string Panel = "Canvas/ShopUI/mainPanel/normalScrollHolder/contentHolder/Panel";

    /// <summary>
    /// After Begin it opens the tab and advances the shop's tutorial once, then waits a second for
    /// the list to build.
    /// </summary>
    static Play Shop(Play play, int tab)
    {
        play.Begin().Run("press UIManager ShowShopUI " + tab, "press ConversationManager UpdateTutorial", "wait 1");
        return play;
    }

    /// <summary>Opens the shop at the tab and presses the panel's button.</summary>
    static string Buy(Play play, int tab, int panel)
    {
        // The 0.1 s wait lets the tab's panels exist before the button press is sent to them.
        return play.Run("press UIManager ShowShopUI " + tab, "wait 0.1", "press " + Panel + panel + " PressButton", "wait 1", "show");
    }

    [Fact]
    public void ShopTabsListTheirItemsTheStoreRefusesUnpaidAndGemPacksAreConfirmed()
    {
        using (Play play = Shop(new Play(), 4))
        {
            string perks = play.Show();
            Assert.Contains(Panel + "0/entityName: StarterPack", perks);
            Assert.Contains(Panel + "2/entityName: HoldToTap", perks);
            Assert.Contains(Panel + "3/entityName: DragonCloakPack", perks);
            // Carriage returns are removed so the "\n" after "[button]" matches whatever line
            // ending `show` used, and the button must carry no extra flags.
            Assert.Contains(Panel + "0/mainButton [button]\n", perks.Replace("\r", ""));
            string gems = play.Run("press ShopUI SetToGems", "wait 1", "show");
            Assert.Contains(Panel + "0/entityName: DragonCloakPack", gems);
            Assert.Contains(Panel + "3/entityName: FreeGems", gems);
            Assert.Contains(Panel + "4/entityName: GoldTapperDay", play.Run("press ShopUI SetToGold", "wait 1", "show"));
            // With paid false the store reports the gold pack unpaid, and gold stays at 0 (checked
            // at the end).
            Assert.Contains("Billing: purchase gold_small: unpaid", play.Run("press " + Panel + "1 PressButton", "wait 1"));
            Assert.Contains(Panel + "0/entityName: NewPlayerDeal", play.Run("press ShopUI SetToChests", "wait 1", "show"));
            // Gem-priced chest packs first open a confirm panel; nothing is bought until
            // PurchaseEntity.
            Assert.Contains("ConfirmPanel/entityName: RareChestPack", play.Run("press " + Panel + "2 PressButton", "wait 1", "show"));
            play.Run("press ConfirmUI PurchaseEntity", "wait 1");
            // The first run starts with 100 gems, so 50 left means the rare chest pack cost 50
            // gems and added one rare chest.
            Assert.Equal(50, play.Currency("Gems"));
            Assert.Equal(1, play.Currency("RareChests"));
            Assert.Equal(0, play.Currency("Gold"));
            Assert.Equal("", play.Err.ToString());
        }
    }

    [Fact]
    public void AdvertOfferGrantsItsRewardWhenWatchedAndTheRatePromptOpensTheStore()
    {
        using (Play play = new Play())
        {
            play.Begin();
            // Set after Begin, so the running game reads this timer value directly. After 3 s the
            // advert offer is up and asks the player to watch.
            PlayerPrefs.SetString("CurrencyAdvertTimeAmount", "198");
            string offer = play.Run("wait 3", "show");
            Assert.Contains("boostName: KingAdvert", offer);
            Assert.Contains("boostClaimButtonText: Watch", offer);
            Assert.Contains("Advert shown: rewardedVideo", play.Run("press AdvertUI PressButton", "wait 1"));
            // Pressing the offer shows a rewarded video and grants 600 gold.
            Assert.Equal(600, play.Currency("Gold"));
            play.Run("key Escape");
            // Raising the rate timer brings the review prompt within two seconds. Rating opens the
            // store page and saves version 1.0 as rated.
            PlayerPrefs.SetString("CurrencyRateTimeAmount", "3999");
            Assert.Contains("reviewText: Enjoying the kingdom?", play.Run("wait 2", "show"));
            Assert.Contains("OpenURL: https://play.google.com/", play.Run("press PressRateButton RateGame"));
            Assert.Equal("1.0", PlayerPrefs.GetString("VersionNumberRate"));
        }
    }

    [Fact]
    public void TapjoyBalanceTurnsIntoGemsAndTheFacebookButtonLogsItsEvents()
    {
        using (Play play = Shop(new Play(), 1))
        {
            // On the gem tab, panel 3 opens the offer wall. The gems stay at the 100 of a first
            // run.
            play.Run("press " + Panel + "3 PressButton", "wait 2");
            Assert.Equal(100, play.Currency("Gems"));
            // A balance of 30 is spent on the next poll: the balance drops to 0 and 30 gems are
            // added, giving 130.
            Tapjoy.balance = 30;
            play.Run("wait 2");
            Assert.Equal(0, Tapjoy.balance);
            Assert.Equal(130, play.Currency("Gems"));
            string logged = play.Run("press UIManager ShowOptionsUI", "press FaceBookLogEvent PressButton");
            Assert.Contains("Facebook: ButtonPress Test1=55", logged);
            Assert.Contains("Facebook: TwitterButton Test1=55", logged);
            // The button also adds 10000 gems, so 130 becomes 10130.
            Assert.Equal(10130, play.Currency("Gems"));
            Assert.Equal("", play.Err.ToString());
        }
    }

    [Fact]
    public void OptionsSwitchesAreSavedAndTheLinksOpenTheirAddresses()
    {
        using (Play play = new Play())
        {
            // 1234 is shown as "1,234" by the number formatter.
            PlayerPrefs.SetString("CurrencyHighScoreAmount", "1234");
            // Each switch is pressed once and then the game quits. Start reopens it on the same
            // prefs file, so the options screen shows what was saved.
            play.Begin().Run("press UIManager ShowOptionsUI", "press OptionsUI ChangeCutsceneOn", "press OptionsUI ChangeSwipesOn",
                "press SoundManager ToggleMusic", "press SoundManager ToggleSound", "quit");
            play.Start();
            string options = play.Run("wait 2", "key Escape", "press UIManager ShowOptionsUI", "show");
            Assert.Contains("cutsceneText: Cutscenes OFF", options);
            Assert.Contains("swipesText: Swipes OFF", options);
            Assert.Contains("optionsText: Version 1.0", options);
            Assert.Contains("highScore: 1,234", options);
            Assert.Contains("sprite = overrideUnpressedState", play.Run("inspect Canvas/OptionsUI/mainPanel/musicButton"));
            // One toggle each leaves music and sound saved as 1, and the music button shows its
            // override sprite.
            Assert.Equal(1, PlayerPrefs.GetInt("music"));
            Assert.Equal(1, PlayerPrefs.GetInt("sound"));
            Assert.Contains("id=com.example.castles", play.Run("press OpenOtherApp PressButton"));
            Assert.Contains("OpenURL: https://example.com/credits", play.Run("press OptionsUI ChangeCredits", "press OpenLink PressButton"));
        }
    }

    [Fact]
    public void PaidItemsGrantOnceConsumablesEachTimeAndRestoreAsksTheStoreAgain()
    {
        // Purchases succeed from here on. The finally clears the flag and the owned list, so no
        // other test sees them.
        GoogleIAB.paid = true;
        GoogleIAB.owned.Clear();
        try
        {
            using (Play play = Shop(new Play(), 1))
            {
                // The first buy of panel 0 on the gem tab saves EntityKingSkin4Level as 1.
                Buy(play, 1, 0);
                Assert.Equal(1, PlayerPrefs.GetInt("EntityKingSkin4Level"));
                Assert.Contains("Billing: purchase gems_small: paid", Buy(play, 1, 0));
                Buy(play, 1, 0);
                Assert.Equal(300, play.Currency("Gems"));
                // After three presses the owned list holds one entry, so the non-consumable is not
                // bought again; the consumable gem pack goes through on each press.
                Assert.Equal("dragon_cloak", Assert.Single(GoogleIAB.owned));
                Buy(play, 4, 1);
                // The remove-ads item sets its currency to 1 and its button then shows as not
                // interactable.
                Assert.Equal(1, play.Currency("RemoveAds"));
                Assert.Contains(Panel + "1/mainButton [button, not interactable]", play.Run("press UIManager ShowShopUI 4", "wait 1", "show"));
                // After a restart, RemoveAds is still 1 from the save.
                play.Start();
                play.Run("wait 2");
                Assert.Equal(1, play.Currency("RemoveAds"));
                // Both saved flags are cleared. RestorePurchases asks the store again and sets
                // both back to 1, then leaves restoring false.
                PlayerPrefs.SetInt("IAPNoAdvertsUnlocked", 0);
                PlayerPrefs.SetString("CurrencyRemoveAdsAmount", "0");
                play.Run("press IAPManager RestorePurchases", "wait 1");
                Assert.Equal(1, play.Currency("RemoveAds"));
                Assert.Equal(1, PlayerPrefs.GetInt("IAPNoAdvertsUnlocked"));
                Assert.Contains("restoring = False", play.Run("inspect IAPManager"));
            }
        }
        finally { GoogleIAB.paid = false; GoogleIAB.owned.Clear(); }
    }

    [Fact]
    public void GemPacksNeedEnoughGemsAndTheDailyChestSellsOnceADay()
    {
        using (Play play = Shop(new Play(), 2))
        {
            // Panel 3 costs more gems than the game holds, so the not-enough panel opens instead
            // of a confirm.
            Assert.Contains("NotEnoughCurrencyPanel", Buy(play, 2, 3));
            Buy(play, 2, 1);
            play.Run("press ConfirmUI PurchaseEntity", "wait 1");
            Buy(play, 2, 1);
            play.Run("press ConfirmUI PurchaseEntity", "wait 1");
            // Two confirms on the same day leave 90 gems and two common chests.
            Assert.Equal(90, play.Currency("Gems"));
            Assert.Equal(2, play.Currency("CommonChests"));
            // Moves the daily chest's last purchase day back by one. Convert.ToString formats the
            // date in the current culture.
            PlayerPrefs.SetString("Entity2000LastDay", System.Convert.ToString(System.DateTime.Now.AddDays(-1)));
            play.Run("press ConfirmUI PurchaseEntity", "wait 1");
            // A confirm on the panel still open now charges 10 more gems, down to 80.
            Assert.Equal(80, play.Currency("Gems"));
        }
    }

    [Fact]
    public void AdvertTimeCountsOnlyWhenInterruptibleRemovedAdsGrantAtOnceAndARatedVersionIsNotAsked()
    {
        using (Play play = new Play())
        {
            PlayerPrefs.SetString("CurrencyRemoveAdsAmount", "1");
            PlayerPrefs.SetString("VersionNumberRate", "1.0");
            // Begin lets the advert timer run first; the value after it is kept for comparison.
            double counted = play.Begin().Currency("AdvertTime");
            play.Run("press UIManager ShowOptionsUI", "wait 5");
            // Five seconds on the options screen leave the advert timer unchanged, so it only
            // counts while the game allows interruption.
            Assert.Equal(counted, play.Currency("AdvertTime"));
            PlayerPrefs.SetString("CurrencyRateTimeAmount", "5000");
            Assert.DoesNotContain("reviewText", play.Run("key Escape", "wait 2", "show"));
            // With version 1.0 already rated, a high rate timer brings no prompt and is reset to
            // 0.
            Assert.Equal(0, play.Currency("RateTime"));
            PlayerPrefs.SetString("CurrencyAdvertTimeAmount", "199");
            // With ads removed, the offer reads Claim. Pressing it shows no video and still grants
            // the same 600 gold.
            Assert.Contains("boostClaimButtonText: Claim", play.Run("wait 2", "show"));
            string claimed = play.Run("press AdvertUI PressButton", "wait 1");
            Assert.DoesNotContain("Advert shown", claimed);
            Assert.Equal(600, play.Currency("Gold"));
        }
    }

    [Fact]
    public void ResetWipesTheSaveAndTheOfferwallStillOpensWithTapjoyConnected()
    {
        using (Play play = Shop(new Play(), 2))
        {
            Buy(play, 2, 1);
            // Buys a chest, then presses the options screen's reset and waits four seconds for the
            // game to start again.
            play.Run("press ConfirmUI PurchaseEntity", "wait 1", "press UIManager ShowOptionsUI", "press ResetVariables PressButton", "wait 4");
            Shop(play, 1);
            // Shop runs Begin again after the reset, and the gems are back to the 100 of a first
            // run.
            Assert.Equal(100, play.Currency("Gems"));
            // The offer wall still opens with no error after the reset.
            Buy(play, 1, 3);
            Assert.Equal("", play.Err.ToString());
        }
    }
}
