/*
 * The back button stops the current conversation instead of closing a panel.
 */
using UnityEngine;

public class CutsceneUI : UIClass 
{
    public override void PressBackButtonClosePanel()
    {
        GetConversationManager().PressedStopConversationButton();
    }
}
