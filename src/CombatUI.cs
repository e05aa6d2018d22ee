/*
 * Refreshes the combat screen. It updates the spell and dragon buttons, shows the remaining time
 * of the 50% damage boost, and shows the wave counter out of 5. The spell area appears only once
 * at least one spell choice is made or the dragon is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatUI : UIClass
{
    public CombatButton[] combatButtons;
    public SpellButton[] spellButtons;
    public DragonButton dragonButton;
    public Transform orcInformation;
    public Text waveNumber;
    public Image rankIcon;
    public Transform spellsHolder;
    public Text combatBoost;

    public void UpdateCurrencies()
    {
        for(int i = 0; i< spellButtons.Length; i++)
        {
            spellButtons[i].UpdateCurrency();
        }



        dragonButton.UpdateCurrency();


        int damageBoostTime = (int)GetCurrencyManager().GetFiftyPercentDamageBoost().GetCurrencyAmount();
        // Shown only while time remains; at 0 the label is hidden.
        combatBoost.text = ConvertIntToTime(damageBoostTime, true);
        if(damageBoostTime > 0)
        {
            combatBoost.gameObject.SetActive(true);
        }
        else
        {
            combatBoost.gameObject.SetActive(false);
        }
    }

    public override void UpdatePanel()
    {
        // Wave 0 hides the orc information block entirely.
        if(GetActiveBuilding().GetWaveNumber() > 0)
        {
            waveNumber.text = GetActiveBuilding().GetWaveNumber() + "/5";
            orcInformation.gameObject.SetActive(true);
        }
        else
        {
            orcInformation.gameObject.SetActive(false);
        }

        for (int i = 0;i < combatButtons.Length;i++)
        {
            combatButtons[i].UpdatePanel();
        }

        // Counts spell buttons that have a choice, plus the unlocked dragon. Any count above zero
        // reveals the spell holder.
        int timesMadeDecision = 0;
        for (int i = 0; i < spellButtons.Length; i++)
        {
            if (spellButtons[i].MadeChoice())
            {
                timesMadeDecision += 1;
            }
            spellButtons[i].UpdatePanel();
        }
        if (dragonButton.Unlocked())
        {
            timesMadeDecision += 1;
        }
        if (timesMadeDecision > 0)
        {
            spellsHolder.gameObject.SetActive(true);
        }
        else
        {
            spellsHolder.gameObject.SetActive(false);
        }
        rankIcon.sprite = GetUIManager().raidUI.GetRankSprite();

        dragonButton.UpdatePanel();
    }
}
