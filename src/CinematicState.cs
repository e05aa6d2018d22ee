/*
 * One step of a cutscene. PerformCinematicProcess shows the cutscene UI and may change the music.
 * For an initial state it snaps the camera and actors into place; otherwise it moves them, has the
 * speaker say a line and plays a fade. It returns timeToAction, the delay before the next step.
 * All camera and actor positions are shifted by worldOffset (-100, 0).
 */
using UnityEngine;

public class CinematicState : GameClass 
{
    public float timeToAction = 2.0f;
    public AudioClip musicToPlay;
    public string conversationToSay;
    public CinematicEntityID speaker;
    Vector2 worldOffset = new Vector2(-100f, 0);

    public Vector2 cameraPosition;
    public float cameraSpeed; 

	/// <summary>
	/// These are parallel arrays read by the same index, so cinematicPosition and faceLeft need at
	/// least as many entries as cinematicEntities.
	/// </summary>
	public CinematicEntityID[] cinematicEntities;
	public Vector2[] cinematicPosition;
	public bool[] faceLeft;

    public FadeEffectType fadeEffect;

    public bool isInitialState;

    public ExtraLockRequirements extraLockRequirement;

    /// <summary>
    /// Without a requirement the state always plays.
    /// </summary>
    public bool ShouldPlayState()
    {
        if (extraLockRequirement != null)
        {
            if (extraLockRequirement.IsUnlocked())
            {
                return true;
            }
            return false;
        }
        return true;
    }

    public float PerformCinematicProcess()
    {
        GetUIManager().ShowCutsceneUI();
        if (musicToPlay != null)
        {
            GetSoundManager().ChangeMusic(musicToPlay);
        }

        if (isInitialState)
        {
            SetInitialState();
        }
        else
        {
			SetNormalState();
        }
        
        return timeToAction;
    }
    
	public void SetInitialState()
	{
		GetCameraManager().MoveMainCamera(cameraPosition + worldOffset, true, cameraSpeed);
		
		for (int i = 0; i < cinematicEntities.Length; i++)
		{
			CinematicEntity ce = GetCinematicManager().FindCinematicEntity(cinematicEntities[i]);
			// The actor is snapped straight to its final spot, including its own offset; for
			// example position (5, 0) with offset (0, 1) gives (-95, 1). MoveEntourage then sets
			// the facing and visibility, and StopMoving cancels the walk it started, so the actor
			// stays still.
			ce.transform.position = cinematicPosition[i] + ce.offset + worldOffset;
			ce.MoveEntourage(cinematicPosition[i] + worldOffset, faceLeft[i]);
			ce.StopMoving();
		}       
	}
    
    public void SetNormalState()
    {
        GetCameraManager().MoveMainCamera(cameraPosition + worldOffset, false, cameraSpeed);
        if (speaker != CinematicEntityID.None)
        {
            GetCinematicManager().Speak(speaker, conversationToSay);
        }

		for (int i = 0; i < cinematicEntities.Length; i++)
		{
			GetCinematicManager().FindCinematicEntity(cinematicEntities[i]).MoveEntourage(cinematicPosition[i] + worldOffset, faceLeft[i]);
		}

        // Fade values other than TimeWarp and FadeToBlack play nothing here.
        if (fadeEffect != FadeEffectType.None)
        {
            if (fadeEffect == FadeEffectType.TimeWarp)
            {
                GetUIManager().fadeController.PlayTimeTravelFade();   
            }
            else if (fadeEffect == FadeEffectType.FadeToBlack)
            {
                GetUIManager().fadeController.PlayFadeToBlack();
            }
        }

    }

}
