// Stand-in for Unity's API: GameObject, Component, Behaviour and MonoBehaviour. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab;
        [NonSerialized] internal bool dontDestroy;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Unity's obsolete property, which src/ still uses.</summary>
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Host.FillSerialized(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.InScene && go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(go => go.InScene && go.activeInHierarchy && go.tag == tag);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        /// <summary>Stops only the coroutine running this same enumerator.</summary>
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(c => c.routine == routine);

        public void StopAllCoroutines() => Host.StopCoroutines(c => c.owner == this);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));

        public static void print(object message) => Console.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal double since;
        internal bool stopped;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
