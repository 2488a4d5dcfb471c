// Stand-in for UnityEngine.EventSystems (Unity 5): the EventSystem's selection, the event data and the
// pointer handler interfaces. The console player sends pointer enter/exit to the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> all = new List<EventSystem>();
        private GameObject selected;

        public EventSystem() { all.Add(this); }

        // The last created EventSystem that is still alive, active and enabled.
        public static EventSystem current
        {
            get
            {
                all.RemoveAll(e => e == null);
                for (int i = all.Count - 1; i >= 0; i--)
                    if (all[i].isActiveAndEnabled) return all[i];
                return null;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        /// <summary>
        /// Only stores the object and ignores the event data. Unity also sends OnDeselect to the
        /// previous selection and OnSelect to the new one.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
    }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        internal readonly EventSystem eventSystem;
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
