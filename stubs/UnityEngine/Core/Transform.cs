// Stands in for UnityEngine.Transform and RectTransform: the hierarchy and plain positions (no rendering).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>
        /// The world position only adds the parents' positions, ignoring their rotation and scale;
        /// Unity applies all three.
        /// </summary>
        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT is null ? value : value - parentT.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        /// <summary>
        /// Always the world forward axis, whatever the rotation; Unity's forward turns with the
        /// object.
        /// </summary>
        public Vector3 forward => Vector3.forward;
        public void Rotate(Vector3 eulers) => eulerAngles = eulerAngles + eulers;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            if (parentT is not null) parentT.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentT = p;
            if (p is not null) p.children.Add(this);
            else if (!gameObject.asset) Host.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Host.Sync(gameObject);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
