// Stand-in for Unity UI (UnityEngine.UI): the components src/ reads and writes. Nothing is drawn;
// the host's `show` lists the active texts and buttons.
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
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable { }

    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity;
        public bool inertia = true;
    }
}
