// Stands in for UnityEngine.Component and Behaviour: parts attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        /// <summary>
        /// A plain string comparison that accepts any tag, while Unity reports a tag missing from
        /// the project's tag list as an error.
        /// </summary>
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, enabledCalled, started;
        public bool enabled { get => on; set { if (on == value) return; on = value; Host.Sync(go); } }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }
}
