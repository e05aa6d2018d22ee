/*
 * Confirmation dialog that shows one panel at a time. Callers first pass an entity and a
 * ConfirmUIID to SetActiveEntity. UpdatePanel then hides every panel in uiPanels, turns on the one
 * matching the stored ID and builds it from the stored entity. PurchaseEntity buys with that same
 * stored entity, routing the purchase to the chosen sub-entity when a choice building has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmUI : UIClass
{
    /// <summary>
    /// May be null for IDs whose panel does not need an entity; EntityViewed reads it directly, so
    /// it must be set there.
    /// </summary>
    GameEntity activeEntity;
    ConfirmUIID activeConfirmID;
    public UIPanel[] uiPanels;
    public UIPanel upgradePanel;
    public EntityPanel entityPanel;
    public NotEnoughCurrencyPanel notEnoughCurrencyPanel;
    public CurrencyPanel currencyPanel;
    public EmpowerPanel empowerPanel;
    public ConfirmPanel confirmPanel;
    public UIPanel warPanel;
    public UIPanel revolutionPanel;
    public UIPanel purchasedPanel;
    public EnterTournamentPanel enterTournamentPanel;
    public ExitTournamentPanel exitTournamentPanel;

    /// <summary>
    /// Must come before UpdatePanel and PurchaseEntity, which both read these two fields.
    /// </summary>
    public void SetActiveEntity(GameEntity newActiveEntity, ConfirmUIID newConfirmID)
    {
        activeEntity = newActiveEntity;
        activeConfirmID = newConfirmID;
    }

    public void PurchaseEntity()
    {
        if (activeEntity != null)
        {
            // On a choice building that has its choice made, the purchase goes to the chosen
            // entity; before the choice, or for other entities, the entity buys itself.
            if (activeEntity.ChoiceEntity())
            {

                if (activeEntity.MadeChoice())
                {
                    activeEntity.GetChosenEntity().PurchaseEntity();
                }
                else
                {
                    activeEntity.PurchaseEntity();
                }

            }
            else
            {

                activeEntity.PurchaseEntity();
            }
        }
    }

    public override void UpdatePanel()
    {
        UIPanel newUIPanel = null;
        // Hides every panel first so only the matching one stays visible. An ID matching no branch
        // leaves all hidden and builds nothing.
        for (int i = 0; i < uiPanels.Length; i++)
        {
            uiPanels[i].gameObject.SetActive(false);
        }
        if(activeConfirmID == ConfirmUIID.NotEnoughCurrency)
        {
            notEnoughCurrencyPanel.gameObject.SetActive(true);
            newUIPanel = notEnoughCurrencyPanel;
        }
        else if (activeConfirmID == ConfirmUIID.UpgradeEntity)
        {
            upgradePanel.gameObject.SetActive(true);
            newUIPanel = upgradePanel;
        }
        else if (activeConfirmID == ConfirmUIID.GainedCurrency)
        {
            currencyPanel.gameObject.SetActive(true);
            newUIPanel = currencyPanel;
        }
        else if (activeConfirmID == ConfirmUIID.EntityUnlocked)
        {
            entityPanel.gameObject.SetActive(true);
            // EntityUnlocked shows fixed text, while EntityViewed below shows the entity's level
            // text in the same panel.
            entityPanel.SetEntityText("Unlocked");
            newUIPanel = entityPanel;
        }
        else if (activeConfirmID == ConfirmUIID.EntityViewed)
        {
            entityPanel.gameObject.SetActive(true);
            newUIPanel = entityPanel;
            entityPanel.SetEntityText(activeEntity.GetLevelText());
        }
        else if (activeConfirmID == ConfirmUIID.Empower)
        {
            empowerPanel.gameObject.SetActive(true);
            newUIPanel = empowerPanel;
        }
        else if (activeConfirmID == ConfirmUIID.Confirm)
        {
            confirmPanel.gameObject.SetActive(true);
            newUIPanel = confirmPanel;
        }
        else if (activeConfirmID == ConfirmUIID.War)
        {
            warPanel.gameObject.SetActive(true);
            newUIPanel = warPanel;
        }
        else if (activeConfirmID == ConfirmUIID.EnterRevolution)
        {
            revolutionPanel.gameObject.SetActive(true);
            newUIPanel = revolutionPanel;
        }
        else if (activeConfirmID == ConfirmUIID.IAPPurchase)
        {
            purchasedPanel.gameObject.SetActive(true);
            newUIPanel = purchasedPanel;
        }
        else if (activeConfirmID == ConfirmUIID.EnterTournament)
        {
            enterTournamentPanel.gameObject.SetActive(true);
            newUIPanel = enterTournamentPanel;
        }
        else if (activeConfirmID == ConfirmUIID.ExitTournament)
        {
            exitTournamentPanel.gameObject.SetActive(true);
            newUIPanel = exitTournamentPanel;
        }
        if(newUIPanel != null)
        {
            // Each panel fills itself from the stored entity after being activated.
            newUIPanel.BuildPanel(activeEntity);
        }
        
    }
}
