/*
 * Base for panels that show one GameEntity. BuildPanel stores the entity, UpdatePanel fills
 * whichever text and image fields are assigned and skips null ones, and PressButton forwards to
 * the entity. The cost icon shows only for locked entities whose cost type is not None. Pulse,
 * Shrink and ConstantPulse set animator bools and set up an Animator with the UI manager's panel
 * animation on first use. They do nothing while the game manager is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel : GameClass
{
    public RectTransform rectTransform;
    public float distanceBetweenPanels;

    public Text entityName;
    public Text entityDesc;
    public Text entityCost;
    public Text entityRewardAmount;
    public Image entityIcon;
    public Image costIcon;
    public Image entityRewardIcon;

    public GameEntity activeEntity;
    public Animator animator;
    /// <summary>
    /// Stored and returned only; nothing in this class reads it.
    /// </summary>
    int panelNumber;

    public void SetPanelNumber(int amount)
    {
        panelNumber = amount;
    }

    public int GetPanelNumber()
    {
        return panelNumber;
    }

    public GameEntity GetActiveEntity() 
    {
        return activeEntity;
    }

    public float GetDistanceBetweenPanels()
    {
        return distanceBetweenPanels;
    }

    public RectTransform GetRectTransform()
    {
        return rectTransform;
    }

    public virtual void PressButton()
    {
        // Needs an active entity to be set.
        GetActiveEntity().PressPanelButton();
    }

    public virtual void BuildPanel(GameEntity gameEntityToShow)
    {
        activeEntity = gameEntityToShow;
        // Refreshes at once, so calling this again reuses the panel for another entity.
        UpdatePanel();
    }

    public virtual void UpdatePanel()
    {
        // With no entity, the fields keep what they showed before.
        if (GetActiveEntity() != null)
        {
            SetName();
            SetDesc();
            SetCost();
            SetIcon();
            SetCostIcon();
        }
    }

    public virtual void SetCostIcon()
    {
        if (costIcon != null)
        {
            // Unlocked entities hide the cost icon. Locked ones show the icon of their cost
            // resource, or no icon for ResourceID.None.
            if (!GetActiveEntity().IsUnlocked())
            {
                if(GetActiveEntity().GetCostType() == ResourceID.None)
                {
                    costIcon.gameObject.SetActive(false);
                }
                else
                {
                    costIcon.sprite = GetResourceIcon(GetActiveEntity().GetCostType());
                    costIcon.gameObject.SetActive(true);
                }            
            }
            else
            {
                costIcon.gameObject.SetActive(false);
            }
        }
    }

    public virtual void SetName()
    {
        if(entityName != null)
        {
            entityName.text = GetActiveEntity().GetEntityName();
        }
    }

    public virtual void SetDesc()
    {
        if(entityDesc != null)
        {
            entityDesc.text = GetActiveEntity().GetEntityDesc();
        }
    }

    public virtual void SetCost()
    {
        if(entityCost != null)
        {
            entityCost.text = GetActiveEntity().GetCostString();
        }
    }

    public virtual void SetIcon()
    {
        if(entityIcon != null)
        {
            entityIcon.sprite = GetActiveEntity().GetEntityIcon();
        }
    }   

    public void Pulse()
    {
        // Animations are skipped entirely while GetGameManager returns null.
        if (GetGameManager() != null)
        {
            CheckForAnimator();
            // No parameter is set while the animator is not initialized, for example on an
            // inactive panel.
            if (animator != null && animator.isInitialized)
            {
                animator.SetBool("Grow", true);
            }
        }
    }

    public void Shrink()
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();
            if (animator != null && animator.isInitialized)
            {
                animator.SetBool("Grow", false);
            }
        }
    }

    public void ConstantPulse(bool state)
    {
        if (GetGameManager() != null)
        {
            CheckForAnimator();
            if (animator != null && animator.isInitialized)
            {
                animator.SetBool("ConstantPulse", state);
            }
        }
    }

    private void CheckForAnimator()
    {
        // Setup runs only once. It reuses an existing Animator or adds one, then assigns the
        // shared controller and unscaled time so pulses keep playing when Time.timeScale is 0.
        if(animator == null)
        {
            if(GetComponent<Animator>() != null)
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

    public void InstantShrinkPanel()
    {
        // The animator must already be set, because this does not call CheckForAnimator.
        animator.Play("PanelSmall");
    }
}
