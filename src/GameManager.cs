using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// Manages Core Game
/// </summary>
public class GameManager : Manager
{
    public string versionNumber;
    /// <summary>
    /// Static reference to itself
    /// </summary>
    public static GameManager gameManager;

    public BuildingManager buildingManager;
    public SaveManager saveManager;
    public UIManager uiManager;
    public CameraManager cameraManager;
    public EntourageManager entourageManager;
    public CombatManager combatManager;
    public ResearchManager researchManager;
    public ConversationManager conversationManager;
    public IAPManager iapManager;
    public CurrencyManager currencyManager;
    public AchievementManager achievementManager;
    public QuestManager questManager;
    public AdvertManager advertManager;
    public SpellManager spellManager;
    public SoundManager soundManager;
    public SwipeManager swipeManager;
    public CinematicManager cinematicManager;
    public TutorialTextManager tutorialTextManager;
    public TournamentManager tournamentManager;

    public GameEntity[] revolutionEntities;

    private bool initialized = false;

    public void ResetRevolutionOptions()
    {
        for (int i = 0; i < revolutionEntities.Length; i++)
        {
            revolutionEntities[i].ResetEntity();
        }
    }
    /// <summary>
    /// Sets static reference to itself
    /// </summary>
    void Awake() { gameManager = this; }

    void Start()
    {
        Initialize();
        StartCoroutine(CoreIEnumerator());
    }

	/// <summary>
	/// Is initialized
	/// </summary>
	/// <returns></returns>
	public bool IsInitialized()
	{
		return initialized;
	}

    public bool AreSwipesSwitchedOn()
    {
        if (GetSaveManager().GetSaveData("MasterSwipesOn") == 0) 
        { 
            return true; 
        }
        return false;
    }

    public void ToggleSwipes()
    {
        if (AreSwipesSwitchedOn())
        {
            SwitchSwipesOff();
        }
        else
        {
            SwitchSwipesOn();
        }
    }

    public void SwitchSwipesOn()
    {
        GetSaveManager().SaveData("MasterSwipesOn", 0);
    }

    public void SwitchSwipesOff()
    {
        GetSaveManager().SaveData("MasterSwipesOn", 1);
    }
    /// <summary>
    /// This method is the core enumerator loop
    /// </summary>
    private IEnumerator CoreIEnumerator()
    {
        // Call the ui action per second and the manager action per second 
        GetUIManager().ActionPerSecond();
        GetAdvertManager().ActionPerSecond();
        GetCurrencyManager().ActionPerSecond();
        GetEntourageManager().ActionPerSecond();

        MarkOffline();

        yield return new WaitForSeconds(1.0f);
        StartCoroutine(CoreIEnumerator());
    }

    public override void ActionPerSecond()
    {
        MarkOffline();
    }

    /// <summary>
    /// Check to see if any achievements have been completed
    /// </summary>
    public override void CheckForAchievements()
    {
        GetBuildingManager().CheckForAchievements();
        GetResearchManager().CheckForAchievements();
        GetSpellManager().CheckForAchievements();
    }

    /// <summary>
    /// Resets the game
    /// </summary>
    public void PressResetButton()
    {
        if (GetConversationManager().AreCutscenesSwitchedOn())
        {
            GetCinematicManager().StartResetCinematic();
        }
        else
        {
            ResetGame();
        }
    }

    /// <summary>
    /// Resets the game
    /// </summary>
    public void ResetGame()
    {
        // reset city first
        GetBuildingManager().MoveToBuilding(EntityID.BuildingTimeWarpPortal, true, true);

        GetCurrencyManager().ResetManager();
        GetBuildingManager().ResetManager();
        GetResearchManager().ResetManager();
        GetCombatManager().ResetManager();
        GetSpellManager().ResetManager();
        GetSoundManager().ResetManager();
        GetEntourageManager().ResetManager();
        GetQuestManager().ResetManager();

        ResetRevolutionOptions();

        GetAchievementManager().IncreaseAchievementValue(EntityID.AchievementRevolutionCount, 1);
        
        ShowTutorial("Reset");
    }

