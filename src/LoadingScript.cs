/*
 * Drives the loading screen. On Awake it fires the black screen's fade-out trigger and runs a
 * coroutine that steps a progress bar and its label through fixed percentages after fixed delays.
 * These values are timed and are not read from the load itself; the asynchronous load of the
 * "Main" scene begins at the 60% step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScript : GameClass
{
    public Animator blackScreen;
    public ProgressBar progressBar;

    public Text progressText;

    private void Awake()
    {
        PlayLoadingFade();
    }


    public void PlayLoadingFade()
    {
        blackScreen.SetTrigger("FadeOut");
        StartCoroutine(StartIEnumerator());

    }

    IEnumerator StartIEnumerator()
    {
        progressBar.UpdateProgressBar(0.1f, 1);
        progressText.text = "10%";
        yield return new WaitForSeconds(0.8f);
        progressBar.UpdateProgressBar(0.3f, 1);
        progressText.text = "30%";
        yield return new WaitForSeconds(0.5f);
        progressBar.UpdateProgressBar(0.4f, 1);
        progressText.text = "40%";
        yield return new WaitForSeconds(0.4f);
        progressBar.UpdateProgressBar(0.6f, 1);
        progressText.text = "60%";
        SceneManager.LoadSceneAsync("Main");
        yield return new WaitForSeconds(0.5f);
        progressBar.UpdateProgressBar(0.8f, 1);
        progressText.text = "80%";

    }


}
