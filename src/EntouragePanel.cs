/*
 * Scroll panel for one entourage in the list. A locked entry shows "???", its unlock hint, a
 * black-tinted icon and a disabled button. A permanently unlocked entry shows in full colour,
 * opens the character screen when pressed and marks an empowered entourage with an icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntouragePanel : UIPanel
{
    public Button entourageButton;
    public Transform empowerIcon;

    public override void PressButton()
    {
        if (GetEntourageEntity().IsPermUnlocked())
        {
            GetUIManager().ShowEntourageCharacterUI(GetEntourageEntity());
        }
    }

    public Entourage GetEntourageEntity()
    {
        // Assumes the panel's active entity is an Entourage; any other type makes the cast throw.
        return (Entourage)GetActiveEntity();
    }

    public override void UpdatePanel()
    {
        // The base call fills the shared name, description and icon first, so the locked branch
        // below can overwrite them.
        base.UpdatePanel();
        empowerIcon.gameObject.SetActive(false);

        if (GetEntourageEntity().IsPermUnlocked())
        {
            entityIcon.color = Color.white;
            entourageButton.interactable = true;

            ResearchEntity empowerEntity = GetEntourageEntity().empowerEntity;

            if (empowerEntity != null)
            {
                //If the investment has been made
                if (empowerEntity.GetLevel() > 0)
                {
                    empowerIcon.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            entityName.text = "???";
            entityDesc.text = GetEntourageEntity().unlockedText;

            entityIcon.color = Color.black;
            entourageButton.interactable = false;
        }
    }
}
