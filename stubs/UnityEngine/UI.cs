// A stand-in for the Unity engine: its UI and the pointer events that a host hands on.
using System.Reflection;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
    {
        public Object target;
        public string methodName;
        public object argument;

        /// <summary>
        /// Calls the public method named methodName on target by reflection, unlike Unity's Button,
        /// which invokes its onClick listeners.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData)
        {
            MethodInfo m = target.GetType().GetMethod(methodName);
            m.Invoke(target, argument == null ? null : new[] { argument });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
