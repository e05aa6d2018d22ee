/*
 * Opens the game's store page for rating and saves the current version number under
 * "VersionNumberRate".
 */
using UnityEngine;

public class PressRateButton : GameClass
{
    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravatro.idleempires");
        GetSaveManager().SaveDataString("VersionNumberRate", GetGameManager().versionNumber);
    }
}
