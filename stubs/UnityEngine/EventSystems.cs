// Stand-in for the game engine's UI event system (UnityEngine.EventSystems): EventSystem, event data, handler interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped. Unity's BaseEventData keeps it and offers the
        /// current selection through selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        /// <summary>
        /// Only position, delta and pointerDrag are carried. Unity's PointerEventData also holds
        /// the pressed object, raycast results, button and click count.
        /// </summary>
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    // Each Update turns the left mouse button and Input.mousePosition into pointer events: down and click on the
    // topmost raycast target, begin drag / drag / drop / end drag while the button is held and the mouse moves.
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        GameObject press, click, drag, over;
        bool dragging;
        Vector2 last;

        internal static void ResetState() => current = null;
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() => RaycastTop(Input.mousePosition) != null;
        public GameObject currentSelectedGameObject { get; private set; }

        // A press selects the pressed selectable (or nothing), deselecting the one before, as the engine does.
        public void SetSelectedGameObject(GameObject go)
        {
            if (go == currentSelectedGameObject) return;
            var data = new BaseEventData(this);
            Send<IDeselectHandler>(currentSelectedGameObject, h => h.OnDeselect(data));
            currentSelectedGameObject = go;
            Send<ISelectHandler>(go, h => h.OnSelect(data));
        }

        // Host/tests: a click on this object without the mouse (pointer down, then click, bubbling up to the handler);
        // false when no active handler takes it or the control that would is not interactable.
        public static bool Click(GameObject target)
        {
            var data = new PointerEventData(current) { position = Input.mousePosition };
            current?.SetSelectedGameObject(Handler<ISelectHandler>(target));
            Send<IPointerDownHandler>(Handler<IPointerDownHandler>(target), h => h.OnPointerDown(data));
            GameObject go = Handler<IPointerClickHandler>(target);
            bool taken = go != null && !(go.GetComponent<Selectable>() is Selectable s && !s.IsInteractable());
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return taken;
        }

        void Update()
        {
            Vector2 pos = Input.mousePosition;
            var data = new PointerEventData(this) { position = pos, delta = pos - last, pointerDrag = drag };
            last = pos;
            GameObject hover = Handler<IPointerExitHandler>(RaycastTop(pos));
            // Only exit is sent when the hover changes. Unity also sends OnPointerEnter, and
            // OnPointerUp on release; this stub neither defines nor sends those.
            if (hover != over) Send<IPointerExitHandler>(over, h => h.OnPointerExit(data));
            over = hover;
            if (Input.GetMouseButtonDown(0))
            {
                GameObject hit = RaycastTop(pos);
                press = Handler<IPointerDownHandler>(hit);
                click = Handler<IPointerClickHandler>(hit);
                data.pointerDrag = drag = Handler<IDragHandler>(hit);
                dragging = false;
                SetSelectedGameObject(Handler<ISelectHandler>(hit));
                Send<IPointerDownHandler>(press, h => h.OnPointerDown(data));
            }
            else if (Input.GetMouseButton(0) && drag != null && data.delta != Vector2.zero)
            {
                // Any mouse movement while the button is held starts a drag here. Unity waits
                // until the pointer has moved past the EventSystem's pixelDragThreshold.
                if (!dragging) { dragging = true; Send<IBeginDragHandler>(drag, h => h.OnBeginDrag(data)); }
                Send<IDragHandler>(drag, h => h.OnDrag(data));
            }
            if (Input.GetMouseButtonUp(0))
            {
                GameObject hit = RaycastTop(pos);
                if (!dragging && click != null && Handler<IPointerClickHandler>(hit) == click)
                    Send<IPointerClickHandler>(click, h => h.OnPointerClick(data));
                if (dragging)
                {
                    Send<IDropHandler>(Handler<IDropHandler>(hit), h => h.OnDrop(data));
                    Send<IEndDragHandler>(drag, h => h.OnEndDrag(data));
                }
                press = click = drag = null;
                dragging = false;
            }
        }

        // The topmost active raycastTarget Graphic under the point, inside an enabled Canvas, not under a CanvasGroup that
        // blocks no raycasts; later siblings and children are on top, root canvases in creation order.
        internal static GameObject RaycastTop(Vector2 point)
        {
            GameObject best = null;
            List<int> bestKey = null;
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (!g.isActiveAndEnabled || !g.raycastTarget || !(g.transform is RectTransform rt) || !rt.ScreenRect().Contains(point)) continue;
                bool canvas = false, blocked = false;
                var key = new List<int>();
                for (Transform t = g.transform; t != null; t = t.parent)
                {
                    CanvasGroup cg = t.GetComponent<CanvasGroup>();
                    if (cg != null && cg.enabled && !cg.blocksRaycasts) blocked = true;
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null && c.enabled) canvas = true;
                    key.Insert(0, t.parent == null ? t.gameObject.GetInstanceID() : SiblingIndex(t));
                }
                if (canvas && !blocked && (bestKey == null || Compare(key, bestKey) > 0)) { best = g.gameObject; bestKey = key; }
            }
            return best;
        }

        static int SiblingIndex(Transform t)
        {
            for (int i = 0; i < t.parent.childCount; i++) if (t.parent.GetChild(i) == t) return i;
            return 0;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++) if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            return a.Count.CompareTo(b.Count);
        }

        static IEnumerable<T> Handlers<T>(GameObject go) where T : class
        {
            foreach (Component c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) yield return h;
        }

        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (T h in Handlers<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null) return;
            foreach (T h in Handlers<T>(go))
            {
                try { call(h); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    // The scene's EventTrigger, as far as scenes use it: its Drag entries hand the pointer data to their listeners.
    public enum EventTriggerType { Drag = 5 }

    /// <summary>
    /// Only Drag entries are ever invoked. Unity's EventTrigger handles every pointer, drag,
    /// scroll, select and submit event and invokes entries of each type.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IDragHandler
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();
        public void OnDrag(PointerEventData eventData) { foreach (Entry e in triggers) if (e.eventID == EventTriggerType.Drag) e.callback.Invoke(eventData); }
    }
}
