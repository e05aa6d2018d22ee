/*
 * Drives a panel's grow, shrink, move and constant-pulse animations through an Animator that is
 * added on first use. That Animator gets the UI manager's panelController and runs on unscaled
 * time, so it keeps playing while the game's time scale is zero. Each call does nothing before the
 * game manager exists or before the Animator is initialized. When enabled, the panel starts a
 * looping pulse if constantPulse is set and a single pulse if not.
 */
using UnityEngine;

public class UIAnimationPanel : GameClass
{
    Animator animator;
    public bool constantPulse;

    private void OnEnable()
    {
        if(constantPulse)
        {
            ConstantPulse(true);
        }
        else
        {
            Pulse();
        }
    }

    public void ConstantPulse(bool state)
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();

            if (animator.isInitialized)
            {
                animator.SetBool("ConstantPulse", state);
            }
        }
    }

    public void Pulse()
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();

            if (animator.isInitialized)
            {
                // Shrink is cleared first, because a Boolean left true from a previous Shrink call
                // would keep the panel small after Grow fires.
                animator.SetBool("Shrink", false);
                animator.SetTrigger("Grow");
            }
        }
    }

    public void MovePanel()
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();

            if (animator.isInitialized)
            {
                animator.SetTrigger("MovePanel");
            }
        }
    }

    public void Shrink()
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();

            if (animator.isInitialized)
            {
                animator.SetBool("Shrink", true);
            }
        }
    }

    void CheckForAnimator()
    {
        if (animator == null)
        {
            // The Animator is added and then fetched with GetComponent; the field is filled only
            // here, so later calls reuse it.
            gameObject.AddComponent<Animator>();
            animator = GetComponent<Animator>();

            animator.runtimeAnimatorController = GetUIManager().panelController;
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
}
