/*
 * Main game HUD. It shows the active building and city names and enables the left and right
 * navigation arrows from building completion. It also shows the current tutorial hint. The feature
 * buttons pulse and toggle when something awaits the player: a daily reward, a finished quest, a
 * tournament to enter or collect, or unclaimed achievements. UpdatePanel rebuilds all of this from
 * the managers each time it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoreUI : UIClass
{
    public Text buildingNameText;
    public Text cityNameText;
    public Text buildingNameText2;
    public Text cityNameText2;
    public Button leftArrow;
    public Button rightArrow;
    public UnlockableGameButton rightArrowUnlockable;
    public UnlockableGameButton dailyButton;
    public UnlockableGameButton questButton;
    public UnlockableGameButton tournamentButton;
    public UnlockableGameButton revolutionButton;
    public UnlockableGameButton achievementButton;
    public UnlockableGameButton travelButton;
    public UIAnimationPanel buildingNameUIPanel;
    public QuestCompletePanel questCompletePanel;
    public UIPanel tutorialTextAnimation;
    public Text tutorialTextText;

    public override void HideMainPanel()
    {
        base.HideMainPanel();
        HideTutorialText();
        // Collapses the hint at once before deactivation, so it does not resume a shrink animation
        // when the panel is shown again.
        tutorialTextAnimation.InstantShrinkPanel();
        tutorialTextAnimation.gameObject.SetActive(false);
    }

    public override void ShowMainPanel()
    {
        base.ShowMainPanel();
        tutorialTextAnimation.gameObject.SetActive(true);
        ShowTutorialText();
    }

    public void ShowTutorialText()
    {
        if (GetTutorialTextManager().activeTutorialText != null)
        {
            var newText = GetTutorialTextManager().activeTutorialText.GetTutorialText();
            // An empty hint means nothing to show, so the panel shrinks instead of pulsing blank
            // text.
            if (newText == string.Empty)
            {
                HideTutorialText();
            }
            else
            {
                // Shrinks, then pulses, so each new hint restarts its animation from the collapsed
                // state.
                tutorialTextAnimation.Shrink();
                tutorialTextAnimation.ConstantPulse(true);
                tutorialTextAnimation.Pulse();

                

                tutorialTextText.text = GetTutorialTextManager().activeTutorialText.GetTutorialText();
            }
            

        }
    }

    public void HideTutorialText()
    {
        tutorialTextAnimation.ConstantPulse(false);
        tutorialTextAnimation.Shrink();
    }

    public void ShowQuest()
    {
        // A null sprite with isQuest false; SetQuestAnimation decides what that shows.
        ShowQuestCompletePanel(null, false);
    }

    public void ShowQuestCompletePanel(Sprite spriteToShow, bool isQuest)
    {
        questCompletePanel.SetQuestAnimation(spriteToShow, isQuest);
    }
    
    /// <summary>
    /// Both copies of the name text are kept identical.
    /// </summary>
    public void SetBuildingText(string newName)
    {
        buildingNameText.text = newName;
        buildingNameText2.text = newName;
    }

    public void ShrinkBuildingName()
    {
        buildingNameUIPanel.Shrink();
    }

    public void PulseBuildingName()
    {
        buildingNameUIPanel.Pulse();
    }

    public void SetRightArrowToPulse()
    {
        rightArrowUnlockable.IfUnlockedSetToPulse();
    }

    public override void UpdatePanel()
    {
        BuildingEntity newBuilding = GetActiveBuilding();
        SetBuildingText(newBuilding.GetEntityName());

        cityNameText.text = GetBuildingManager().GetActiveCity().GetCityName();
        cityNameText2.text = GetBuildingManager().GetActiveCity().GetCityName();

        if (newBuilding.GetPreviousBuilding() != null)
        {
            // Going back is allowed only when a previous building exists and is completed.
            if(newBuilding.GetPreviousBuilding().IsBuildingCompleted())
            {
                leftArrow.interactable = true;
            }
            else
            {
                leftArrow.interactable = false;
            }
        }
        else
        {
            leftArrow.interactable = false;
        }
        if (newBuilding.GetNextBuilding() != null)
        {
            // Going forward depends on the active building being completed, not the next one.
            if (GetActiveBuilding().IsBuildingCompleted())
            {
                rightArrow.interactable = true;
            }
            else
            {
                rightArrow.interactable = false;
            }
        }
        else
        {
            rightArrow.interactable = false;
        }

        CheckUnlockableButtons();
    }

    public void CheckUnlockableButtons()
    {
        // Every button re-checks its unlocked state before the toggles below read IsUnlocked.
        dailyButton.CheckButton();
        questButton.CheckButton();
        tournamentButton.CheckButton();
        revolutionButton.CheckButton();
        achievementButton.CheckButton();
        travelButton.CheckButton();

        if (dailyButton.IsUnlocked())
        {
            if (GetUIManager().dailyRewardUI.IsDailyRewardAvailable())
            {
                dailyButton.IfUnlockedSetToPulse();
                dailyButton.SetToToggledState();
            }
            else
            {
                dailyButton.SetToUntoggledState();
            }
        }

        if (questButton.IsUnlocked())
        {
            if (GetQuestManager().IsQuestComplete())
            {
                questButton.IfUnlockedSetToPulse();
                questButton.SetToToggledState();
            }
            else
            {
                questButton.SetToUntoggledState();
            }
        }

        if (tournamentButton.IsUnlocked())
        {
            // Pulses both when no tournament is running, so one can be entered, and when the
            // running one is over.
            if (GetTournamentManager().GetActiveTournament() == null)
            {
                tournamentButton.IfUnlockedSetToPulse();
                tournamentButton.SetToToggledState();
            }
            else if (GetTournamentManager().IsTournamentOver())
            {
                tournamentButton.IfUnlockedSetToPulse();
                tournamentButton.SetToToggledState();
            }
            else
            {
                tournamentButton.SetToUntoggledState();
            }
        }
        

        // Not gated by IsUnlocked like the others; IfUnlockedSetToPulse still limits the pulse to
        // an unlocked button.
        if (GetAchievementManager().GetNumberOfUnclaimedAchievements() > 0)
        {
            achievementButton.IfUnlockedSetToPulse();
            achievementButton.SetToToggledState();
        }
        else
        {
            achievementButton.SetToUntoggledState();
        }
    }
}
