/*
 * Game button that stays locked until its extra lock requirements are met, then pulses until it is
 * pressed. Its state is saved under "Button" plus saveString: 1 means unlocked and 2 means
 * pressed. A button with no requirements counts as always unlocked and never saves. CheckButton
 * works out interactability, visibility and pulsing from that state. Any call that saves a new
 * state runs CheckButton again.
 */
using UnityEngine;

public class UnlockableGameButton : GameButton
{
    public bool doNotPulse;
    public string saveString;
    /// <summary>
    /// When this is null the button is always unlocked and OnPress saves nothing.
    /// </summary>
    public ExtraLockRequirements lockRequirements;
    public bool hideWhenLocked;
    public Animator animator;
    public bool hideInTimeWarp;
    public bool overrideInteractability;

    /// <summary>
    /// The first time the requirements pass, 1 is saved so later checks read the save only. The
    /// CheckButton this triggers calls IsUnlocked again, but the save already reads 1, so the check
    /// does not loop.
    /// </summary>
    public bool IsUnlocked()
    {
        if(lockRequirements == null)
        {
            return true;
        }
        else
        {
            if(IsButtonUnlocked())
            {
                return true;
            }
            else
            {
                if(lockRequirements.IsUnlocked())
                {
                    SetButtonState(1);
                    return true;
                }
            }
        }
        return false;
    }

    public override void OnPress()
    {
        if(lockRequirements != null)
        {
            if(IsUnlocked())
            {
                // Saving 2 marks the button pressed, and the CheckButton that follows stops its
                // pulse.
                SetButtonState(2);
            }
        }
    }

    public bool IsButtonUnlocked()
    {
        if(GetSaveManager().GetSaveData("Button" + saveString) > 0)
        {
            return true;
        }

        return false;
    }

    public bool IsButtonPressed()
    {
        if (GetSaveManager().GetSaveData("Button" + saveString) > 1)
        {
            return true;
        }

        return false;
    }

    public void SetButtonState(int state)
    {
        GetSaveManager().SaveData("Button" + saveString, state);
        CheckButton();
    }

    public void IfUnlockedSetToPulse()
    {
        // Saves 1 even over a saved 2, so a pressed button starts pulsing again.
        if(IsUnlocked())
        {
            SetButtonState(1);
        }
    }

    void SetPulse()
    {
        // Pulses while unlocked but not yet pressed, and stops once the save reaches 2.
        if(IsButtonPressed())
        {
            ConstantPulse(false);
        }
        else
        {
            ConstantPulse(true);
        }
    }

    public void CheckButton()
    {
        Initialize();
        // Does nothing while the object is inactive or before the static game manager exists.
        if (gameObject.activeSelf && GameManager.gameManager != null)
        {
            //获取按钮是否是可点击状态
            if(overrideInteractability)
            {
                // In this mode the lock state is ignored and interactability is left as set
                // elsewhere; only the pulse follows it.
                if(GetMainButton().interactable)
                {
                    SetPulse();
                }
                else
                {
                    ConstantPulse(false);
                }
            }
            else if (IsUnlocked())
            {
                if (hideInTimeWarp)
                {
                    // Buttons marked hideInTimeWarp stay unlocked but cannot be pressed during a
                    // time warp.
                    if (GetBuildingManager().InTimeWarp())
                    {
                        GetMainButton().interactable = false;
                    }
                    else
                    {
                        GetMainButton().interactable = true;
                    }
                }
                else
                {
                    GetMainButton().interactable = true;
                }
        
                if(hideWhenLocked)
                {
                    // Only the target graphic is hidden or shown, so the button's object keeps
                    // running its checks.
                    GetMainButton().targetGraphic.gameObject.SetActive(true);
                }
        
                SetPulse();
            }
            else
            {
                if (hideWhenLocked)
                {
                    GetMainButton().targetGraphic.gameObject.SetActive(false);
                }
        
                GetMainButton().interactable = false;
            }
        }
    }

    private void OnEnable()
    {
        Initialize();
        // Rechecks whenever the button appears, so unlocks that happened while it was hidden show
        // up at once.
        CheckButton();
    }

    public void ConstantPulse(bool state)
    {
        // doNotPulse turns off every pulse change, both on and off.
        if (!doNotPulse)
        {
            if (GetGameManager() != null)
            {
                CheckForAnimator();

                if (animator != null)
                {
                    if (animator.isInitialized)
                    {
                        animator.SetBool("ConstantPulse", state);
                    }
                }
            }
        }
    }

    void CheckForAnimator()
    {
        if (animator == null)
        {
            // Uses an Animator already on the object if there is one, or adds one. Either way, its
            // controller is replaced with the UI manager's panelAnimation and it runs on unscaled
            // time, so the pulse keeps going while game time is paused.
            if (GetComponent<Animator>() != null)
            {
                animator = GetComponent<Animator>();
            }
            else
            {
                gameObject.AddComponent<Animator>();
                animator = GetComponent<Animator>();
            }

            animator.runtimeAnimatorController = GetUIManager().panelAnimation;
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }

}
