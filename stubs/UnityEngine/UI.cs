// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the fields
// the scripts read; the host delivers the taps.
namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text;
    }

    public class Image : MonoBehaviour {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour { }

    public class Toggle : MonoBehaviour {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems {
    public class BaseEventData { }

    public class PointerEventData : BaseEventData {
        public Vector2 pressPosition;
    }
}

// Named in a using only.
namespace UnityEngine.Networking { }
