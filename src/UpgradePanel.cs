/*
 * Shows the upgrade view for the active entity and chooses which confirm sub-panel goes with it.
 * SetCostIcon sets the cost icon and shows either the cannot-afford marker or, for an affordable
 * unbuilt building, the unrest that building adds. UpdatePanel fills the text, hides all four
 * confirm panels, then shows exactly one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : UIPanel
{
    public ConfirmGeneralPanel confirmPanel;
    public ConfirmCombatPanel confirmCombatPanel;
    public ConfirmGoldGenPanel confirmGoldGenPanel;
    public ConfirmResearchPanel confirmResearchPanel;
    public RectTransform unrestTransform;
    public Text levelText;
    public Text unrestAmount;

    public Transform cantAfford;

    public override void SetCostIcon()
    {
        costIcon.sprite = GetResourceIcon(activeEntity.GetCostType());
        if (activeEntity.CanAfford())
        {
            cantAfford.gameObject.SetActive(false);
            // The unrest preview applies only to buildings at level 0, so only the first purchase
            // shows how much unrest it adds.
            if(activeEntity.IsBuilding() && activeEntity.GetLevel() == 0)
            {
                unrestTransform.gameObject.SetActive(true);
                BuildingEntity building = (BuildingEntity)activeEntity;
                unrestAmount.text = ConvertNumberToNiceNumber(building.GetUnrestForBuilding());
            }
            else
            {
                unrestTransform.gameObject.SetActive(false);
            }
        }
        else
        {
            unrestTransform.gameObject.SetActive(false);
            cantAfford.gameObject.SetActive(true);
        }
    }

    public override void UpdatePanel()
    {
        base.UpdatePanel();
        entityDesc.text = activeEntity.GetLongDesc();
        levelText.text = activeEntity.GetLevelText();
        // All four panels are hidden first so that only the branch chosen below stays visible.
        confirmCombatPanel.gameObject.SetActive(false);
        confirmPanel.gameObject.SetActive(false);
        confirmResearchPanel.gameObject.SetActive(false);
        confirmGoldGenPanel.gameObject.SetActive(false);

        // The checks are ordered combat, research, gold generation, then the general fallback; the
        // first match wins even if an entity qualifies for several.
        if(activeEntity.ShowCombatConfirm())
        {
            confirmCombatPanel.gameObject.SetActive(true);
            confirmCombatPanel.UpdatePanel((CombatEntity)activeEntity);
        }
        else if(activeEntity.ShowResearchConfirm())
        {
            confirmResearchPanel.gameObject.SetActive(true);
            confirmResearchPanel.UpdatePanel(activeEntity);
        }
        else if (activeEntity.ShowGoldGenConfirm())
        {
            confirmGoldGenPanel.gameObject.SetActive(true);
            confirmGoldGenPanel.UpdatePanel((GoldGenBuildingEntity)activeEntity);
        }
        else
        {
            // The fallback casts to BuildingEntity, so any entity that fails all three checks must
            // be a BuildingEntity.
            confirmPanel.gameObject.SetActive(true);
            confirmPanel.UpdatePanel((BuildingEntity)activeEntity);
        }
    }
}
