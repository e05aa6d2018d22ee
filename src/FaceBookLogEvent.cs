/*
 * On a button press, adds fixed amounts of gold, power crystals, gems and prestige points and
 * resets unrest to zero. It then sends six named events through Prime31's FacebookCombo.logEvent,
 * all carrying the same one-entry parameter dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaceBookLogEvent : GameClass
{
    public FaceBookLogEvent()
    {
    }

    public void PressButton()
    {
        GetCurrencyManager().GetGold().AddCurrencyAmount(1e+64);


        GetCurrencyManager().GetPowerCrystals().AddCurrencyAmount(100);
        GetCurrencyManager().GetGems().AddCurrencyAmount(10000);
        GetCurrencyManager().GetPrestigePoints().AddCurrencyAmount(10000);
        // Unrest is set rather than added to, so any existing unrest is cleared.
        GetCurrencyManager().GetUnrest().SetCurrencyAmount(0);

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("Test1", 55);

        Prime31.FacebookCombo.logEvent("ButtonPress", dict);
        Prime31.FacebookCombo.logEvent("TravelButton", dict);
        Prime31.FacebookCombo.logEvent("AchievementButton", dict);
        Prime31.FacebookCombo.logEvent("QuestButton", dict);
        Prime31.FacebookCombo.logEvent("ShopButton", dict);
        Prime31.FacebookCombo.logEvent("TwitterButton", dict);
    }
}
