// Stand-in for Unity UI (UnityEngine.UI): the components src/ reads and writes. Nothing is drawn;
// the host's `show` lists the active texts and buttons.
// ScrollRect keeps the smallest part of Unity's dragging: the first finger, when it begins inside an
// active ScrollRect's screen rectangle (its transform's position and sizeDelta, in screen pixels
// around the screen centre) and then moves, drags it: BeginDrag and EndDrag reach the EventTrigger
// entries on the same object, the content follows the finger's x (horizontal only, unrestricted),
// velocity is the last move over the frame time, and after release with inertia on the content
// coasts and slows down (decelerationRate 0.135, as Unity's default); with inertia off it stops.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string content = "";
        public string text { get { return content; } set { content = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color pressedColor;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors;
        public Image image { get { return targetGraphic as Image; } }
    }

    public class Button : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity;
        public bool inertia = true;
        public RectTransform content;
        const float decelerationRate = 0.135f;
        bool pressed, dragging;
        float lastX;

        void Update()
        {
            if (Input.touchCount == 0) return;
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // A finger put down stops a coasting carousel, as Unity's initialize-potential-drag does.
                pressed = Inside(touch.position);
                dragging = false;
                lastX = touch.position.x;
                if (pressed) velocity = new Vector2(0, 0);
                return;
            }
            if (!pressed) return;
            if (touch.phase == TouchPhase.Moved && touch.position.x != lastX)
            {
                if (!dragging) { dragging = true; Raise(EventTriggerType.BeginDrag); }
                float dx = touch.position.x - lastX;
                content.anchoredPosition = content.anchoredPosition + new Vector2(dx, 0);
                velocity = new Vector2(dx / Time.deltaTime, 0);
                lastX = touch.position.x;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                pressed = false;
                if (dragging) { dragging = false; Raise(EventTriggerType.EndDrag); }
            }
        }

        void LateUpdate()
        {
            if (dragging || velocity.x == 0) return;
            if (!inertia) { velocity = new Vector2(0, 0); return; }
            velocity = velocity * (float)System.Math.Pow(decelerationRate, Time.deltaTime);
            if (Mathf.Abs(velocity.x) < 1) velocity = new Vector2(0, 0);
            content.anchoredPosition = content.anchoredPosition + velocity * Time.deltaTime;
        }

        bool Inside(Vector2 point)
        {
            Vector3 centre = transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Vector2 size = ((RectTransform)transform).sizeDelta;
            return Mathf.Abs(point.x - centre.x) <= size.x / 2 && Mathf.Abs(point.y - centre.y) <= size.y / 2;
        }

        void Raise(EventTriggerType type)
        {
            foreach (EventTrigger trigger in gameObject.GetComponents<EventTrigger>())
                foreach (EventTrigger.Entry entry in trigger.triggers.Where(e => e.eventID == type).ToList()) entry.callback.Invoke(new BaseEventData());
        }
    }
}
