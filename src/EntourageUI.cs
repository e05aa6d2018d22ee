/*
 * Lists every entourage from the entourage manager in a scroll holder and shows four boost
 * currency amounts as formatted text. Initialize fills the list once and passes it to the holder.
 * UpdatePanel refreshes the panels from that list and then the boost texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EntourageUI : UIClass {

    //Which Entourage scroll panels should show
    private List<GameEntity> gameEntities = new List<GameEntity>();

    public UIScrollHolder scrollHolder;

    public Text goldBoost;
    public Text moraleBoost;
    public Text damageBoost;
    public Text goldTapperBoost;

    public void UpdateCurrencies()
    {
        // Each amount is truncated to an int before ConvertIntToTime, so 90.7 becomes 90.
        goldBoost.text = ConvertIntToTime((int)GetCurrencyManager().GetFiftyPercentGoldBoost().GetCurrencyAmount(), true);
        moraleBoost.text = ConvertIntToTime((int)GetCurrencyManager().GetFiftyPercentMoraleBoost().GetCurrencyAmount(), true);
        damageBoost.text = ConvertIntToTime((int)GetCurrencyManager().GetFiftyPercentDamageBoost().GetCurrencyAmount(), true);
        goldTapperBoost.text = ConvertIntToTime((int)GetCurrencyManager().GetGoldTapper().GetCurrencyAmount(), true);
    }

    public override void Initialize()
    {
        base.Initialize();

        // The list is never cleared, so a second Initialize would add every entourage again.
        for(int i = 0; i < GetEntourageManager().GetAllEntourage().Length; i ++)
        {
            gameEntities.Add(GetEntourageManager().GetAllEntourage()[i]);
        }

        scrollHolder.Initialize(gameEntities);
    }

    public override void UpdatePanel()
    {
        scrollHolder.UpdatePanels(gameEntities);
        UpdateCurrencies();
    }
}
