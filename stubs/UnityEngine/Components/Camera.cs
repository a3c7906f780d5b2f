// Stands in for UnityEngine.Camera: settings plus a plain linear screen <-> world mapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> enabledCameras = new List<Camera>();
        public static Camera main =>
            enabledCameras.Find(c => c.CompareTag("MainCamera")) ?? (enabledCameras.Count > 0 ? enabledCameras[0] : null);

        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);

        void OnEnable() => enabledCameras.Add(this);
        void OnDisable() => enabledCameras.Remove(this);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// The math is always orthographic and centred on the camera here, ignoring orthographic,
        /// fieldOfView, rotation and pixelRect, while Unity projects by the camera's actual
        /// settings.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
        }
    }
}
