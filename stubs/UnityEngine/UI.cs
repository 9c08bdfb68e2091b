// Stand-in for Unity's UI and event system (no Unity runs here, nothing is drawn): graphics keep their colour,
// sprite and text, and the pointer handlers receive the host's clicks.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    /// <summary>Receives pointer events; subclasses override the ones they answer.</summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }

        public virtual void OnPointerDown(PointerEventData eventData) { }

        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    /// <summary>The host's pointer: a click on an object goes to the nearest handlers up its hierarchy, as in Unity.</summary>
    public static class PointerInput
    {
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<T>())
                    if (!(c is Behaviour b) || b.isActiveAndEnabled) return t.gameObject;
            return null;
        }

        /// <summary>
        /// Presses, releases and clicks on the object; false when nothing up its hierarchy answers a click.
        /// An exception inside a handler is logged and the others go on, as in Unity.
        /// </summary>
        public static bool Click(GameObject target)
        {
            var data = new PointerEventData { position = Vector2.zero };
            var down = Handler<IPointerDownHandler>(target);
            if (down != null) foreach (var h in down.GetComponents<IPointerDownHandler>()) Engine.Safe(() => h.OnPointerDown(data));
            var up = Handler<IPointerUpHandler>(target);
            if (up != null) foreach (var h in up.GetComponents<IPointerUpHandler>()) Engine.Safe(() => h.OnPointerUp(data));
            var click = Handler<IPointerClickHandler>(target);
            if (click == null) return false;
            foreach (var h in click.GetComponents<IPointerClickHandler>()) Engine.Safe(() => h.OnPointerClick(data));
            return true;
        }

        /// <summary>Whether a click on this object is answered by one of its own components.</summary>
        public static bool Clickable(GameObject go) { return go.GetComponents<IPointerClickHandler>().Length > 0; }
    }
}

// GC_UISimpleItemStoreLi's `using UnityEngine.Events;` needs the namespace, and a namespace without a type
// does not reach another assembly: this one type stays for it.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
    }

    /// <summary>A text field the host types into.</summary>
    public class InputField : UIBehaviour
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