    /// <summary>
    /// Initialize before the game starts
    /// </summary>
    public void Initialize()
    {
        // Set the target frame rate to the max fps this should prevent devices that auto to 60fps from being locked at 30fps
        Application.targetFrameRate = 60;

        // Initialize managers
        GetResearchManager().InitializeManager();
        GetBuildingManager().InitializeManager();
        GetCombatManager().InitializeManager();
        GetEntourageManager().InitializeManager();
        GetTournamentManager().InitializeManager();
        GetCurrencyManager().InitializeManager();
        GetQuestManager().InitializeManager();

        GetBuildingManager().CalculateDominationAmount();

        // Initialize the Conversation Manager Before the UI Manager (Conversation manager should help with the tutorial etc)
        GetConversationManager().InitializeManager();

        GetAdvertManager().InitializeManager();

#if UNITY_ANDROID
        GetAchievementManager().InitializeManager();
#endif

        GetSwipeManager().InitializeManager();
        DailyRewardCheck();

        // call the ui manager at the end of initialization
        GetUIManager().InitializeManager();

        GetSoundManager().InitializeManager();
        GetCinematicManager().InitializeManager();
        GetTutorialTextManager().InitializeManager();

        if (GetCurrencyManager().GetPrestigeNumber().GetCurrencyAmount() == 1 & GetBuildingManager().FindBuildingById(EntityID.BuildingRedAlien).ShouldPlayBuildingCutscene())
        {
            GetBuildingManager().MoveToBuilding(EntityID.BuildingTimeWarpPortal, true, true);
        }
        else
        {
            GetBuildingManager().MoveToBuilding(EntityID.BuildingCottage, true, true);
        }

        bool initializeTournament = false;
        if (GetSaveManager().GetSaveData("Initial") == 0)
        {
            initializeTournament = true;
            GetSaveManager().SaveData("Initial", 1);
            GetCurrencyManager().GetDragonTokens().SetCurrencyAmount(1);
            GetCurrencyManager().GetGems().AddCurrencyAmount(100);
            GetCurrencyManager().GetCommonChests().SetCurrencyAmount(1);

            GetCinematicManager().StartIntroCinematic();
        }


        if (InRevolution()) { GetEntourageManager().EnterRevolution(); }

        CalculateTimeOffline(initializeTournament);
        DailyRefresh();

        initialized = true;

        // Check For Achievements
        CheckForAchievements();

        GetUIManager().FinalInitialize();
    }


    public void EnterRevolution()
    {
        GetEntourageManager().EnterRevolution();
        GetUIManager().SetRevolution();

        GetConversationManager().StartConversation();
    }

    public void LeaveRevolution()
    {
        GetEntourageManager().LeaveRevolution();
        // advance revolution number
        GetCurrencyManager().GetRevolutionNumber().AddCurrencyAmount(1);
        GetUIManager().MoveToGameEntity();

        // Start the revolution conversation
        GetConversationManager().StartConversation();
    }

