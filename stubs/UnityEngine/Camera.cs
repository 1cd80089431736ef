// Stand-in for Unity's Camera: a projection (perspective or orthographic) along the transform's forward, no rendering.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Rect rect = new Rect(0, 0, 1, 1); // viewport rectangle, 0..1 of the screen

        public float aspect
        {
            get
            {
                float w = Screen.width * rect.width, h = Screen.height * rect.height;
                return h > 0 ? w / h : 1f;
            }
        }

        // First enabled camera on an active object tagged "MainCamera", in creation order.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        // Half the view's width and height at distance 1 (perspective) or in world units (orthographic).
        void HalfExtents(out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            hw = hh * aspect;
        }

        // Screen pixels to -1..1 across this camera's viewport rectangle.
        void ScreenToNdc(Vector3 p, out float nx, out float ny)
        {
            float w = Screen.width * rect.width, h = Screen.height * rect.height;
            nx = w > 0 ? (p.x - rect.x * Screen.width) / w * 2f - 1f : 0f;
            ny = h > 0 ? (p.y - rect.y * Screen.height) / h * 2f - 1f : 0f;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx, ny, hw, hh;
            ScreenToNdc(position, out nx, out ny);
            HalfExtents(out hw, out hh);
            Transform t = transform;
            Vector3 r = t.right, u = t.up, f = t.forward, p = t.position;
            if (orthographic)
                return new Ray(p + r * (nx * hw) + u * (ny * hh) + f * nearClipPlane, f);
            Vector3 d = r * (nx * hw) + u * (ny * hh) + f;
            return new Ray(p + d * nearClipPlane, d);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx, ny, hw, hh;
            ScreenToNdc(position, out nx, out ny);
            HalfExtents(out hw, out hh);
            Transform t = transform;
            float z = position.z, s = orthographic ? 1f : z;
            return t.position + t.right * (nx * hw * s) + t.up * (ny * hh * s) + t.forward * z;
        }

        // x, y in 0..1 across the view; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up), z = Vector3.Dot(d, t.forward);
            float hw, hh;
            HalfExtents(out hw, out hh);
            float s = orthographic ? 1f : z;
            if (Math.Abs(s) < 1e-12f) s = 1e-12f;
            return new Vector3((x / (hw * s) + 1f) * 0.5f, (y / (hh * s) + 1f) * 0.5f, z);
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 v = WorldToViewportPoint(point);
            return v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }
    }
}
