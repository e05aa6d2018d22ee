/*
 * Switches between full-screen UI panels and keeps the shared HUD parts in step with them. Most
 * Show methods prepare their panel and call SetActivePanel. It hides all panels, remembers the old
 * one when it is returnable, shows the new one plus the currency and core bars its flags ask for,
 * then refreshes it. PressReturnButton goes back to the remembered panel or to the current game
 * entity. A coroutine loop started in InitializeManager checks every frame for pending pop-ups in
 * priority order: offline gold, then announcement, then revolution confirm. It shows one only when
 * the active panel allows interruption and no tutorial is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Manager
{
    /// <summary>
    /// HidePanels hides exactly these panels; HideEverything hides the core and currency bars as
    /// well.
    /// </summary>
    public UIClass[] allUI;
    public UIClass activeUI;
    /// <summary>
    /// The screen PressReturnButton returns to; null when the previous screen was not returnable.
    /// </summary>
    public UIClass lastUI;

    public BuildingUI buildingUI;
    public CoreUI coreUI;
    public CombatUI combatUI;
    public ConfirmUI confirmUI;
    public ChoiceUI choiceUI;
    public FastTravelUI fastTravelUI;
    public RevolutionUI revolutionUI;
    public ItemUI itemUI;
    public QuestUI questUI;
    public EntourageUI entourageUI;
    public EntourageCharacterUI entourageCharacterUI;
    public CutsceneUI cutsceneUI;
    public GambleUI gambleUI;
    public OrcLootUI orcLootUI;
    public OptionsUI optionsUI;
    public ShopUI shopUI;
    public DailyRewardUI dailyRewardUI;
    public BuildingInfoUI buildingInfoUI;
    public ChestUI chestUI;
    public CurrencyUI currencyUI;
    public AdvertUI advertUI;
    public DragonUI dragonUI;
    public UIClass announcementUI;
    public PrestigeUI prestigeUI;
    public OfflineGoldUI offlineUI;
    public UnrestUI unrestUI;
    public RaidUI raidUI;
    public AchievementUI achievementUI;
    public ReviewUI reviewUI;
    public TournamentUI tournamentUI;
    public TutorialUI tutorialUI;
    public bool isTutorialActive;
    public CoinDisplayController coinDisplayController;
    public AnimatorOverrideController panelController;
    public AnimatorOverrideController panelAnimation;
    public FadeController fadeController;
    public Sprite[] itemPanels;
    public ButtonManager buttonManager;
    /// <summary>
    /// Set by SetRevolution and cleared by the pop-up loop once the confirm message is shown.
    /// </summary>
    bool showRevolution;
    /// <summary>
    /// Pop-up flags, where false means still pending. SetOfflineTime resets the announcement flag
    /// and ResetOfflineGoldShown resets the offline-gold flag.
    /// </summary>
    bool announcementShown;
    bool offlineGoldShown;

    private void Update()
    {
        // On Android, Unity reports the back button as KeyCode.Escape, so this handles it too.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            BackButton();
        }
    }

    private void BackButton()
    {
        if (activeUI != null)
        {
            // Quitting takes priority over closing; a panel with neither setting ignores the key.
            if (activeUI.DoesBackButtonCloseGame())
            {
                Application.Quit();
            }
            else if (activeUI.DoesBackButtonClosePanel())
            {
                activeUI.PressBackButtonClosePanel();
            }
        }
    }

    public void ToggleTutorial(bool state)
    {
        isTutorialActive = state;
        // Closing the tutorial hands over to the conversation manager; opening it only shows the
        // panel.
        if (!isTutorialActive)
        {
            tutorialUI.HideMainPanel();
            GetConversationManager().StartConversation();
        }
        else
        {
            tutorialUI.ShowMainPanel();
        }
    }

    public bool AllowInterruption()
    {       
        // activeUI must already be set, because its flag is read before the tutorial check.
        bool returnState = activeUI.allowInterruption;
        if (isTutorialActive)
        {
            return false;
        }
        return returnState;
    }

    public ButtonManager GetButtonManager()
    {
        return buttonManager;
    }

    public Sprite GetItemPanel(Rarity newRarity)
    {
        // Sprites are indexed by the enum's integer value, so itemPanels must follow Rarity's
        // order.
        return itemPanels[(int)newRarity];
    }

    public void PlayEmpowerObject()
    {
        fadeController.PlayEmpowerFade();
    }

    public void PlayTimeSpiral()
    {
        fadeController.PlayTimeTravelFade();
    }

    public void PressRevolutionPanel()
    {
        if (InRevolution())
        {
            ShowRevolutionUI();
        }
        else
        {
            ShowUnrestUI();
        }
    }

    public void SetRevolution()
    {
        showRevolution = true;
    }

    public override void SetOfflineTime(double amount)
    {
        // Any offline time, whatever the amount, marks the announcement as pending again.
        announcementShown = false;
    }

    IEnumerator ShowUIIEnumerator()
    {
        yield return new WaitForEndOfFrame();
        // With no offline gold, the pop-up is marked as shown so the loop skips it.
        if (GetCurrencyManager().GetOfflineGoldAmount() == 0)
        {
            offlineGoldShown = true;
        }
        StartCoroutine(ShowUIIEnumeratorCont());
    }

    public void ResetOfflineGoldShown()
    {
        offlineGoldShown = false;
    }

    IEnumerator ShowUIIEnumeratorCont()
    {
        yield return new WaitForEndOfFrame();
        // Only one pop-up is considered per frame, in priority order. A pending higher pop-up that
        // cannot interrupt holds back all lower ones until interruption is allowed.
        if (!offlineGoldShown)
        {
            if (AllowInterruption())
            {
                ShowOfflineGoldUI();
                offlineGoldShown = true;
            }
        }
        else if (!announcementShown)
        {
            if (AllowInterruption())
            {
                ShowAnnouncementUI();
                announcementShown = true;
            }
        }
        else if (showRevolution)
        {
            if (AllowInterruption())
            {
                ShowConfirmMessage(null, ConfirmUIID.EnterRevolution);
                showRevolution = false;
            }
        }
        // Restarts itself, so the check repeats every frame for as long as this object runs
        // coroutines.
        StartCoroutine(ShowUIIEnumeratorCont());
    }

    public void ShowCoinDisplay(string newText)
    {
        coinDisplayController.AddNewText(newText);
    }

    public void UpdateCurrency()
    {
        // Currency.SetCurrencyAmount calls this, so every stored amount change refreshes all of
        // these views.
        currencyUI.UpdatePanel();
        questUI.UpdateCurrencies();
        entourageUI.UpdateCurrencies();
        buildingUI.UpdateCurrency();
        combatUI.UpdateCurrencies();
        tournamentUI.UpdateCurrency();
    }

    public void HideEverything()
    {
        // Unlike HidePanels, this also hides the core and currency bars.
        coreUI.HideMainPanel();
        currencyUI.HideMainPanel();
        for (int i = 0; i < allUI.Length; i++)
        {
            allUI[i].HideMainPanel();
        }
    }

    public void HidePanels()
    {
        for (int i = 0; i < allUI.Length; i++)
        {
            allUI[i].HideMainPanel();
        }
    }

    public void SetActivePanel(UIClass newUI)
    {
        // Choosing the panel that is already active skips hiding and history, but still shows and
        // refreshes it again.
        if (activeUI != newUI)
        {
            HidePanels();
            // The outgoing panel becomes the return target only if it is returnable; otherwise the
            // history is cleared, and returning then goes to the game entity view.
            if(activeUI != null)
            {
                if (activeUI.returnable)
                {
                    lastUI = activeUI;
                }
                else
                {
                    lastUI = null;
                }
            }
            activeUI = newUI;
        }
        if (activeUI != null)
        {
            activeUI.ShowMainPanel();
            if (activeUI.showCurrency)
            {
                currencyUI.ShowMainPanel();
            }
            else
            {
                currencyUI.HideMainPanel();
            }
            // The revolution panel follows the new panel's showRev flag, apart from showCurrency.
            currencyUI.ShowRevolutionPanel(activeUI.showRev);
            if (activeUI.showCore)
            {
                coreUI.ShowMainPanel();
                coreUI.CheckUnlockableButtons();
            }
            else
            {
                coreUI.HideMainPanel();
            }
            UpdatePanels();
        }
    }

    public void ShowReviewUI()
    {
        SetActivePanel(reviewUI);
    }

    public void ShowAchievementUI()
    {
        SetActivePanel(achievementUI);
    }

    public void ShowRaidUI()
    {
        SetActivePanel(raidUI);
    }

    public void ShowOfflineGoldUI()
    {
        SetActivePanel(offlineUI);
    }

    public void ShowTournamentUI()
    {
        SetActivePanel(tournamentUI);
    }
    public void ShowAdvert(AdReward newAdReward)
    {
        // The reward is set before the switch, so the refresh inside SetActivePanel already shows
        // it.
        advertUI.ShowAdvertReward(newAdReward);
        SetActivePanel(advertUI);
    }

    public void ShowChestUI(RewardChest newRewardChest)
    {
        chestUI.SetActiveRewardChest(newRewardChest);
        SetActivePanel(chestUI);
    }

    public void ShowUnrestUI()
    {
        ShowTutorial("Unrest");
        SetActivePanel(unrestUI);
    }

    public void ShowPrestigeUI()
    {
        SetActivePanel(prestigeUI);
    }

    public void ShowAnnouncementUI()
    {
        SetActivePanel(announcementUI);
    }

    public void ShowDragonUI()
    {
        SetActivePanel(dragonUI);
    }

    public void ShowBuildingInfoUI()
    {
        SetActivePanel(buildingInfoUI);
    }

    public void ShowBuildingUI()
    {
        SetActivePanel(buildingUI);
    }

    public void ShowConfirmMessage(GameEntity gameEntityToShow, ConfirmUIID confirmID)
    {
        confirmUI.SetActiveEntity(gameEntityToShow, confirmID);
        SetActivePanel(confirmUI);
        // The upgrade tutorial appears only when an entity is given, can be afforded and is being
        // upgraded.
        if (gameEntityToShow != null)
        {
            if (gameEntityToShow.CanAfford())
            {
                if (confirmID == ConfirmUIID.UpgradeEntity)
                {
                    ShowTutorial("Upgrade");
                }
            }
        }
    }

    public void ShowCutsceneUI()
    {
        // Goes around SetActivePanel: lastUI stays as it was and UpdatePanels is not called for
        // the cutscene.
        HideEverything();
        activeUI = cutsceneUI;
        activeUI.ShowMainPanel();
    }

    public void ShowDailyRewardUI()
    {
        ShowTutorial("Daily");
        SetActivePanel(dailyRewardUI);
    }

    public void ShowShopUI(int panelNumber)
    {
        shopUI.SetPanel(panelNumber);
        ShowTutorial("Shop");
        SetActivePanel(shopUI);
    }

    public void ShowOptionsUI()
    {
        SetActivePanel(optionsUI);
    }

    public void ShowEntourageUI()
    {
        ShowTutorial("Entourage");
        SetActivePanel(entourageUI);
    }

    public void ShowEntourageCharacterUI()
    {
        SetActivePanel(entourageCharacterUI);
    }

    public void ShowChoiceUI()
    {
        SetActivePanel(choiceUI);
    }

    public void ShowOrcLootUI()
    {
        SetActivePanel(orcLootUI);
    }

    public void ShowRevolutionUI()
    {
        ShowTutorial("Revolution");
        SetActivePanel(revolutionUI);
    }

    public void ShowItemUI()
    {
        ShowTutorial("Items");
        SetActivePanel(itemUI);
    }

    public void ShowQuestUI()
    {
        ShowTutorial("Quest");
        SetActivePanel(questUI);
    }

    public void ShowFastTravelUI()
    {
        ShowTutorial("FastTravel");
        SetActivePanel(fastTravelUI);
    }

    public void ShowGamblePanel()
    {
        // Rebuilt from the active building's gambling base amount each time it opens.
        gambleUI.RebuildPanel(GetActiveBuilding().GetGamblingBaseAmount());
        SetActivePanel(gambleUI);
    }

    public void ShowEntourageCharacterUI(Entourage newEntourage)
    {
        entourageCharacterUI.SetActiveEntourage(newEntourage);
        SetActivePanel(entourageCharacterUI);
    }

    public void UpdatePanels()
    {
        if (activeUI != null)
        {
            activeUI.UpdatePanel();
        }
    }

    public void FinalInitialize()
    {
        HideEverything();
    }

    public override void InitializeManager()
    {
        // Hidden directly and not through ToggleTutorial, so no conversation starts.
        tutorialUI.HideMainPanel();
        // The starting panel is chosen and refreshed before any panel's Initialize runs.
        MoveToGameEntity();
        for (int i = 0; i < allUI.Length; i++)
        {
            allUI[i].Initialize();
        }
        StartCoroutine(ShowUIIEnumerator());
    }

    public void PressReturnButton()
    {
        // Returning uses up the history, so a second return goes to the game entity view.
        if (lastUI != null)
        {
            SetActivePanel(lastUI);
            lastUI = null;
        }
        else
        {
            MoveToGameEntity();
        }
    }

    public void SetMovingToGameEntity()
    {
        // Switches to the building panel only when interruption is allowed, but hides its
        // sub-panels in every case.
        if (AllowInterruption())
        {
            SetActivePanel(buildingUI);
        }
        buildingUI.HideAllPanels();

    }

    public void MoveToGameEntity()
    {
        // The combat panel appears only when a combat encounter is the active building and no
        // revolution is running; every other case shows the building panel.
        if (GetBuildingManager().GetActiveCombatEncounter() != null)
        {
            if (GetBuildingManager().IsActiveBuildingCombatEncounter())
            {
                if (InRevolution())
                {
                    SetActivePanel(buildingUI);
                }
                else
                {
                    ShowTutorial("Combat");
                    SetActivePanel(combatUI);
                }
            }
            else
            {
                SetActivePanel(buildingUI);
            }
        }
        else
        {
            SetActivePanel(buildingUI);
        }
        
    }
}
