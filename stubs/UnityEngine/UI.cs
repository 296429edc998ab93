// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events: components with their fields only;
// a click is the host calling the handler a scene wires to the button. Not Unity's code.
using System.Collections.Generic;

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
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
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
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}
