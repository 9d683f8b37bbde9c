// Stand-in for the game engine (UnityEngine): a plain perspective Camera and the OnMouse* messages through Camera.main.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        static GameObject hover, pressed;

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Runtime.objects)
                    if (go != null && go.activeInHierarchy)
                        foreach (Camera c in go.GetComponents<Camera>())
                            if (c.enabled)
                            {
                                if (go.CompareTag("MainCamera")) return c;
                                // When no enabled camera is tagged MainCamera, this stub falls
                                // back to the first enabled camera it found. Unity's Camera.main
                                // gives null in that case.
                                first ??= c;
                            }
                return first;
            }
        }

        float TanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360);
        static float Aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float th = TanHalf, z = p.z;
            var local = new Vector3((2 * p.x / Screen.width - 1) * th * Aspect * z, (2 * p.y / Screen.height - 1) * th * z, z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float th = TanHalf, z = l.z == 0 ? 1e-6f : l.z;
            return new Vector3((l.x / (z * th * Aspect) + 1) * 0.5f * Screen.width, (l.y / (z * th) + 1) * 0.5f * Screen.height, l.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(o, o - transform.position);
        }

        internal static void ResetState() { hover = pressed = null; }

        // Before Update: hover enter/over/exit, down, drag and up for the collider under the mouse.
        internal static void MouseStep()
        {
            Camera cam = main;
            GameObject now = null;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, cam.farClipPlane))
                now = hit.collider.gameObject;
            if (hover != now)
            {
                if (hover != null) Physics.Send(hover, "OnMouseExit", null);
                if (now != null) Physics.Send(now, "OnMouseEnter", null);
                hover = now;
            }
            if (hover != null) Physics.Send(hover, "OnMouseOver", null);
            bool down = Input.GetMouseButtonDown(0);
            if (pressed != null && !down && Input.GetMouseButton(0)) Physics.Send(pressed, "OnMouseDrag", null);
            if (down && hover != null) { pressed = hover; Physics.Send(pressed, "OnMouseDown", null); }
            // OnMouseUpAsButton is never sent here. Unity also sends it when the button is
            // released over the same collider that was pressed.
            if (Input.GetMouseButtonUp(0) && pressed != null) { Physics.Send(pressed, "OnMouseUp", null); pressed = null; }
        }
    }
}
