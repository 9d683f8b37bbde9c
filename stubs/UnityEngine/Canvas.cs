// Stand-in for the game engine (UnityEngine): Canvas, CanvasGroup, CanvasRenderer, RectTransform and its utility, Sprite, Font.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    // Alpha set now, or faded linearly by game time (Graphic.CrossFadeAlpha); read back with GetAlpha.
    public sealed class CanvasRenderer : Component
    {
        float from = 1f, to = 1f, start, duration;
        public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }
        public float GetAlpha() => duration <= 0 ? to : Mathf.Lerp(from, to, (Time.time - start) / duration);
        internal void Fade(float alpha, float seconds) { from = GetAlpha(); to = alpha; start = Time.time; duration = seconds; }
    }

    // localPosition is the stored value; anchoredPosition is the pivot's offset from the anchor point in the parent's rect.
    // A root Canvas is driven as an overlay canvas: screen-sized, its centre at the screen centre, so world units are pixels.
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        static Vector2 Mul(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p) size += Mul(p.rect.size, anchorMax - anchorMin);
                else if (gameObject != null && gameObject.GetComponent<Canvas>() != null)
                {
                    sizeDelta = size = new Vector2(Screen.width, Screen.height);
                    Vector2 centre = Mul(pivot, size);
                    if ((Vector2)localPosition != centre) localPosition = new Vector3(centre.x, centre.y, localPosition.z);
                }
                return new Rect(-Mul(pivot, size), size);
            }
        }

        Vector2 AnchorPoint()
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            return r.min + Mul(r.size, anchorMin + Mul(anchorMax - anchorMin, pivot));
        }

        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorPoint();
            set { Vector2 a = AnchorPoint() + value; localPosition = new Vector3(a.x, a.y, localPosition.z); }
        }

        internal Rect ScreenRect()
        {
            Rect r = rect;
            Vector3 a = TransformPoint(r.min), b = TransformPoint(r.max);
            return new Rect(a, b - a);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            _ = rect.rect;
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class Sprite : Object { }
    public class Font : Object { }
}
