// Stand-in for the Unity engine's object model: objects, components, transforms, the message
// lifecycle, coroutines, Invoke, time, logging, attributes and the player loop (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool Destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Host.DestroyQueue.Add(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = Cloner.Clone(go);
            return (T)map[original];
        }

        public static bool operator ==(Object a, Object b)
        {
            var an = (object)a == null || a.Destroyed;
            var bn = (object)b == null || b.Destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Only the name is returned, so an unnamed object gives null, whereas Unity's ToString
        /// adds the type in parentheses after the name.
        /// </summary>
        public override string ToString() => name;
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelf = true;
        public bool IsPrefab;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            Host.Objects.Add(this);
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        public bool activeSelf => ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.ActiveSelf || (t.parent == null && t.gameObject.IsPrefab))
                    {
                        return false;
                    }
                }
                return !Destroyed;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.transform = transform ?? (Transform)c;
            Components.Add(c);
            Host.AllComponents.Add(c);
            Cloner.FillNulls(c, 0);
            c.OnAdded();
            Host.Refresh(c);
            return c;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.Components.OfType<T>()).ToArray();
        }

        public void SetActive(bool value)
        {
            if (ActiveSelf != value)
            {
                ActiveSelf = value;
                Host.RefreshTree(transform);
            }
        }

        /// <summary>
        /// The method runs on every script of the object, even when the object is inactive, and
        /// nothing happens when no script has it. Unity sends no message to an inactive object and,
        /// by default, logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in Components.OfType<MonoBehaviour>().ToList())
            {
                var m = Host.FindMethod(mb.GetType(), methodName);
                if (m != null && !mb.Destroyed)
                {
                    Host.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        protected internal virtual void EngineTick()
        {
        }

        protected internal virtual void OnAdded()
        {
        }

        protected internal virtual void OnCloned(Component source)
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool Enabled = true;

        public virtual bool enabled
        {
            get { return Enabled; }
            set
            {
                if (Enabled != value)
                {
                    Enabled = value;
                    Host.Refresh(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started, Running;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { Owner = this };
            c.Stack.Push(routine);
            Host.Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.Coroutines.Where(c => c.Owner == (object)this))
            {
                c.Done = true;
            }
        }

        /// <summary>
        /// A name with no parameterless method is skipped without a word when it comes due, whereas
        /// Unity logs that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Host.Invokes.Add(new Host.Invocation { Owner = this, Method = methodName, At = Time.time + time });
        }

        public void CancelInvoke() => Host.Invokes.RemoveAll(i => i.Owner == this);
        public void CancelInvoke(string methodName) => Host.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform _parent;
        /// <summary>
        /// These are fields, so one axis such as localPosition.x can be assigned in place. In Unity
        /// they are properties that return copies, and the same assignment does not compile.
        /// </summary>
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount => Children.Count;
        public Transform GetChild(int index) => Children[index];
        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();
        /// <summary>
        /// Every root gives 0 here, whereas Unity gives a root its index among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent.Children.IndexOf(this);

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t?.Children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var pos = position;
            var euler = eulerAngles;
            var scale = lossyScale;
            _parent?.Children.Remove(this);
            _parent = p;
            p?.Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                eulerAngles = euler;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Host.RefreshTree(this);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        internal Num.Matrix4x4 LocalMatrix => Num.Matrix4x4.CreateScale(localScale.x, localScale.y, localScale.z) * Rotation(localEulerAngles)
            * Num.Matrix4x4.CreateTranslation(localPosition.x, localPosition.y, localPosition.z);

        internal Num.Matrix4x4 WorldMatrix => _parent == null ? LocalMatrix : LocalMatrix * _parent.WorldMatrix;

        static Num.Matrix4x4 Rotation(Vector3 e) => Num.Matrix4x4.CreateRotationZ(e.z * Mathf.Deg2Rad)
            * Num.Matrix4x4.CreateRotationX(e.x * Mathf.Deg2Rad) * Num.Matrix4x4.CreateRotationY(e.y * Mathf.Deg2Rad);

        static Vector3 Apply(Vector3 v, Num.Matrix4x4 m)
        {
            var r = Num.Vector3.Transform(new Num.Vector3(v.x, v.y, v.z), m);
            return new Vector3(r.X, r.Y, r.Z);
        }

        public Vector3 TransformPoint(Vector3 p) => Apply(p, WorldMatrix);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return Num.Matrix4x4.Invert(WorldMatrix, out var inv) ? Apply(p, inv) : p - position;
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            // World angles are the parent's plus the local ones, axis by axis, wrapped into 0 to
            // 360, so a parent at z 350 and a child at z 20 gives z 10. Unity composes rotations
            // as quaternions, so the two agree only when every rotation turns about one shared
            // axis, such as z alone.
            get { return _parent == null ? localEulerAngles : Wrap(localEulerAngles + _parent.eulerAngles); }
            set { localEulerAngles = _parent == null ? value : Wrap(value - _parent.eulerAngles); }
        }

        static Vector3 Wrap(Vector3 e) => new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                for (var p = _parent; p != null; p = p._parent)
                {
                    s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
                }
                return s;
            }
        }

        public void Translate(Vector3 translation)
        {
            position += Apply(translation, Rotation(eulerAngles));
        }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (var c in Children.ToList())
            {
                foreach (var d in c.Subtree())
                {
                    yield return d;
                }
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Anchors are not modelled: the value is just localPosition's x and y. In Unity that holds
        /// only when the anchors' reference point lies on the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Done;
        object _wait;
        int _readyFrame;
        double _until;

        // Runs the routine until its next yield that must wait; a nested IEnumerator runs at once.
        internal void Advance()
        {
            while (!Done)
            {
                if (Time.frameCount < _readyFrame || Time.Now < _until - 1e-5
                    || (_wait is CustomYieldInstruction y && y.keepWaiting) || (_wait is Coroutine c && !c.Done))
                {
                    return;
                }
                _wait = null;
                _until = 0;
                var top = Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Host.Report(e);
                    Done = true;
                    return;
                }
                if (!moved)
                {
                    Stack.Pop();
                    Done = Stack.Count == 0;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    Stack.Push(nested);
                    continue;
                }
                _readyFrame = Time.frameCount + 1;
                _wait = current;
                if (current is WaitForSeconds w)
                {
                    _until = Time.Now + w.Seconds;
                }
            }
        }
    }

    public static class Time
    {
        internal static double Now, Unscaled;
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>
        /// Every frame lasts exactly 1/60 second, so deltaTime is always 1/60 times timeScale,
        /// whereas Unity measures the real length of each frame.
        /// </summary>
        public const float Step = 1f / 60;
        public static float time => (float)Now;
        public static float unscaledTime => (float)Unscaled;
        public static float deltaTime => Step * timeScale;
    }

    public static class Debug
    {
        /// <summary>
        /// Both write to standard output, with errors prefixed by "error: ", whereas Unity writes
        /// them to its console and player log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);

        /// <summary>
        /// Nothing is drawn here, whereas Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>
    /// The player loop: what the Unity player does each frame, driven by the host program.
    /// </summary>
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public double At;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> AllComponents = new List<Component>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool Loading;
        public static float Horizontal;
        public static int TapFrame = -1;
        public static event Action LateTick;
        public static event Action Cleared;

        public static void Tap() => TapFrame = Time.frameCount + 1;
        /// <summary>
        /// The object whose OnMouseDown is running, else null.
        /// </summary>
        public static GameObject Clicked { get; private set; }

        public static void Click(GameObject go)
        {
            Clicked = go;
            go.SendMessage("OnMouseDown");
            Clicked = null;
        }

        public static void Run(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds / Time.Step); i++)
            {
                Frame();
            }
        }

        public static void LoadScene()
        {
            Loading = false;
            foreach (var go in Objects.ToList().Where(o => o.transform.parent == null))
            {
                RefreshTree(go.transform);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.Now += Time.deltaTime;
            Time.Unscaled += Time.Step;
            Physics2D.Step();
            for (var guard = 0; PendingStart.Count > 0 && guard < 10; guard++)
            {
                var list = PendingStart.ToList();
                PendingStart.Clear();
                foreach (var mb in list.Where(m => m.Running && !m.Started))
                {
                    mb.Started = true;
                    Message(mb, "Start");
                }
            }
            foreach (var mb in Active<MonoBehaviour>().ToList())
            {
                if (mb.Started && mb.Running)
                {
                    Message(mb, "Update");
                }
            }
            foreach (var c in Coroutines.ToList())
            {
                c.Advance();
            }
            Coroutines.RemoveAll(c => c.Done);
            foreach (var i in Invokes.Where(i => i.At <= Time.Now + 1e-5).ToList())
            {
                Invokes.Remove(i);
                if (i.Owner != null)
                {
                    Message(i.Owner, i.Method);
                }
            }
            foreach (var mb in Active<MonoBehaviour>().ToList())
            {
                if (mb.Started && mb.Running)
                {
                    Message(mb, "LateUpdate");
                }
            }
            foreach (var c in Active<Component>().ToList())
            {
                c.EngineTick();
            }
            LateTick?.Invoke();
            FlushDestroyed();
        }

        /// <summary>
        /// Every live component of type T whose object is active in the scene (Behaviours only when
        /// enabled), in creation order.
        /// </summary>
        public static IEnumerable<T> Active<T>()
        {
            for (var i = 0; i < AllComponents.Count; i++)
            {
                var c = AllComponents[i];
                if (c is T t && !c.Destroyed && (!(c is Behaviour b) || b.Enabled) && c.gameObject.activeInHierarchy)
                {
                    yield return t;
                }
            }
        }

        public static void Reset()
        {
            foreach (var o in Objects)
            {
                o.Destroyed = true;
            }
            foreach (var c in AllComponents)
            {
                c.Destroyed = true;
            }
            Objects.Clear();
            AllComponents.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            DestroyQueue.Clear();
            PendingStart.Clear();
            Time.Now = Time.Unscaled = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Horizontal = 0;
            TapFrame = -1;
            Loading = false;
            Cleared?.Invoke();
        }

        static void FlushDestroyed()
        {
            while (DestroyQueue.Count > 0)
            {
                var list = DestroyQueue.ToList();
                DestroyQueue.Clear();
                foreach (var o in list.Where(o => !o.Destroyed))
                {
                    var comps = o is GameObject go ? go.transform.Subtree().SelectMany(t => t.gameObject.Components).ToList() : new List<Component> { (Component)o };
                    foreach (var mb in comps.OfType<MonoBehaviour>())
                    {
                        if (mb.Running)
                        {
                            mb.Running = false;
                            Message(mb, "OnDisable");
                        }
                        if (mb.Awoken)
                        {
                            Message(mb, "OnDestroy");
                        }
                    }
                    foreach (var c in comps)
                    {
                        c.Destroyed = true;
                        c.gameObject.Components.Remove(c);
                        c.gameObject.Destroyed |= c is Transform;
                        Coroutines.RemoveAll(r => r.Owner == (object)c);
                        Invokes.RemoveAll(i => i.Owner == (object)c);
                    }
                    if (o is GameObject g)
                    {
                        g.transform.parent?.Children.Remove(g.transform);
                    }
                }
                AllComponents.RemoveAll(c => c.Destroyed);
                Objects.RemoveAll(g => g.Destroyed);
            }
        }

        internal static void RefreshTree(Transform root)
        {
            foreach (var t in root.Subtree())
            {
                foreach (var c in t.gameObject.Components.ToList())
                {
                    Refresh(c);
                }
            }
        }

        // Brings a script's lifecycle in line with its object's state: Awake and OnEnable when it
        // becomes active, OnDisable (and its coroutines stopped) when it stops.
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb) || Loading || mb.Destroyed)
            {
                return;
            }
            var active = mb.gameObject.activeInHierarchy;
            if (active && !mb.Awoken)
            {
                mb.Awoken = true;
                Message(mb, "Awake");
                active = mb.gameObject.activeInHierarchy;
            }
            var run = active && mb.Enabled && !mb.Destroyed;
            if (run && !mb.Running)
            {
                mb.Running = true;
                Message(mb, "OnEnable");
                if (!mb.Started)
                {
                    PendingStart.Add(mb);
                }
            }
            else if (!run && mb.Running)
            {
                mb.Running = false;
                Message(mb, "OnDisable");
                if (!active)
                {
                    mb.StopAllCoroutines();
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!Methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                Methods[(type, name)] = m;
            }
            return m;
        }

        static void Message(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m != null && m.GetParameters().Length == 0)
            {
                Call(mb, m, null);
            }
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        // Like Unity, an exception in a script is logged and the frame goes on.
        internal static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    /// <summary>
    /// Instantiate's deep copy and the serializer's rule that serialized lists and classes are
    /// never null.
    /// </summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

        // Public and [SerializeField] fields of serializable types (all fields if all), the engine's own
        // base classes left out; JsonUtility writes and reads the same fields.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    // Fields marked [NonSerialized] are not excluded, so Instantiate copies them
                    // and FillNulls fills them. Unity's serializer skips them.
                    if (all || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any struct counts as serializable here, whereas Unity serializes only its own
            // structs and those marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            var e = Element(t);
            if (e != null)
            {
                return Element(e) == null && Serializable(e);
            }
            return IsData(t);
        }

        // A [Serializable] class of the game or an asset, not the runtime's own collections.
        static bool IsData(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        internal static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static void FillNulls(object o, int depth)
        {
            if (depth > 5 || IsEngine(o.GetType()))
            {
                return;
            }
            foreach (var f in SerializedFields(o.GetType(), false))
            {
                if (f.GetValue(o) == null && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    var v = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true);
                    f.SetValue(o, v);
                    FillNulls(v, depth + 1);
                }
            }
        }

        internal static Dictionary<Object, Object> Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var loading = Host.Loading;
            Host.Loading = true;
            var root = CopyTree(original.transform, null, map);
            root.localPosition = original.transform.position;
            root.localEulerAngles = original.transform.eulerAngles;
            root.gameObject.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    var dst = (Component)pair.Value;
                    foreach (var f in SerializedFields(src.GetType(), IsEngine(src.GetType())))
                    {
                        f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                    }
                    if (src is Behaviour b)
                    {
                        ((Behaviour)dst).Enabled = b.Enabled;
                    }
                    dst.OnCloned(src);
                }
            }
            Host.Loading = loading;
            Host.RefreshTree(root);
            return map;
        }

        static Transform CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.gameObject.name, src.GetType()) { layer = src.gameObject.layer, tag = src.gameObject.tag };
            go.ActiveSelf = src.gameObject.ActiveSelf;
            var t = go.transform;
            map[src.gameObject] = go;
            map[src] = t;
            t.localPosition = src.localPosition;
            t.localEulerAngles = src.localEulerAngles;
            t.localScale = src.localScale;
            t.SetParent(parent, false);
            if (src is RectTransform r)
            {
                ((RectTransform)t).sizeDelta = r.sizeDelta;
                ((RectTransform)t).pivot = r.pivot;
            }
            foreach (var c in src.gameObject.Components.Where(c => !(c is Transform)))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (var child in src.Children)
            {
                CopyTree(child, t, map);
            }
            return t;
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType || depth > 8)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out var m) ? m : o;
            }
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (var i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list)
                {
                    copy.Add(Copy(x, map, depth + 1));
                }
                return copy;
            }
            if (IsData(v.GetType()))
            {
                var copy = Activator.CreateInstance(v.GetType(), true);
                foreach (var f in SerializedFields(v.GetType(), false))
                {
                    f.SetValue(copy, Copy(f.GetValue(v), map, depth + 1));
                }
                return copy;
            }
            return v;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
