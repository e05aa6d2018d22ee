// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer triggers src/ registers,
// and the drag triggers that a scene wires to a ScrollRect's object (ScrollRect raises them).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, BeginDrag = 13, EndDrag = 14 }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
