/*
 * Horizontal slider drawn with the immediate-mode GUI, holding a value from 0 to 100 and a
 * UA_Thumb child. While the thumb is held, the thumb follows the mouse inside the track. Releasing
 * it turns the thumb's x into the stored value, and at other times the thumb is placed from that
 * value. The fill is drawn from the track's left edge to the thumb.
 */
using UnityEngine;

public class UA_Slider : MonoBehaviour
{
    protected Texture2D bg;
    protected Texture2D fill;
    protected UA_Thumb thumb;
    protected Vector2 ThumbPos;

    /// <summary>
    /// Offset between the thumb's left edge and the mouse x, taken when the press starts, so the
    /// thumb does not jump to the cursor.
    /// </summary>
    public float dif;
    public bool OnDrag;
    public float _val;
    protected Rect rect = new Rect();

    public static UA_Slider Create()
    {
        return Create(null);
    }

    public static UA_Slider Create(Transform parent)
    {
        UA_Slider slider = new GameObject("UA_Slider").AddComponent<UA_Slider>();
        slider.transform.parent = parent;
        return slider;
    }

    void Awake()
    {
        bg = Resources.Load("slider_line") as Texture2D;
        fill = Resources.Load("slider_fill") as Texture2D;

        rect.width = bg.width;
        rect.height = bg.height;

        thumb = UA_Thumb.CreateThumb(transform);
        // The thumb's button events switch the slider between dragging and value-driven placement.
        thumb.OnDown += OnThumbDown;
        thumb.OnUp += OnThumbUp;
    }

    void Update()
    {
        // Centres the thumb vertically on the track on every frame, so moving the slider keeps the
        // thumb in line.
        thumb.y = rect.y - thumb.h / 2 + rect.height / 2;
        if (OnDrag)
        {
            // Only x is used, and it has the same direction in Input and the GUI, so it needs no
            // flip. The clamp keeps the thumb's left edge between the two ends of the track.
            thumb.x = Mathf.Clamp(dif + Input.mousePosition.x, rect.x, rect.x + rect.width);
        }
        else
        {
            // For example, a track at x 200 that is 300 wide, with a value of 25, puts the thumb
            // at 275.
            thumb.x = rect.x + rect.width * (_val / 100);
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(rect, bg);

        Rect rectfill = rect;
        // The fill ends at the thumb's left edge, and the thumb is drawn after the fill so it sits
        // on top.
        rectfill.width = thumb.x - rectfill.x;

        GUI.DrawTexture(rectfill, fill);
        thumb.draw();
    }

    public void OnThumbDown()
    {
        OnDrag = true;
        dif = thumb.x - Input.mousePosition.x;
    }

    public void OnThumbUp()
    {
        OnDrag = false;
        // Reverses the placement formula. A thumb at 275 on that same track gives (275 - 200) /
        // 300 * 100 = 25.
        _val = (thumb.x - rect.x) / rect.width * 100;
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

    public float val
    {
        get { return _val; }
        // Only this property clamps to 0-100; writing the public _val field directly skips the
        // clamp.
        set { _val = Mathf.Clamp(value, 0, 100); }
    }

    public float x
    {
        get
        {
            return rect.x;
        }
        set
        {
            rect.x = value;
        }
    }

    public float y
    {
        get { return rect.y; }
        set { rect.y = value; }
    }

    public float width
    {
        get
        {
            return rect.width;
        }
        set
        {
            rect.width = value;
        }
    }
}
