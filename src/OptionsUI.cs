/*
 * Options screen with toggles for cutscenes, swipes, music and sound, plus the high score and
 * version label. ShowMainPanel refreshes every label from the conversation, game, sound and
 * currency managers each time the panel opens. Each Change method flips its setting in the manager
 * that owns it and then redraws only its own label. The credits and more-games panels share one
 * slot, and creditsOpen picks which one is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsUI : UIClass
{
    public Transform moreGamesPanel;
    public Transform creditsPanel;
    public UIAnimationPanel buttonPanel;
    public GameButton soundButton;
    public GameButton musicButton;
    public Text cutsceneText;
    public Text swipesText;
	public Text optionsText;
    public Text highScore;
    /// <summary>
    /// Not saved: it starts false for each new instance, so the more-games panel shows first.
    /// </summary>
    private bool creditsOpen = false;
    

    public override void ShowMainPanel()
    {
        base.ShowMainPanel();
        UpdateCreditsPanel();
        UpdateCutsceneButton(); UpdateSwipesButton();
        ToggleMusicAndSoundButtons();
        highScore.text = ConvertNumberToNiceNumber( GetCurrencyManager().GetHighScore().GetCurrencyAmount());
		optionsText.text = "Version "+GetGameManager ().versionNumber;
    }

    private void UpdateCreditsPanel()
    {
        if (creditsOpen)
        {
            creditsPanel.gameObject.SetActive(true);
            moreGamesPanel.gameObject.SetActive(false);
        }
        else
        {
            creditsPanel.gameObject.SetActive(false);
            moreGamesPanel.gameObject.SetActive(true);
        }
    }

    public void ChangeCredits()
    {
        if (creditsOpen)
        {
            creditsOpen = false;
        }
        else
        {
            creditsOpen = true;
        }
        UpdateCreditsPanel();
        buttonPanel.Pulse();
    }

    public void ChangeCutsceneOn()
    {
        GetConversationManager().ToggleCutscenes();
        UpdateCutsceneButton();
    }

    private void UpdateCutsceneButton()
    {
        if (GetConversationManager().AreCutscenesSwitchedOn())
        {
            cutsceneText.text = "Cutscenes ON";
        }
        else
        {
            cutsceneText.text = "Cutscenes OFF";
        }
    }

    public void ChangeSwipesOn()
    {
        GetGameManager().ToggleSwipes();
        UpdateSwipesButton();
    }

    private void UpdateSwipesButton()
    {
        if (GetGameManager().AreSwipesSwitchedOn())
        {
            swipesText.text = "Swipes ON";
        }
        else
        {
            swipesText.text = "Swipes OFF";
        }
    }

	/// <summary>
	/// Redrawn only while the main panel is active; a button in the toggled state means that
	/// setting is off.
	/// </summary>
	public void ToggleMusicAndSoundButtons()
	{
		if (mainPanel.gameObject.activeSelf) {
			if (GetSoundManager ().IsMusicOn ()) {
				musicButton.SetToUntoggledState ();
			} else {
				musicButton.SetToToggledState ();
			}

			if (GetSoundManager ().IsSoundOn ()) {
				soundButton.SetToUntoggledState ();			
			} else {
				soundButton.SetToToggledState ();
			}
		}
	}
}
