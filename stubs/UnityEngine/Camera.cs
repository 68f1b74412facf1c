// Stand-in for the Unity engine: Camera. Holds its settings and does the projection maths
// (world/viewport/screen points, rays) for a perspective or orthographic view; renders nothing.
// Camera.main is the first enabled camera on an active object tagged "MainCamera".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
        [field: SerializeField] public float nearClipPlane { get; set; } = 0.3f;
        [field: SerializeField] public float depth { get; set; }
        [field: SerializeField] public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
        }

        float pixelWidth => pixelRect.width;
        float pixelHeight => pixelRect.height;
        float? m_Aspect;

        // The screen's width over height unless set.
        public float aspect
        {
            // Once set, the aspect stays fixed here because this stub has no ResetAspect; in
            // Unity, ResetAspect returns it to the screen's ratio.
            get { return m_Aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
            set { m_Aspect = value; }
        }


        static IEnumerable<Camera> Enabled()
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Camera cam && cam.enabled) yield return cam;
            }
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Enabled())
                    if (c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }


        public static Camera[] allCameras => new List<Camera>(Enabled()).ToArray();


        // ---- projection ----

        Vector3 ToCamera(Vector3 world)
        {
            Transform t = transform;
            return Quaternion.Inverse(t.rotation) * (world - t.position);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = ToCamera(position);
            // Math.Abs makes a point behind the camera project as if it were in front, so its x
            // and y are not mirrored the way Unity's perspective projection mirrors them.
            float halfH = orthographic ? orthographicSize : Math.Abs(p.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(p.x / halfW * 0.5f + 0.5f, p.y / halfH * 0.5f + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            float halfH = orthographic ? orthographicSize : Math.Abs(z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfW = halfH * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, z);
            return transform.position + transform.rotation * local;
        }

        Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.forward);
            // A perspective ray here starts at the camera's position; in Unity it starts on the
            // near clip plane, along the same line.
            return new Ray(transform.position, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }
}
