// Stand-in for the Unity engine's player loop, with Time. Not Unity: the host-only members here
// (Frame, Run, Clear, Prefab) are for example/ and tests/, which do the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.Step;
        public static float time => (float)Host.now;
        public static float timeScale = 1;
    }

    public static class Host
    {
        internal const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        internal static int frameCount;
        internal static double now;

        /// <summary>Host-only: one frame of Unity's loop.</summary>
        public static void Frame()
        {
            frameCount++;
            now = frameCount * (double)Step;
            foreach (var b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Call(b, "FixedUpdate");
            foreach (var body in Live().SelectMany(go => go.components.OfType<Rigidbody2D>()))
            {
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Step);
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Call(b, "Update");
            foreach (var c in coroutines.ToArray()) Resume(c);
            foreach (var due in invokes.Where(i => i.due <= now + 1e-6).ToArray())
            {
                invokes.Remove(due);
                if (due.owner) Call(due.owner, due.method);
            }
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Host-only: runs the frames of the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        /// <summary>Host-only: empties the scene and resets time and input.</summary>
        public static void Clear()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            sceneToLoad = null;
            frameCount = 0;
            now = 0;
            Input.Reset();
            Cursor.visible = true;
        }

        /// <summary>Host-only: keeps the object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.prefab = true;
            return root;
        }

        static IEnumerable<GameObject> Live() => objects.Where(go => go.InScene && go.activeInHierarchy).ToArray();

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToArray();
        }

        /// <summary>Sends a message to every behaviour of the active objects of the scene.</summary>
        internal static void Broadcast(string message, object value = null)
        {
            foreach (var b in Behaviours()) Call(b, message, value);
        }

        internal static void Call(object target, string name, object value = null)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c)).ToArray())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        static void Resume(Coroutine c)
        {
            if (c.stopped) return;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
            {
                StopCoroutines(x => x == c);
                return;
            }
            if (frameCount <= c.frame) return;
            var ready = c.wait switch
            {
                WaitForSeconds w => now + 1e-6 >= c.since + w.seconds,
                WaitUntil u => u.predicate(),
                _ => true,
            };
            if (ready) Advance(c);
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                StopCoroutines(x => x == c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            c.since = now;
        }

        internal static void Destroy(Object target, float t)
        {
            if (target) destroys.Add((target, now + t));
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.due <= now + 1e-6).ToArray())
            {
                destroys.Remove(d);
                if (d.target is GameObject go) DestroyNow(go);
                else if (d.target is Component c && c) DestroyNow(c);
            }
            if (sceneToLoad != null)
            {
                SceneManager.active = new Scene { name = sceneToLoad };
                sceneToLoad = null;
                foreach (var go in objects.Where(go => go.InScene && go.transform.parent == null && !go.dontDestroy).ToArray())
                {
                    DestroyNow(go);
                }
                Broadcast("OnLevelWasLoaded", 0);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.Children.ToArray()) DestroyNow(child.gameObject);
            foreach (var c in go.components.ToArray()) DestroyNow(c);
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyNow(Component c)
        {
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>Instantiate: copies the object with its children and components.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, true);
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.m_Position = original.transform.m_Position;
            copy.transform.m_Rotation = original.transform.m_Rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (var child in original.transform.Children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, bool serializedOnly)
        {
            foreach (var f in Fields(from.GetType(), serializedOnly)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var type = value.GetType();
            if (value is Object || value is Delegate || value is string || type.IsValueType || !type.IsSerializable) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            var instance = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, instance, map, false);
            return instance;
        }

        /// <summary>
        /// What Unity's serializer keeps: public or [SerializeField] fields of a script, and the
        /// data of the engine's own components.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!serializedOnly || !f.IsNotSerialized && !f.IsInitOnly
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Namespace?.StartsWith("UnityEngine") == true))
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>
        /// AddComponent: serialized fields still null are filled as Unity's serializer does: a
        /// UnityEvent or [Serializable] class gets a new instance, a string "", an array an empty one.
        /// </summary>
        internal static void FillSerialized(Component c)
        {
            foreach (var f in Fields(c.GetType(), true).Where(f => f.GetValue(c) == null))
            {
                var type = f.FieldType;
                if (type == typeof(string)) f.SetValue(c, "");
                else if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
                    && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    f.SetValue(c, Activator.CreateInstance(type));
                }
            }
        }
    }
}
