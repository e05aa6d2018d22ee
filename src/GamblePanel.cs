/*
 * One row in the gambling reel, showing a villager's icon and the prize that villager would pay
 * out.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamblePanel : GameClass {

    public RectTransform panelRectTransform;
    public Text prizeAmount;
    public Image entityIcon;
    public Image rewardIcon;
    public Villager activeVillager;
    private double amount;

    public void BuildPanel(Villager newVillager, double newAmount)
    {
        activeVillager = newVillager;
        amount = newAmount;
        UpdatePanel();
    }

    public void UpdatePanel()
    {
        entityIcon.sprite = activeVillager.GetVillagerIcon();
        // Prize = villagerBonus × amount × (1 + gambling bonus); for example, 3 × 10000 × 1.5
        // gives 45000. BuildPanel must run first so that activeVillager is set.
        prizeAmount.text = ConvertNumberToNiceNumber(activeVillager.villagerBonus * amount * (1 + GetBonus(BonusID.BonusGamblingRewards)));
    }
}
