// Stand-in for Unity's API: Transform. Not Unity: world position and rotation are stored, and
// moving or turning a transform carries its children along.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Vector3 m_Position;
        [NonSerialized] internal Quaternion m_Rotation = Quaternion.identity;
        [NonSerialized] Transform m_Parent;
        [NonSerialized] readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// A plain field in this stub: changing it neither scales nor moves the children, unlike
        /// Unity, where a parent's scale applies to everything below it.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => m_Position;
            set
            {
                var delta = value - m_Position;
                foreach (var t in Descendants()) t.m_Position = t.m_Position + delta;
                m_Position = value;
            }
        }

        public Quaternion rotation
        {
            get => m_Rotation;
            set
            {
                var q = value.Normalized();
                var delta = q * m_Rotation.Inverse();
                foreach (var t in Descendants())
                {
                    t.m_Position = m_Position + delta * (t.m_Position - m_Position);
                    t.m_Rotation = delta * t.m_Rotation;
                }
                m_Rotation = q;
            }
        }

        public Quaternion localRotation => m_Parent == null ? m_Rotation : m_Parent.m_Rotation.Inverse() * m_Rotation;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => m_Parent;
            set
            {
                if (!ReferenceEquals(m_Parent, null)) m_Parent.children.Remove(this);
                m_Parent = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
            }
        }

        public Transform root => m_Parent == null ? this : m_Parent.root;

        public Transform GetChild(int index) => children[index];

        internal IReadOnlyList<Transform> Children => children;

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        IEnumerable<Transform> Descendants()
        {
            foreach (var child in children.ToArray())
            {
                yield return child;
                foreach (var t in child.Descendants()) yield return t;
            }
        }
    }
}
