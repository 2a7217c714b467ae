// Stands in for Unity's API outside the engine: only what the project calls.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction mCalls;

        public void AddListener(UnityAction call) => mCalls += call;
        public void Invoke() => mCalls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Built here with no arguments and with plain fields; Unity's PointerEventData needs an
    /// EventSystem in its constructor and exposes these values as properties.
    /// </summary>
    public class PointerEventData { public Vector2 position, pressPosition, delta; }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text; }
    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }
    public class LayoutElement : MonoBehaviour { public float minWidth; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
        public void SetText(string sourceText) => text = sourceText;
    }
}
