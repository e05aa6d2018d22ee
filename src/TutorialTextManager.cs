using UnityEngine;

/// <summary>
/// Lets at most one tutorial message be active at a time. On start it resumes the first message, in
/// array order, whose save reads as started. A new message may start only when none is active and
/// that message has never been started or completed. Progress events go only to the active message,
/// and completion clears the active message so the next one can start.
/// </summary>
public class TutorialTextManager : Manager
{
    public TutorialText[] allTutorialText;
    public TutorialText activeTutorialText;

    public override void InitializeManager()
    {
        // Restores a message that was left unfinished in an earlier session, because its save
        // still reads 1.
        SetCurrentTutorialText();
    }

    public TutorialText FindTutorialTextByID(TutorialTextID tutorialTextID)
    {
        for (int i = 0; i < allTutorialText.Length; i++)
        {
            // The first match wins, so a duplicate id later in the array is never found.
            if(allTutorialText[i].id == tutorialTextID)
            {
                return allTutorialText[i];
            }
        }

        return null;
    }

    public void SetCurrentTutorialText()
    {
        for (int i = 0; i < allTutorialText.Length; i++)
        {
            if(allTutorialText[i].IsTutorialStarted())
            {
                StartNoChecks(allTutorialText[i]);
                return;
            }
        }
    }

    public void StartTutorial(TutorialTextID newID)
    {
        if(activeTutorialText == null)
        {
            TutorialText tutorialText = FindTutorialTextByID(newID);

            // A message that was started before but is not active is not restarted here; only
            // SetCurrentTutorialText resumes it.
            if(!tutorialText.IsTutorialStarted() && !tutorialText.IsTutorialComplete())
            {
                StartNoChecks(tutorialText);
            }
        }
    }

    public void StartNoChecks(TutorialText newTutorialText)
    {
        activeTutorialText = newTutorialText;
        // Writes state 1 through the message's own id check; a message already complete keeps its
        // 2 but is still shown.
        activeTutorialText.StartTutorial(activeTutorialText.id);
        GetUIManager().coreUI.ShowTutorialText();
    }

    public void CompleteTutorial()
    {
        activeTutorialText = null;

        // Plays the hide animation only when the main panel is visible. Otherwise the animation
        // object is switched off directly, so it stays hidden when the main panel next opens.
        if(GetUIManager().coreUI.mainPanel.gameObject.activeSelf)
        {
            GetUIManager().coreUI.HideTutorialText();
        }
        else
        {
            GetUIManager().coreUI.tutorialTextAnimation.gameObject.SetActive(false);
        }
    }

    public void ProgressTutorial(TutorialTextID tutorialTextID)
    {
        if (activeTutorialText != null)
        {
            activeTutorialText.ProgressTutorialText(tutorialTextID);
        }
    }
}
