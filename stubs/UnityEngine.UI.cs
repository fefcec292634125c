// Stand-in for Unity's UI (UnityEngine.UI): Image, Button, Toggle and GraphicRaycaster with the
// members the scripts call. Button and Toggle answer the click the engine stand-in sends.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
        public Image image { get { return GetComponent<Image>(); } }
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : Behaviour, IPointerClickHandler
    {
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public void OnPointerClick(PointerEventData eventData) { isOn = !isOn; onValueChanged.Invoke(isOn); }
    }

    public class GraphicRaycaster : Behaviour
    {
        public virtual int sortOrderPriority { get { return 0; } }
    }
}