    /// <summary>
    /// Saves the date of the daily in the save file but also returns whether the date isn't the same so can do a daily refresh
    /// </summary>
    public void DailyRefresh()
    {
        if (CanDailyRefresh())
        {
            GetSaveManager().SaveDataString("LastDaily", DateTime.Now.Date.ToBinary().ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Get the amount of time until next day/tournament ends
    /// </summary>
    public int GetTimeToNextRefresh()
    {
        // calculate the time to the next day (used for tournaments)
        DateTime now = DateTime.Now;
        int timeTillMidnight = ((23 - now.Hour) * 3600) + ((59 - now.Minute) * 60) + (60 - now.Second);
        return timeTillMidnight;
    }

    /// <summary>
    /// Checks the player's save to see if they are refreshable
    /// </summary>
    public bool CanDailyRefresh()
    {
        if (GetSaveManager().GetSaveDataString("LastDaily") == String.Empty) { return true; }

        long lastDailyBinary = Convert.ToInt64(GetSaveManager().GetSaveDataString("LastDaily"), CultureInfo.InvariantCulture);
        DateTime lastDaily = DateTime.FromBinary(lastDailyBinary);

        if (lastDaily.Date != DateTime.Now.Date) { return true; }

        return false;
    }

    public void DailyRewardCheck()
    {
        string lastPlayedString = GetSaveManager().GetSaveDataString("DailyRewardDate");

        if (lastPlayedString != String.Empty)
        {
            DateTime lastPlayedDate = Convert.ToDateTime(lastPlayedString, CultureInfo.InvariantCulture);


            DateTime now = DateTime.Now;

            TimeSpan difference = now.Subtract(lastPlayedDate);

            if (difference.Days == 1)
            {
                string stringDate = Convert.ToString(now, CultureInfo.InvariantCulture);
                GetSaveManager().SaveDataString("DailyRewardDate", stringDate);
                SetCurrentDayForDailyRewards(GetCurrentDayForDailyRewards() + 1);

                if (GetCurrentDayForDailyRewards() == 8)
                {
                    SetCurrentDayForDailyRewards(1);
                    SetClaimedDayForDailyRewards(0);
                }
            }
            else if (difference.Days > 1)
            {
                string stringDate = Convert.ToString(now, CultureInfo.InvariantCulture);
                GetSaveManager().SaveDataString("DailyRewardDate", stringDate);
                SetCurrentDayForDailyRewards(1);
                SetClaimedDayForDailyRewards(0);
            }
        }
        else
        {
            string stringDate = Convert.ToString(System.DateTime.Now, CultureInfo.InvariantCulture);
            GetSaveManager().SaveDataString("DailyRewardDate", stringDate);
            SetCurrentDayForDailyRewards(1);
            SetClaimedDayForDailyRewards(0);
        }
    }

    public double GetTimeTillNextDay()
    {
        DateTime now = DateTime.Now;
        DateTime tomorrow = now.AddDays(1).Date;

        double secondsRemaining = (tomorrow - now).TotalSeconds;
        return secondsRemaining;
    }

    public void SetCurrentDayForDailyRewards(int amount)
    {
        GetSaveManager().SaveData("DailyRewardNumber", amount);
    }

    public int GetCurrentDayForDailyRewards()
    {
        return GetSaveManager().GetSaveData("DailyRewardNumber");
    }

    public int GetClaimedDayForDailyRewards()
    {
        return GetSaveManager().GetSaveData("DailyClaimNumber");
    }

    public void SetClaimedDayForDailyRewards(int amount)
    {
        GetSaveManager().SaveData("DailyClaimNumber", amount);
    }

    /// <summary>
    /// Converts an int to a string of time
    /// </summary>
    /// <param name="intToConvert"></param>
    public string ConvertIntToTimeManager(int intToConvert, bool showSeconds)
    {
        if (intToConvert <= 0) { return "---"; }

        TimeSpan timeConvert = TimeSpan.FromSeconds(intToConvert);
        string timeString = string.Empty;
        if (timeConvert.Days > 0) { timeString = timeConvert.Days + "d"; }
        if (timeConvert.Hours > 0) { timeString += timeConvert.Hours + "h"; }
        if (timeConvert.Minutes > 0) { timeString += timeConvert.Minutes + "m"; }
        if (showSeconds && timeConvert.Seconds > 0) { timeString += timeConvert.Seconds + "s"; }

        return timeString;
    }

    /// <summary>
    /// Marks the file with the DateTime when the game was last played
    /// </summary>
    public void MarkOffline()
    {
        GameManager.gameManager.saveManager.SaveDataString("OfflineTime", DateTime.Now.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    void OnApplicationPause(bool isPaused)
    {
        if (!isPaused && IsInitialized())
        {
            CalculateTimeOffline(false);
            DailyRewardCheck();
        }
    }

    /// <summary>
    /// Loads the time last played and adjusts the remaining time in the tournament as a result
    /// </summary>
    public void CalculateTimeOffline(bool firstTime)
    {
        if (firstTime == false)
        { 
            // how long they have been offline for
            double amount = GetOfflineTime("OfflineTime");

            // Adjust the tournament for offline time because it uses a lot of values but doesn't offline calculate them
            GetTournamentManager().AdjustTournamentForOfflineTime(amount);

            if (amount >= 60f)
            {
                GetCurrencyManager().SetOfflineTime(amount);
                GetUIManager().ResetOfflineGoldShown();
            }
        }

        MarkOffline();
    }

    public double GetOfflineTime(string offlineName)
    {
        DateTime now = DateTime.Now;

        double total = 0;
        // calculate time offline (convert to seconds and return this value, to be used elsewhere)
        if (GetSaveManager().GetSaveDataString(offlineName) != String.Empty)
        {
            long lastOnlineBinary = Convert.ToInt64(GetSaveManager().GetSaveDataString(offlineName), CultureInfo.InvariantCulture);
            DateTime lastOnline = DateTime.FromBinary(lastOnlineBinary);
            TimeSpan interval = now.Subtract(lastOnline);

            double returnValue = interval.TotalSeconds;

            // Cap the value to one week
	        if (returnValue > 60 * 60 * 24 * 7) { returnValue = 60 * 60 * 24 * 7; }

            total = returnValue;
        }

        GetSaveManager().SaveDataString(offlineName, String.Empty);

        return total;
    }
}
