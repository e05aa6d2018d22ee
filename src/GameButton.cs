/*
 * Adds sprite-swap press feedback and a button sound to a UI Button, with an optional second pair
 * of sprites for a toggled state. Initialize runs from OnEnable but does its work only once: it
 * hooks pointer-down and pointer-up through an EventTrigger and records the starting sprites. A
 * press then swaps the image to the pressed sprite, and a release restores the current unpressed
 * sprite. Toggling switches to the override pair of sprites, and untoggling restores the recorded
 * originals.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameButton : GameClass {

    private Button mainButton;

    /// <summary>
    /// The original sprites, captured once in Initialize and used to undo a toggle.
    /// </summary>
    private Sprite storedUnpressedState;
    private Sprite storedPressedState;

    //Used to override Toggled States
    private Sprite unpressedState;
    public Sprite pressedState;

    public Sprite overrideUnpressedState;
    public Sprite overridePressedState;

    private bool toggled;
    private bool initialized;

    public void Initialize()
    {
        if(!initialized)
        {
            // The lookup is guarded, but the sprite read below dereferences mainButton, so a
            // Button component on the same object is required.
            if(GetComponent<Button>() != null)
            {
                mainButton = GetComponent<Button>();
            }

            //Set up the onpress events
            EventTrigger eventTrigger = gameObject.AddComponent<EventTrigger>();

            //Set the on press event
            EventTrigger.Entry entryPressed = new EventTrigger.Entry();
            entryPressed.eventID = EventTriggerType.PointerDown;
            entryPressed.callback.AddListener((eventData) => { OnPressButton(); });
            eventTrigger.triggers.Add(entryPressed);

            //Set the OnPressUp Event
            EventTrigger.Entry entryPressUp = new EventTrigger.Entry();
            entryPressUp.eventID = EventTriggerType.PointerUp;
            entryPressUp.callback.AddListener((eventData) => { OnPressUp(); });
            eventTrigger.triggers.Add(entryPressUp);

            //Get sprites
            unpressedState = mainButton.image.sprite;

            storedUnpressedState = unpressedState;

            //If override image is not null
            if (pressedState != null)
            {
                // Stays null when no pressed sprite was assigned; untoggling then clears
                // pressedState, and GetPressedState falls back to the button manager.
                storedPressedState = pressedState;
            }

            //Set clear
            ColorBlock colorBlock = mainButton.colors;
            // A white pressed colour leaves the sprite untinted on press, so the sprite swap alone
            // shows the press.
            colorBlock.pressedColor = Color.white;
            mainButton.colors = colorBlock;

            // Set last, so the EventTrigger and its listeners are added exactly once even though
            // OnEnable runs on every enable.
            initialized = true;
        }
    }

    private void OnEnable()
    {
        Initialize();
    }


    public Button GetMainButton()
    {
        return mainButton;
    }

    public Sprite GetPressedState()
    {
        if(pressedState == null)
        {
            // With no explicit pressed sprite, asks the button manager for one keyed by the
            // current unpressed sprite.
            return GetUIManager().GetButtonManager().GetButtonSprite(unpressedState);
        }

        return pressedState;
    }

    public virtual void OnPress()
    {
        
    }

    public void OnPressButton()
    {
        // A non-interactable button gets no callback, sound or sprite change; the pointer-up
        // handler still resets the sprite.
        if(mainButton.interactable)
        {
            OnPress();
            GetSoundManager().PlayButtonSound();
            mainButton.image.sprite = GetPressedState();
        }
    }

    public void OnPressUp()
    {
        mainButton.image.sprite = unpressedState;
    }

    public void SetToToggledState()
    {
        toggled = true;

        // Replaces both sprites outright. If overridePressedState is null, GetPressedState falls
        // back to the button manager.
        unpressedState = overrideUnpressedState;
        pressedState = overridePressedState; 


        if (mainButton != null)
        {
            mainButton.image.sprite = unpressedState;
        }
    }

    public void SetToUntoggledState()
    {
        toggled = false;

        unpressedState = storedUnpressedState;
        pressedState = storedPressedState;

        if (mainButton != null)
        {
            mainButton.image.sprite = unpressedState;
        }
    }

    public void ToggleButton()
    {
        if(toggled)
        {
            SetToUntoggledState();
        }
        else
        {
            SetToToggledState();
        }
    }
}
