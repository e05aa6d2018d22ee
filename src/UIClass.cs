/*
 * Base for full-screen UI screens that UIManager switches between. The flags tell the manager
 * which shared HUD parts to show with a screen, whether pop-ups may interrupt it and whether it
 * can be returned to. backButtonPress decides whether the back key closes the screen or quits, and
 * the virtual Initialize and UpdatePanel do nothing unless overridden.
 */
using UnityEngine;

public class UIClass : GameClass
{
    public Transform mainPanel;
    public bool showCore;
    public bool showRev;
    public bool showCurrency;
    public bool allowInterruption;
    public bool showHudStuff;
    public OnBackButtonPressed backButtonPress;
    public bool returnable;

    public virtual void Initialize()
    {

    }

    public virtual void PressBackButtonClosePanel()
    {
        // Returns to the previous screen first; ToggleTutorial(false) then also starts a
        // conversation.
        GetUIManager().PressReturnButton();
        GetUIManager().ToggleTutorial(false);
    }

    public virtual bool DoesBackButtonClosePanel()
    {
        if(backButtonPress == OnBackButtonPressed.ClosePanel)
        {
            return true;
        }
        return false;
    }

    public virtual bool DoesBackButtonCloseGame()
    {
        if (backButtonPress == OnBackButtonPressed.CloseGame)
        {
            return true;
        }
        return false;
    }

    public virtual void ShowMainPanel()
    {
        if (mainPanel != null)
        {
            mainPanel.gameObject.SetActive(true);
        }
    }

    public virtual void HideMainPanel()
    {
        if (mainPanel != null)
        {
            mainPanel.gameObject.SetActive(false);
        }
    }

    public virtual void UpdatePanel()
    {

    }
}
