// Stands in for UnityEngine.Object: name, destroyed-means-null, Instantiate, Destroy, Find.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        public override string ToString() => name;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, null, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, null, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // This marks the root of a child object kept; Unity applies DontDestroyOnLoad only to
            // root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Host.Live<T>()) return c;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => new List<T>(Host.Live<T>()).ToArray();
    }
}
