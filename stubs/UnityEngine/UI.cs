// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events (only imported by the game): components
// with their fields only; a click is the host calling the handler a scene wires to the button.

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return gameObject.EnsureRectTransform(); } }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
    public class Selectable : Behaviour { }
    public class Button : Selectable { }
    public class Toggle : Selectable
    {
        public bool isOn;
    }
    public class InputField : Selectable
    {
        public string text = "";
    }
    public class LayoutGroup : Behaviour { }
    public class VerticalLayoutGroup : LayoutGroup { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
