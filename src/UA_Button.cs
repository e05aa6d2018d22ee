/*
 * Button drawn with the immediate-mode GUI. Update tracks the mouse against rect to pick the
 * normal, hover or pressed texture and to raise OnDown, OnClick and OnUp. OnGUI draws the current
 * texture with the text centred over it. Subclasses call the base Awake and then swap in their own
 * textures and size.
 */
using UnityEngine;


public class UA_Button : MonoBehaviour
{
    public delegate void EventHandlerFunction();
    public EventHandlerFunction OnDown;
    public EventHandlerFunction OnUp;
    public EventHandlerFunction OnClick;

    protected Texture2D normal;
    protected Texture2D hover;
    protected Texture2D pressed;
    protected Texture2D current;

    protected bool IsDown;
    /// <summary>
    /// Screen rectangle in GUI coordinates, with y measured from the top. The pos, x and y
    /// properties read and write it.
    /// </summary>
    protected Rect rect = new Rect();
    protected GUIStyle style;
    public string text;

    public static UA_Button Create()
    {
        return Create(null);
    }

    public static UA_Button Create(Transform parent)
    {
        UA_Button button = new GameObject("UA_Button").AddComponent<UA_Button>();
        button.transform.parent = parent;
        return button;
    }

    protected virtual void Awake()
    {
        // Textures come from a Resources folder by name. The rect is sized to the normal texture,
        // so a missing texture fails here when its width is read.
        normal = Resources.Load("button") as Texture2D;
        hover = Resources.Load("button_hover") as Texture2D;
        pressed = Resources.Load("button_pressed") as Texture2D;

        rect.width = normal.width;
        rect.height = normal.height;

        current = normal;

        style = new GUIStyle();
        style.normal.textColor = Color.white;
        style.alignment = TextAnchor.MiddleCenter;
        style.wordWrap = true;
        style.fontStyle = FontStyle.Bold;
        style.fontSize = 14;
    }

    void Update()
    {
        // Hover is tracked only while the button is not held, so the pressed texture stays until
        // release even if the cursor leaves.
        if (!IsDown)
        {
            if (rect.Contains(mousePosition))
            {
                current = hover;
            }
            else
            {
                current = normal;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (rect.Contains(mousePosition))
            {
                IsDown = true;
                current = pressed;

                if (OnDown != null)
                    OnDown();
            }
        }

        // A release counts only after a press that began inside the rect. OnClick fires only when
        // the release is also inside, but OnUp fires either way.
        if (Input.GetMouseButtonUp(0) && IsDown)
        {
            IsDown = false;

            if (rect.Contains(mousePosition))
            {
                if (OnClick != null)
                    OnClick();
            }

            if (OnUp != null)
                OnUp();
        }
    }

    void OnGUI()
    {
        draw();
    }

    /// <summary>
    /// Public so an owner such as UA_Slider can draw the button at a chosen point in its own
    /// drawing order.
    /// </summary>
    public void draw()
    {
        GUI.DrawTexture(rect, current);
        GUI.Label(rect, text, style);
    }

    Vector2 mousePosition
    {
        get
        {
            Vector2 pos = Input.mousePosition;
            // Input gives y from the bottom of the screen and the GUI measures it from the top.
            // With a screen height of 600, a mouse y of 100 becomes 500.
            pos.y = Screen.height - pos.y;
            return pos;
        }
    }

    public Vector2 pos
    {
        get { return new Vector2(rect.x, rect.y); }
        set
        {
            rect.x = value.x;
            rect.y = value.y;
        }
    }

    public float x
    {
        get { return rect.x; }
        set { rect.x = value; }
    }

    public float y
    {
        get { return rect.y; }
        set { rect.y = value; }
    }

    public float w
    {
        get { return rect.width; }
    }

    public float h
    {
        get { return rect.height; }
    }
}


public class UA_Play : UA_Button
{
    /// <summary>
    /// Builds a play button on a new GameObject. Awake then replaces the base textures with the
    /// play set and resizes the rect to them.
    /// </summary>
    public static UA_Play CreatePlay()
    {
        return CreatePlay(null);
    }

    public static UA_Play CreatePlay(Transform parent)
    {
        UA_Play button = new GameObject("UA_Play").AddComponent<UA_Play>();
        button.transform.parent = parent;
        return button;
    }

    protected override void Awake()
    {
        base.Awake();

        // The base textures are loaded first and then replaced, so both sets must exist in
        // Resources for the base Awake to succeed.
        normal = Resources.Load("play") as Texture2D;
        hover = Resources.Load("play_active") as Texture2D;
        pressed = Resources.Load("play_pressed") as Texture2D;

        rect.width = normal.width;
        rect.height = normal.height;

        current = normal;
    }
}
