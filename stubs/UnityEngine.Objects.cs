// Stand-in for the Unity engine's object model (Object, GameObject, components, MonoBehaviour
// messages and coroutines), written for this game's scripts; it is not Unity. PlayerLoop at the end
// is the stand-in's own entry for a host and has no Unity counterpart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Calls act at once: SetActive, enabled, AddComponent and Destroy send Awake, OnEnable,
    /// OnDisable and OnDestroy inside the call, while Start, Update and coroutine steps wait for
    /// PlayerLoop.Frame; Destroy also marks the object gone at once, where Unity waits until after
    /// the current frame's updates.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; } = "";

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which applies it to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = Instantiate(original, parent);
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Copies the whole hierarchy and the serialized fields of every component; references that
        /// point inside the copied hierarchy are pointed at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var held = GameObject.hold;
            GameObject.hold = true;
            var clone = CloneTree(original, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            clone.name = original.name + "(Clone)";
            clone.transform.parent = parent;
            GameObject.hold = held;
            clone.Refresh();
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, null) { active = source.active };
            map[source] = go;
            foreach (var c in source.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = go.transform;
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.IsDefined(typeof(CompilerGeneratedAttribute))))
                        f.SetValue(to, Copy(f.GetValue(from), map));
                }
            }
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                // Delegate fields are carried over to the clone, retargeted at the copy of their
                // target, unlike Unity, which does not serialize plain delegates and so does not
                // copy them.
                case Delegate d:
                    var target = Copy(d.Target, map);
                    return target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method);
                case IList list when !(value is Array):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            var type = value.GetType();
            if (type.IsValueType || type == typeof(string) || !(type.IsSerializable || type.IsDefined(typeof(CompilerGeneratedAttribute))))
                return value;
            var copy = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>
        /// Any other Object, such as a ScriptableObject, is left as it is here, unlike Unity, which
        /// destroys it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Kill();
            else if (obj is Component c && !c.destroyed)
            {
                c.destroyed = true;
                (c as MonoBehaviour)?.Destroyed();
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Here a child keeps its whole root hierarchy, whereas Unity applies this only to root
        /// objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent) t = t.parent;
            t.gameObject.keep = true;
        }

        /// <summary>Active objects and enabled components, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static bool hold;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public Transform transform { get; private set; }

        /// <summary>
        /// An explicit null array creates an object with no Transform, unlike Unity, where every
        /// GameObject gets one; an omitted list gives an empty array and so a Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            if (components == null) return;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
            if (c is MonoBehaviour b) PlayerLoop.behaviours.Add(b);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where this object's hierarchy changed state.</summary>
        internal void Refresh()
        {
            if (hold) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Sync();
            foreach (var child in transform.children.ToList()) child.gameObject.Refresh();
        }

        internal void Kill()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            destroyed = true;
            foreach (var c in components.ToList())
            {
                c.destroyed = true;
                (c as MonoBehaviour)?.Destroyed();
            }
            transform.parent = null;
            all.Remove(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!hold) (c as MonoBehaviour)?.Sync();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                m_Enabled = value;
                (this as MonoBehaviour)?.Sync();
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        /// <summary>Calls the message if this class or a base class declares it, private or not.</summary>
        internal void Send(string message)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                m.Invoke(this, null);
                return;
            }
        }

        internal void Sync()
        {
            var live = !destroyed && gameObject.activeInHierarchy;
            if (live && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!live) StopAllCoroutines();
            var now = live && enabled && !destroyed;
            if (now == on) return;
            on = now;
            Send(now ? "OnEnable" : "OnDisable");
        }

        /// <summary>Sends OnDisable, then OnDestroy where Awake was sent; called once, as it is destroyed.</summary>
        internal void Destroyed()
        {
            Sync();
            if (awoken) Send("OnDestroy");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines()
        {
            foreach (var c in PlayerLoop.coroutines.Where(c => c.owner == this)) c.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the object is made: Awake and OnEnable are not sent, unlike Unity, which sends them
        /// to a new ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parent_;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        [SerializeField] private Vector3 m_LocalEuler;

        /// <summary>
        /// Reparenting keeps the local position, so the world position moves, unlike Unity, where
        /// setting parent keeps the world position: a child at local (1, 0, 0) moved under a parent
        /// at (5, 0, 0) ends at world (6, 0, 0) here.
        /// </summary>
        public Transform parent
        {
            get => parent_;
            set
            {
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetAsLastSibling() => parent = parent;

        // The stand-in keeps no rotation or scale in its positions: a world position is the parent's
        // plus the local one.
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public Vector3 localEulerAngles
        {
            get => m_LocalEuler;
            set => m_LocalEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        /// <summary>
        /// The sum is not wrapped: a parent at 300 degrees and a child at 100 give 400 here, where
        /// Unity reports 40.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => parent ? parent.eulerAngles + localEulerAngles : localEulerAngles;
            set => localEulerAngles = parent ? value - parent.eulerAngles : value;
        }

        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
    }

    /// <summary>The anchored position stands for the local position; anchors are kept as set.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame = -1;
        internal bool done;

        /// <summary>
        /// WaitForEndOfFrame falls to the last case, so it resumes on the next frame, not at the
        /// end of the same frame as in Unity.
        /// </summary>
        bool Ready() => frame < Time.frameCount && wait switch
        {
            float until => Time.time >= until - 1e-4f,
            CustomYieldInstruction c => !c.keepWaiting,
            Coroutine c => c.done,
            _ => true
        };

        /// <summary>Runs to the next yield; a yielded IEnumerator runs nested at once.</summary>
        internal void Step()
        {
            if (done || !Ready()) return;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (done) return;
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = top.Current is WaitForSeconds w ? Time.time + w.seconds : top.Current;
                frame = Time.frameCount;
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
        public override bool keepWaiting => predicate();
    }

    /// <summary>
    /// The stand-in's own player loop, for the host: each frame loads a requested scene, calls
    /// Start and Update, steps the coroutines and then the tweens, at a fixed Time.deltaTime.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.LoadPending();
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var b in behaviours.ToList().Where(b => b.on && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours.ToList().Where(b => b.on && b.started)) b.Send("Update");
            foreach (var c in coroutines.ToList()) c.Step();
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Update(Time.deltaTime);
        }

        public static void Run(float seconds)
        {
            for (var t = 0f; t < seconds - 1e-4f; t += Time.deltaTime) Frame();
        }
    }
}
