using System;
using UnityEngine;

public class GameClass : MonoBehaviour 
{
    // GameManager Functions
    public GameManager GetGameManager() { return GameManager.gameManager; }
    public SoundManager GetSoundManager() { return GetGameManager().soundManager; }
    public BuildingManager GetBuildingManager() { return GetGameManager().buildingManager; }
    public ResearchManager GetResearchManager() { return GetGameManager().researchManager; }
    public SaveManager GetSaveManager() { return GetGameManager().saveManager; }
    public UIManager GetUIManager() { return GetGameManager().uiManager; }
    public CameraManager GetCameraManager() { return GetGameManager().cameraManager; }
    public TournamentManager GetTournamentManager() { return GetGameManager().tournamentManager; }
    public EntourageManager GetEntourageManager() { return GetGameManager().entourageManager; }
    public CombatManager GetCombatManager() { return GetGameManager().combatManager; }
    public IAPManager GetIAPManager() { return GetGameManager().iapManager; }
    public SpellManager GetSpellManager() { return GetGameManager().spellManager; }
    public SwipeManager GetSwipeManager() { return GetGameManager().swipeManager; }
    public CinematicManager GetCinematicManager() { return GetGameManager().cinematicManager; }
    public TutorialTextManager GetTutorialTextManager() { return GetGameManager().tutorialTextManager; }
    public ConversationManager GetConversationManager() { return GetGameManager().conversationManager; }
    public BuildingEntity GetActiveBuilding() { return GetBuildingManager().GetActiveBuildingFromManager(); }
    public City GetActiveCity() { return GetBuildingManager().GetActiveCityFromManager(); }


    public CurrencyManager GetCurrencyManager() { return GetGameManager().currencyManager; }
    public AchievementManager GetAchievementManager() { return GetGameManager().achievementManager; }
    public AdvertManager GetAdvertManager() { return GetGameManager().advertManager; }
    public QuestManager GetQuestManager() { return GetGameManager().questManager; }
    public Sprite GetResourceIcon(ResourceID resourceID) { return GetCurrencyManager().FindResourceIcon(resourceID); }
    public double GetBonus(BonusID bonusID) { return GetResearchManager().GetBonusAmount(bonusID); }

    /// <summary>
    /// Show the tutorial with the name
    /// </summary>
    /// <param name="name"></param>
    public virtual void ShowTutorial(string name)
    {
        GetConversationManager().ShowTutorial(name);
    }

    /// <summary>
    /// Add to our app's score value and also any relevant tournaments
    /// </summary>
    /// <param name="amount"></param>
    public void IncreaseScore(double amount)
    {
        GetCurrencyManager().GetScore().AddCurrencyAmount(amount);

        // Report the new score to GPGS
#if UNITY_ANDROID
        GetAchievementManager().ReportScoreLeaderboard();
#endif

        double newScore = GetCurrencyManager().GetScore().GetCurrencyAmount();

        if (GetTournamentManager().TournamentActive() && !GetTournamentManager().IsTournamentOver())
        {
            if (newScore > GetCurrencyManager().GetTournamentScore(4).GetCurrencyAmount())
            { 
                GetCurrencyManager().GetTournamentScore(4).SetCurrencyAmount(newScore);
            }
        }

        if (newScore > GetCurrencyManager().GetHighScore().GetCurrencyAmount())
        {
            GetCurrencyManager().GetHighScore().SetCurrencyAmount(newScore);
        }
    }

    /// <summary>
    /// Returns whether the player is in revolution or not
    /// </summary>
    public bool InRevolution()
    {
        if (GetCurrencyManager().IsMaxUnrest()) { return true; }
        else { return false; }
    }

