/*
 * Runs full-screen transitions. Each public method hides the UI, shows the black screen, triggers
 * its "FadeIn" animation and starts a timed coroutine that fades back out and hides the screen
 * again. The empower and time-travel sequences play their own "Spiral" animation in the middle,
 * and only the empower sequence returns the view to the game entity at the end. Nothing stops an
 * earlier sequence, so starting a second one while the first runs leaves both coroutines driving
 * the same black screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeController : GameClass
{
    public Animator blackScreen;
    public Animator kingSpiral;
    public Animator empowerStar;

	public void PlayEmpowerFade()
    {
        GetUIManager().HideEverything();
        blackScreen.gameObject.SetActive(true);
        blackScreen.SetTrigger("FadeIn");
        StartCoroutine(EmpowerIEnumerator());
    }

    /// <summary>
    /// Timeline: fade-in, spiral at 1 s, fade-out at 4 s, screen hidden at 5 s, then
    /// MoveToGameEntity.
    /// </summary>
    IEnumerator EmpowerIEnumerator()
    {
        yield return new WaitForSeconds(1.0f);
        empowerStar.SetTrigger("Spiral");
        yield return new WaitForSeconds(3.0f);
        blackScreen.SetTrigger("FadeOut");
        yield return new WaitForSeconds(1.0f);
        blackScreen.gameObject.SetActive(false);
        GetUIManager().MoveToGameEntity();
    }

    public void PlayTimeTravelFade()
    {
        GetUIManager().HideEverything();
        blackScreen.gameObject.SetActive(true);
        blackScreen.SetTrigger("FadeIn");
        StartCoroutine(TimeTravelIEnumerator());
    }

    IEnumerator TimeTravelIEnumerator()
    {
        yield return new WaitForSeconds(1.0f);
        kingSpiral.SetTrigger("Spiral");
        yield return new WaitForSeconds(3.0f);
        blackScreen.SetTrigger("FadeOut");
        yield return new WaitForSeconds(1.0f);
        blackScreen.gameObject.SetActive(false);
    }

    public void PlayFadeToBlack()
    {
        GetUIManager().HideEverything();
        blackScreen.gameObject.SetActive(true);
        blackScreen.SetTrigger("FadeIn");
        StartCoroutine(FadeToBlackIEnumerator());
    }

    IEnumerator FadeToBlackIEnumerator()
    {
        // Two one-second waits keep the screen black for 2 s before the fade-out, so the whole
        // sequence takes 3 s.
        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(1.0f);
        blackScreen.SetTrigger("FadeOut");
        yield return new WaitForSeconds(1.0f);
        blackScreen.gameObject.SetActive(false);
    }
}
