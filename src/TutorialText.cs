/*
 * Holds one tutorial message and saves its progress under the key "TutorialText" plus its id: 1
 * means started and 2 means complete. Any other stored value counts as neither. The manager starts
 * a message through StartTutorial. Game events then call ProgressTutorialText, which completes the
 * message only while it is started. CompleteTutorial writes 2 and then tells TutorialTextManager,
 * which clears the active message and hides it.
 */
using UnityEngine;

public class TutorialText : GameClass
{
    public TutorialTextID id;
    public ShowMessage showMessage;
    public string mainText;
    public string altText;
    string tutorialSaveString = "TutorialText";


    /// <summary>
    /// Chooses between the two texts. For example, a Weavers message shows mainText only inside the
    /// weavers building and altText anywhere else.
    /// </summary>
    public string GetTutorialText()
    {
        if (ShowMainMessage())
        {
            return mainText;
        }

        return altText;
    }

    public bool ShowMainMessage()
    {
        // Each of the four listed conditions is true only for its own building or for a combat
        // encounter. Any other ShowMessage value always shows the main text.
        if (showMessage == ShowMessage.Weavers)
        {
            if (GetActiveBuilding().GetEntityID() == EntityID.BuildingWeavers)
            {
                return true;
            }
        }
        else if (showMessage == ShowMessage.Recruiters)
        {
            if (GetActiveBuilding().GetEntityID() == EntityID.BuildingRecruiters)
            {
                return true;
            }
        }
        else if (showMessage == ShowMessage.Combat)
        {
            if (GetBuildingManager().IsActiveBuildingCombatEncounter())
            {
                return true;
            }
        }
        else if (showMessage == ShowMessage.Inn)
        {
            if (GetActiveBuilding().GetEntityID() == EntityID.BuildingTavern)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Acts only when the id matches and the message is not yet complete. A message already at 1 is
    /// written as 1 again, which changes nothing.
    /// </summary>
    public void StartTutorial(TutorialTextID newIDToCheck)
    {
        if (id == newIDToCheck)
        {
            if (!IsTutorialComplete())
            {
                StartTutorial();
            }
        }
    }

    /// <summary>
    /// Requires state 1, so an event can neither complete a message that never started nor complete
    /// one twice.
    /// </summary>
    public void ProgressTutorialText(TutorialTextID newIDToCheck)
    {
        if (id == newIDToCheck)
        {
            if (IsTutorialStarted())
            {
                CompleteTutorial();
            }
        }
    }

    public void CompleteTutorial()
    {
        // The value is saved before the manager is told, so the message already reads as complete
        // when the manager clears and hides it.
        GetSaveManager().SaveData(tutorialSaveString + id, 2);
        GetTutorialTextManager().CompleteTutorial();
    }

    public void StartTutorial()
    {
        GetSaveManager().SaveData(tutorialSaveString + id, 1);
    }

    public bool IsTutorialComplete()
    {
        if (GetSaveManager().GetSaveData(tutorialSaveString + id) == 2)
        {
            return true;
        }

        return false;
    }

    public bool IsTutorialStarted()
    {
        if (GetSaveManager().GetSaveData(tutorialSaveString + id) == 1)
        {
            return true;
        }

        return false;
    }
}
