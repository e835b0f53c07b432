// Stand-in for Unity's API: UnityEngine.Object and the serialization attributes. Not Unity: just
// enough of the engine for the scripts in src/ to run headless (see Host.cs for the frame loop).
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static void Destroy(Object obj) => Host.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.dontDestroy = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Host.Clone(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Host.Clone(original, position, rotation, parent);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
