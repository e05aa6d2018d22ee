/*
 * Runs cutscenes as a chain of timed steps. StartCinematic stops any conversation, enters
 * cinematic mode, shows the actors, applies the cinematic's initial state and starts
 * CinematicIEnumerator. That coroutine skips locked states, performs one state, waits the time it
 * returns and starts itself again for the next index. StopCinematicMode ends the chain and calls
 * the cinematic's OnFinish. Speak sets the speaker, the text and the bubble side, then runs a
 * timed fade; Update keeps the text anchored beside the speaker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CinematicManager : Manager 
{
	public Cinematic introCinematic;
    public Cinematic resetCinematic;


	/// <summary>
	/// Actors are looked up by conversationID; FindCinematicEntity returns the first match, or null
	/// when none matches.
	/// </summary>
	public CinematicEntity[] cinematicEntities;

    //Cutscene Stuff
    bool cinematicMode;
    Cinematic activeCinematic;
	int cinematicProgress;

	//SPEECH STUFF
	public Animator speechBubbleAnimator;
	public Animator mainTextAnimator;
	public Text mainText;
	public RectTransform mainTextAnchor;
	public CinematicEntity activeCinematicEntity;
	public Sprite rightImage;
	public Sprite leftImage;
	public Image speechBubble;
	Coroutine speechCoroutine;

    public override void InitializeManager()
	{
        ShowCinematicEntities(false);
	}

    public void ShowCinematicEntities(bool state)
    {
        for (int i = 0; i < cinematicEntities.Length; i++) 
        {
            cinematicEntities[i].gameObject.SetActive(state);
        }
    }

    public void ChangeCinematicMode(bool state)
    {
        cinematicMode = state;
    }

    public bool InCinematicMode()
    {
        return cinematicMode;
    }

	public CinematicEntity FindCinematicEntity(CinematicEntityID entityID)
	{
        for (int i = 0; i < cinematicEntities.Length; i++) 
        {
			if(cinematicEntities[i].conversationID == entityID)
			{
				return cinematicEntities[i]; 
			}
        }
		return null;
	}

    public void StartIntroCinematic()
    {
        StartCinematic(introCinematic);
    }

    public void StartResetCinematic()
    {
        StartCinematic(resetCinematic);
    }

    public void StopCinematicMode()
    {
        // Stopping all coroutines cancels both the pending step and any speech timer, so nothing
        // fires after the cinematic ends.
        StopAllCoroutines();
        ChangeCinematicMode(false);
        ShowCinematicEntities(false);
        // activeCinematic is only set in StartCinematic, so this needs a cinematic to have been
        // started first.
        activeCinematic.OnFinish();
    }

    public void StartCinematic(Cinematic newCinematic)
    {
		GetConversationManager().StopConversation();
        ChangeCinematicMode(true);
        GetUIManager().ShowCutsceneUI();
        activeCinematic = newCinematic;
        cinematicProgress = 0;
        ShowCinematicEntities(true);
        activeCinematic.initialCinematicState.PerformCinematicProcess();
        StartCoroutine(CinematicIEnumerator());
    }

	public void Speak(CinematicEntityID newSpeaker, string newText)
	{
		// The speaker must be in cinematicEntities, because RightSide reads the found actor
		// directly.
		GetCinematicManager().activeCinematicEntity = GetCinematicManager().FindCinematicEntity(newSpeaker);
		mainText.text = newText;
        if(RightSide())
        {
            speechBubble.sprite = rightImage;
        }
        else
        {
            speechBubble.sprite = leftImage;
        }

		// Stopping the earlier speech coroutine restarts the full timing for the new line instead
		// of letting an old fade-out cut it short.
		if (speechCoroutine != null) StopCoroutine(speechCoroutine);
		speechCoroutine = StartCoroutine(SpeechIEnumerator());
	}

    /// <summary>
    /// Example: with states [A locked, B, C], progress moves from 0 to 1 past A. B is performed and
    /// progress becomes 2, then the coroutine waits B's time and a new coroutine repeats the check
    /// for C.
    /// </summary>
    IEnumerator CinematicIEnumerator()
    {
        float nextTime = 0;
        
        
        while(cinematicProgress < activeCinematic.GetCinematicLength() && !activeCinematic.ShouldPlayCinematicState(cinematicProgress))
        {
            cinematicProgress++;
        }

        if (cinematicProgress >= activeCinematic.GetCinematicLength())
        {
            StopCinematicMode();
            yield break;
        }
        
        nextTime = activeCinematic.PerformCinematicProcess(cinematicProgress);
        cinematicProgress++;
        yield return new WaitForSeconds(nextTime);
        

        // Each coroutine handles exactly one state and then starts a fresh one instead of looping.
        if (cinematicProgress < activeCinematic.GetCinematicLength())
        {
            StartCoroutine(CinematicIEnumerator());
        }
        else
        {
            StopCinematicMode();
        }
    }
    

	/// <summary>
	/// The bubble's FadeIn flag is the guard, so both animators change together and only on an
	/// actual change.
	/// </summary>
	public void UpdateSpeechBubble(bool fadeIn)
	{
		if(fadeIn)
		{
            if (!speechBubbleAnimator.GetBool("FadeIn"))
            {
                speechBubbleAnimator.SetBool("FadeIn", true);
                mainTextAnimator.SetBool("FadeIn", true);
            }
		}
		else
		{
            if (speechBubbleAnimator.GetBool("FadeIn"))
            {
                speechBubbleAnimator.SetBool("FadeIn", false);
                mainTextAnimator.SetBool("FadeIn", false);
            }
		}
	}

    /// <summary>
    /// The bubble appears after 0.25 s, stays for 3 s and then fades out.
    /// </summary>
    IEnumerator SpeechIEnumerator()
    {
        yield return new WaitForSeconds(0.25f);
        UpdateSpeechBubble(true);
        yield return new WaitForSeconds(3f);
        UpdateSpeechBubble(false);
        yield return new WaitForSeconds(0.25f);
    }

	public void StopConversation()
	{
        UpdateSpeechBubble(false);
	}


	/// <summary>
	/// An actor facing left is speaking from the right. That case selects rightImage and places the
	/// text 1 unit to the actor's left in Update.
	/// </summary>
	bool RightSide()
	{
		if(activeCinematicEntity.IsFacingLeft())
		{
			return true;
		}
		return false;
	}

	void Update()
	{
		// The text is only repositioned while the speaker exists and has a conversationEntity.
		if(activeCinematicEntity != null && activeCinematicEntity.conversationEntity != null)
		{
            if (RightSide())
            {
                mainTextAnchor.anchoredPosition = activeCinematicEntity.transform.position + new Vector3(-1f, 1f, -1f);
            }
            else
            {
                mainTextAnchor.anchoredPosition = activeCinematicEntity.transform.position + new Vector3(1f, 1f, -1f);
            }
		}
	}
	
	

}
