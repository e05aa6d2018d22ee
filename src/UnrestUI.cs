/*
 * Defines the bonus identifiers and a panel that breaks unrest per second into its parts.
 * UpdatePanel reads the base rate, the high-unrest multiplier, the revolution count, the
 * BonusUnrestPerSec bonus, the halving flag and the total from the building and currency managers.
 * It writes each value into its own Text field with two decimals, and its only arithmetic is
 * scaling the revolution count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values are explicit and leave 3-9, 48-49 and 53-89 unused, so a new bonus can take a free slot
/// without shifting existing ones.
/// </summary>
public enum BonusID
{
    None = 0,
    BonusGoldPerTap = 1,
    BonusGoldPerSec = 2,

    //10
    BonusMilitiaDamage = 10,
    BonusSniperDamage = 11,
    BonusGluttonHealth = 12,
    BonusAssassinDamage = 13,
    BonusNecromancerDamage = 14,
    BonusCriticalGold = 15,
    BonusCriticalDamage = 16,
    BonusOfflineGold = 17,
    BonusDragonDamage = 18,
    BonusGamblingRewards = 19,
    BonusQuestReward = 20,
    BonusVillagerCost = 21,
    BonusSpellDamage = 22,
    BonusGold = 23,
    BonusDamage = 24,
    BonusPrestigePoints = 25,
    BonusHealth = 26,
    BonusUnrestPerSec = 27,
    BonusVillagerLevel = 28,
    BonusCheaperBribes = 29,
    BonusCheaperResearch = 30,
    BonusGoldTapper = 31,
    BonusRevolutionReduceFreeOnce = 32,
    BonusSpellCooldown = 33,
    BonusMaxUnrest = 34,
    BonusSoldierMoraleCost = 35,
    BonusBuildingCost = 36,
    BonusCapturedEnemyOfTheStateUnrest = 37,

    //Perks
    PerkPolesUnrestToZero = 38,
    PerkGluttonSelfHeal = 39,
    PerkSniperUnlimitedRange = 40,
    PerkNecromancerDeathDamage = 41,
    PerkMilitiaDoubleGroupDamage = 42,
    PerkAssassinDeathBlow = 43,
    PerkBribeUnrestBonus = 44,
    PerkEntourageRewards = 45,
    PerkReinforcementRates = 46,
    PerkDamageVsOrks = 47,

    BonusUnrestPerBuilding = 50,
    BonusUnrestPerBribe = 51,
    BonusSpellLength = 52,

    //90
    BonusAlienScientistNumber = 90,
    BonusAlienSoldierNumber = 91
}

public class UnrestUI : UIClass
{
    public Text baseUnrest;
    public Text highUnrest;
    public Text pastRevoltsUnrest;
    public Text bonusUnrest;
    public Text unrestHalved;
    public Text totalUnrest;

    public override void UpdatePanel()
    {
        // "N2" gives two decimals with group separators in the current culture, for example
        // 1,234.50.
        baseUnrest.text = GetBuildingManager().GetBaseUnrestPerSec().ToString("N2") + " ps";
        highUnrest.text = GetCurrencyManager().HighUnrestMultiplier().ToString("N2");
        // Each past revolution is shown as 0.5 per second; 4 revolutions display "2.00 ps".
        pastRevoltsUnrest.text = (GetCurrencyManager().GetRevolutionNumber().GetCurrencyAmount() * 0.5f).ToString("N2") + " ps";
        bonusUnrest.text = GetBonus(BonusID.BonusUnrestPerSec).ToString("N2") + " ps";

        // Any positive amount of the fifty-percent morale boost currency counts as active, and
        // zero or below shows "Not Active".
        if(GetCurrencyManager().GetFiftyPercentMoraleBoost().GetCurrencyAmount() > 0)
        {
            unrestHalved.text = "Halved";
        }
        else
        {
            unrestHalved.text = "Not Active";
        }

        // The total comes from the currency manager itself, not from the figures above.
        totalUnrest.text = GetCurrencyManager().GetTotalUnrestPerSec().ToString("N2") + " ps";
    }
}
