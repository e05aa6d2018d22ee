/*
 * Pressing the button wipes all saved preferences and restarts from the Loading scene.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetVariables : GameClass
{
    public void PressButton()
    {
        P31Prefs.removeAll();
        SceneManager.LoadScene("Loading");
    }
}