    /// <summary>
    /// Returns true if the passed in as a cost can be afforded
    /// </summary>
    public bool CanAfford(ResourceID resourceType, double costToCheck, GameEntity costEntity = null)
    {
        switch (resourceType)
        {
            case ResourceID.None:
                return true;
            case ResourceID.Gems:
                if (GetCurrencyManager().GetGems().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.Gold:
                if (GetCurrencyManager().GetGold().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.PrestigePoints:
                if (GetCurrencyManager().GetPrestigePoints().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.GambleTokens:
                if (GetCurrencyManager().GetGambleTokens().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.RequiresEntity:
                if (costEntity != null && costEntity.IsUnlocked()) { return true; }
                break;
            case ResourceID.Day:
                if (GetGameManager().GetClaimedDayForDailyRewards() < GetGameManager().GetCurrentDayForDailyRewards() 
                    && GetGameManager().GetCurrentDayForDailyRewards() == costToCheck)
                { return true; }
                break;
            case ResourceID.PowerCrystals:
                if (GetCurrencyManager().GetPowerCrystals().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.VillagerLevel:
                if (GetCurrencyManager().GetVillagerLevel().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.CityComplete:
                if (GetCurrencyManager().GetCityCompleteNumber().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            case ResourceID.TotalRaidNumber:
                if (GetCurrencyManager().GetTotalRaidNumber().GetCurrencyAmount() >= costToCheck) { return true; }
                break;
            default:
                Debug.Log(resourceType + " Should not be used as a currency");
                break;
        }

        return false;
    }

    /// <summary>
    /// Applies the chosen cost 
    /// </summary>
    public bool ApplyCost(ResourceID resourceType, double costToDeduct, GameEntity costEntity = null)
    {
        if (CanAfford(resourceType, costToDeduct, costEntity))
        {
            switch (resourceType)
            {
                case ResourceID.None:
                    return true;
                case ResourceID.Gems:
                    GetCurrencyManager().GetGems().AddCurrencyAmount(-costToDeduct);
                    return true;
                case ResourceID.Gold:
                    GetCurrencyManager().GetGold().AddCurrencyAmount(-costToDeduct);
                    return true;
                case ResourceID.PrestigePoints:
                    GetCurrencyManager().GetPrestigePoints().AddCurrencyAmount(-costToDeduct);
                    return true;
                case ResourceID.GambleTokens:
                    GetCurrencyManager().GetGambleTokens().AddCurrencyAmount(-costToDeduct);
                    return true;
                case ResourceID.Reset:
                    return true;
                case ResourceID.Day:
                    GetGameManager().SetClaimedDayForDailyRewards(GetGameManager().GetCurrentDayForDailyRewards());
                    return true;
                case ResourceID.RequiresEntity:
                    return true;
                case ResourceID.PowerCrystals:
                    GetCurrencyManager().GetPowerCrystals().AddCurrencyAmount(-costToDeduct);
                    return true;
                case ResourceID.VillagerLevel:
                    return true;
                case ResourceID.TotalRaidNumber:
                    return true;
                case ResourceID.CityComplete:
                    return true;
                default:
                    Debug.Log(resourceType + " Should not be used as a currency");
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// return the bonus of the modifier by the amount
    /// </summary>
    /// <param name="numberToCheck"></param>
    /// <param name="newModifier"></param>
    public double GetModifier(int numberToCheck, float newModifier)
    {
        double result = 1;
        for (int i = 1; i < numberToCheck; i++)
        {
            result *= newModifier;
        }

        return result;
    }

    /// <summary>
    /// Converts the int to a string of time 
    /// </summary>
    public string ConvertIntToTime(int time, bool showSeconds)
    {
        return GetGameManager().ConvertIntToTimeManager(time, showSeconds);
    }

    /// <summary>
    /// Checks the number for decimal places needed
    /// </summary>
    private string GetDecimalPoints(int number)
    {
        if (number < 10) { return "N1"; }
        return "N0";
    }

    /// <summary>
    /// Converts decimal numbers into whole number with suffix of 1000 
    /// </summary>
    public string ConvertNumberToNiceNumber(double newNumber)
    {
        return ConvertNumberToNiceNumber(newNumber, false);
    }

    /// <summary>
    /// Converts decimal numbers into whole number with suffix of 1000 
    /// </summary>
    public string ConvertNumberToNiceNumber(double newNumber, bool roundDown) 
    {
        string returnString = String.Empty;
        bool isNeg = false;

        if (newNumber < 0)
        {
            newNumber *= -1;
            isNeg = true;
        }

        double tempNumber = 0;

        if(newNumber >= 1E+72) 
        { tempNumber = newNumber / 1E+72; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Trev"; } 
        else if(newNumber >= 1E+69) { tempNumber = newNumber / 1E+69; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Duov"; }
        else if (newNumber >= 1E+66) { tempNumber = newNumber / 1E+66; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Unvi"; }
        else if (newNumber >= 1E+63) { tempNumber = newNumber / 1E+63; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Vigi"; }
        else if (newNumber >= 1E+60) { tempNumber = newNumber / 1E+60; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Nove"; }
        else if (newNumber >= 1E+57) { tempNumber = newNumber / 1E+57; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Octo"; }
        else if (newNumber >= 1E+54) { tempNumber = newNumber / 1E+54; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Septe"; }
        else if (newNumber >= 1E+51) { tempNumber = newNumber / 1E+51; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Sede"; }
        else if (newNumber >= 1E+48) { tempNumber = newNumber / 1E+48; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Quind"; }
        else if (newNumber >= 1E+45) { tempNumber = newNumber / 1E+45; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Quat"; }
        else if (newNumber >= 1E+42) { tempNumber = newNumber / 1E+42; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Tred"; }
        else if (newNumber >= 1E+39) { tempNumber = newNumber / 1E+39; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Duo"; }
        else if (newNumber >= 1E+36) { tempNumber = newNumber / 1E+36; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Unde"; }
        else if (newNumber >= 1E+33) { tempNumber = newNumber / 1E+33; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Dec"; }
        else if (newNumber >= 1E+30) { tempNumber = newNumber / 1E+30; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Non"; }
        else if (newNumber >= 1E+27) { tempNumber = newNumber / 1E+27; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Oct"; }
        else if (newNumber >= 1E+24) { tempNumber = newNumber / 1E+24; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Sept"; }
        else if (newNumber >= 1E+21) { tempNumber = newNumber / 1E+21; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Sext"; }
        else if (newNumber >= 1E+18) { tempNumber = newNumber / 1E+18; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Quint"; }
        else if (newNumber >= 1E+15) { tempNumber = newNumber / 1E+15; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Quad"; }
        else if (newNumber >= 1E+12) { tempNumber = newNumber / 1E+12; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Trill"; }
        else if (newNumber >= 1E+09) { tempNumber = newNumber / 1E+09; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Bill"; }
        else if (newNumber >= 1E+06) { tempNumber = newNumber / 1E+06; returnString = RoundDown(tempNumber, roundDown).ToString(GetDecimalPoints((int)tempNumber)); returnString += " Mill"; }
        else 
        {
            returnString = Math.Floor(newNumber).ToString("N0");
        }

        if (isNeg == true) { returnString = "-" + returnString; }
        return returnString;
    }

    /// <summary>
    /// Rounds a number decimal down
    /// </summary>
    public double RoundDown(double number, bool roundDown)
    {
        if (roundDown)
        {
            int decimalPlace = 1;
            return Math.Floor(number * Math.Pow(10, decimalPlace)) / Math.Pow(10, decimalPlace);
        }
        return number;
    }

    public string AddOrdinal(int num)
    {
        if (num <= 0) { return num.ToString(); }

        switch ((num % 100))
        {
            case 11:
            case 12:
            case 13:
                return num + "th";
        }

        switch ((num % 10))
        {
            case 1: return num + "st";
            case 2: return num + "nd";
            case 3: return num + "rd";
            default: return num + "th";
        }
    }
}
