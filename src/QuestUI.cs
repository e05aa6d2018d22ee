/*
 * Shows the active quest in a panel: title, description, reward text, icon and the overall quest
 * bonus, each read fresh from QuestManager on every UpdatePanel. The claim button is enabled, and
 * the panel pulses constantly, only while the quest is complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUI : UIClass
{
    public Text questTitle;
    public Text questDesc;
    public Text questReward;
    public Text totalQuestBonus;
    public Image questIcon;
    public UIAnimationPanel animationPanel;
    public Button button;

    public void UpdateCurrencies()
    {
        questDesc.text = GetQuestManager().GetQuestDesc();
    }

    /// <summary>
    /// The constant pulse is turned off first; UpdatePanel turns it back on only if the next quest
    /// is already complete.
    /// </summary>
    public void AnimatePanelMoving()
    {
        animationPanel.ConstantPulse(false);

        animationPanel.Shrink();
        animationPanel.Pulse();
    }

    public override void UpdatePanel()
    {
        questTitle.text = GetQuestManager().GetQuestName();
        UpdateCurrencies();
        questReward.text = "+" + ConvertNumberToNiceNumber(GetQuestManager().GetQuestRewardAmount()) + " Max Unrest";
        questIcon.sprite = GetQuestManager().GetQuestIcon();

        if (GetQuestManager().IsQuestComplete())
        {
            animationPanel.ConstantPulse(true);
            button.interactable = true;
        }
        else
        {
            animationPanel.ConstantPulse(false);
            button.interactable = false;
        }

        totalQuestBonus.text = "+" + ConvertNumberToNiceNumber(GetCurrencyManager().GetQuestMaxUnrestAmount()) + " Max Unrest";
    }
}
