/*
 * Stop button: the base button with its own normal, active and pressed textures from Resources,
 * and a rect resized to the stop texture. The static factories make a new named GameObject, add
 * the component and set an optional parent.
 */
using UnityEngine;

public class UA_Stop : UA_Button
{
    public static UA_Stop CreateStop()
    {
        return CreateStop(null);
    }

    public static UA_Stop CreateStop(Transform parent)
    {
        UA_Stop button = new GameObject("UA_Stop").AddComponent<UA_Stop>();
        button.transform.parent = parent;
        return button;
    }

    protected override void Awake()
    {
        base.Awake();

        // These replace the textures the base Awake loaded, and the rect size is taken again from
        // the new normal texture.
        normal = Resources.Load("stop") as Texture2D;
        hover = Resources.Load("stop_active") as Texture2D;
        pressed = Resources.Load("stop_pressed") as Texture2D;

        rect.width = normal.width;
        rect.height = normal.height;

        current = normal;
    }
}
