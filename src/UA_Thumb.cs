/*
 * Slider handle built on the base button: it loads one texture for all three states, so it never
 * changes look on hover or press. It is sized to that texture, and it is created by UA_Slider,
 * which listens for its OnDown and OnUp.
 */
using UnityEngine;

public class UA_Thumb : UA_Button
{
    public static UA_Thumb CreateThumb()
    {
        return CreateThumb(null);
    }

    public static UA_Thumb CreateThumb(Transform parent)
    {
        UA_Thumb button = new GameObject("UA_Thumb").AddComponent<UA_Thumb>();
        button.transform.parent = parent;
        return button;
    }

    protected override void Awake()
    {
        base.Awake();

        // Even with the same texture, the base press and release logic still runs, and that drives
        // the slider's drag.
        normal = Resources.Load("slider") as Texture2D;
        hover = Resources.Load("slider") as Texture2D;
        pressed = Resources.Load("slider") as Texture2D;

        rect.width = normal.width;
        rect.height = normal.height;

        current = normal;
    }
}
