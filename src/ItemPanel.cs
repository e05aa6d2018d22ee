/*
 * Draws one item in a list. UpdatePanel picks the background sprite by rarity, shows the level or
 * a lock icon depending on unlock state, toggles the alien icon and then hands off to the base
 * panel. Pressing the panel opens the item's view message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPanel : UIPanel
{
    public Image backgroundPanel;
    public Text levelText;
    public Transform lockIcon;
    public Button button;

    public Transform alienIcon;

    public override void PressButton()
    {
        GetUIManager().ShowConfirmMessage(GetItemEntity(), ConfirmUIID.EntityViewed);
    }
    public ItemEntity GetItemEntity()
    {
        // A direct cast, so it throws if activeEntity holds a non-null entity that is not an
        // ItemEntity.
        return (ItemEntity)activeEntity;
    }

    public override void UpdatePanel()
    {
        backgroundPanel.sprite = GetUIManager().GetItemPanel(GetItemEntity().GetRarity());
        if (GetItemEntity().IsUnlocked())
        {
            lockIcon.gameObject.SetActive(false);
            levelText.gameObject.SetActive(true);
            // N0 formats the level with digit grouping and no decimals.
            levelText.text = "Lvl " + GetItemEntity().GetLevel().ToString("N0");
        }
        else
        {
            lockIcon.gameObject.SetActive(true);
            levelText.gameObject.SetActive(false);
        }

        alienIcon.gameObject.SetActive(GetItemEntity().IsAlien());
        


        base.UpdatePanel();
    }
}
