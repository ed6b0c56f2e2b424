/*
 * Stand-in for the Unity engine's core (UnityEngine): objects, components, the hierarchy, the
 * lifecycle messages, coroutines, scene loading, and a host (Engine) that runs frames and delivers
 * taps and drags the way Unity's event system does. Positions, rotations and scales are plain
 * values with no parent composition: position is localPosition and rotation is localRotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.kept.Add(target is Component c ? c.gameObject : (GameObject)target); }
        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }
        public static Object FindObjectOfType(Type type) { return Engine.Walk().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name. Unity's Object.ToString adds the type in parentheses after the
        /// name, so log text built from objects reads differently here than in Unity.
        /// </summary>
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly Transform ownTransform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here gets a RectTransform, so a cast of any transform to RectTransform
            // succeeds and sizeDelta is always there. In Unity, new GameObject gets a plain
            // Transform, and that cast fails unless a UI component has replaced it.
            ownTransform = new RectTransform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>Finds an active object by name anywhere in the loaded hierarchy.</summary>
        public static GameObject Find(string name) { return Engine.Walk().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        /// <summary>Calls the named method on every script of this object; a string value is converted to the
        /// parameter's type, and a missing Component argument (a trigger's other collider) is a plain one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName);
                if (m == null || b.destroyed) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = new object[ps.Length];
                if (ps.Length == 1)
                {
                    Type p = ps[0].ParameterType;
                    args[0] = value == null && typeof(Component).IsAssignableFrom(p) ? Activator.CreateInstance(p)
                        : value is string s && p != typeof(string) ? Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture) : value;
                }
                Engine.Guard(() => m.Invoke(b, args));
            }
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 position { get { return localPosition; } set { localPosition = value; } }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// worldPositionStays is ignored, since positions here are plain local values. In Unity,
        /// passing true (the default) recomputes the local position, rotation and scale so the
        /// world pose is unchanged under the new parent.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Reparent(newParent);
            Engine.Refresh(gameObject);
        }

        internal void Reparent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this); else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this); else Engine.roots.Add(gameObject);
        }

        /// <summary>Follows a "/"-separated path of child names; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true; }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal long frame;
        internal double until;
    }

    /// <summary>
    /// The host: runs frames (Start, Update, coroutines, end of frame, deferred destroys and scene
    /// loads), delivers pointer events, and resets the world between runs.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> queued = new List<Action>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool inEndOfFrame;
        static long frameCount;
        static double time;

        /// <summary>Every live object, roots first, depth first.</summary>
        public static IEnumerable<GameObject> Walk() { return roots.ToList().SelectMany(r => Subtree(r)); }
        static IEnumerable<GameObject> Subtree(GameObject g) { return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject))); }

        /// <summary>Runs one frame of the given length: Start, queued input, Update, coroutines, end of
        /// frame, then deferred destroys and the scene load.</summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)time;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.onEnabled && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            List<Action> input = queued.ToList();
            queued.Clear();
            foreach (Action action in input) Guard(action);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.destroyed) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray()) if (Ready(c, false)) Step(c);
            inEndOfFrame = true;
            foreach (Coroutine c in routines.ToArray()) if (Ready(c, true)) Step(c);
            inEndOfFrame = false;
            routines.RemoveAll(c => c.done);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject root in roots.ToArray()) if (!kept.Contains(root)) DestroyNow(root);
                SceneManager.Loaded(scene);
            }
        }

        /// <summary>Runs the given span of game time in fixed steps, without sleeping.</summary>
        public static void Run(float seconds, float step = 0.02f)
        {
            for (double end = time + seconds - 1e-6; time < end;) RunFrame(step);
        }

        /// <summary>Destroys every object, kept ones too, and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); behaviours.Clear(); routines.Clear(); destroyQueue.Clear(); kept.Clear(); queued.Clear();
            sceneToLoad = null;
            frameCount = 0;
            time = 0;
            SceneManager.Loaded(null, false);
        }

        /// <summary>Runs the action in the next frame, after Start and before Update, where Unity's event
        /// system delivers input and the activity's messages arrive.</summary>
        public static void Queue(Action action) { queued.Add(action); }

        /// <summary>A tap: every pointer-click handler of the first object, from the target up, that has one.</summary>
        public static void Click(GameObject target) { Queue(() => Deliver<IPointerClickHandler>(target, Pointer(target), (h, e) => h.OnPointerClick(e))); }
        public static void PointerDown(GameObject target) { Queue(() => Deliver<IPointerDownHandler>(target, Pointer(target), (h, e) => h.OnPointerDown(e))); }
        public static void PointerUp(GameObject target) { Queue(() => Deliver<IPointerUpHandler>(target, Pointer(target), (h, e) => h.OnPointerUp(e))); }

        /// <summary>Begins a drag on the target at from and moves the mouse to to in a few steps, a frame
        /// each; the last step and the end of the drag come in the next frame.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int steps = 5)
        {
            PointerEventData e = Pointer(target);
            Queue(() => { Input.mousePosition = from; Deliver<IBeginDragHandler>(target, e, (h, d) => h.OnBeginDrag(d)); });
            for (int i = 1; i <= steps; i++)
            {
                RunFrame(0.02f);
                Vector2 at = Vector2.Lerp(from, to, (float)i / steps);
                Queue(() => { Input.mousePosition = at; Deliver<IDragHandler>(target, e, (h, d) => h.OnDrag(d)); });
            }
            Queue(() => Deliver<IEndDragHandler>(target, e, (h, d) => h.OnEndDrag(d)));
        }

        static PointerEventData Pointer(GameObject target)
        {
            return new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = target }, position = Input.mousePosition };
        }

        static void Deliver<T>(GameObject target, PointerEventData e, Action<T, PointerEventData> call)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = t.gameObject.components.Where(c => c is T && c is MonoBehaviour b && b.onEnabled).Cast<T>().ToList();
                foreach (T h in handlers) Guard(() => call(h, e));
                if (handlers.Count > 0) return;
            }
        }

        /// <summary>Runs a script callback; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        static void Call(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null || m.GetParameters().Length > 0) return;
            Guard(() =>
            {
                if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
            });
        }

        /// <summary>Brings every script under go in line with its active state: Awake and OnEnable when it
        /// becomes active, OnDisable (which stops its coroutines) when it goes inactive.</summary>
        internal static void Refresh(GameObject go)
        {
            bool live = go.activeInHierarchy;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed) continue;
                if (live && !b.awoken) { b.awoken = true; behaviours.Add(b); Call(b, "Awake"); }
                if (live && !b.onEnabled && go.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
                else if (!live && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); b.StopAllCoroutines(); }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); behaviours.Remove(mb); }
                return;
            }
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            if (go.destroyed) return;
            go.active = false;
            Refresh(go);
            go.transform.Reparent(null);
            roots.Remove(go);
            kept.Remove(go);
            foreach (GameObject g in Subtree(go).ToList())
            {
                g.destroyed = true;
                foreach (Component part in g.components)
                {
                    part.destroyed = true;
                    if (part is MonoBehaviour mb) behaviours.Remove(mb);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; return; }
            c.frame = frameCount + (inEndOfFrame ? 1 : 0);
            if (c.routine.Current is WaitForSeconds w) c.until = time + w.seconds - 1e-6;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.done || c.owner.destroyed || !c.owner.onEnabled) return false;
            object wait = c.routine.Current;
            if (wait is WaitForEndOfFrame) return endOfFrame && frameCount >= c.frame;
            if (endOfFrame || frameCount <= c.frame) return false;
            if (wait is WaitForSeconds) return time >= c.until;
            if (wait is Coroutine inner) return inner.done;
            return true;
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { active = source.active };
            if (parent != null) copy.transform.Reparent(parent);
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation;
            to.localScale = from.localScale; to.sizeDelta = from.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.Attach(copy);
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies a component's serialized fields (public or [SerializeField]); references into the
        /// copied hierarchy point at the copies, and an event keeps only the listeners the scene wired.</summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object value = f.GetValue(from);
                    if (value is Events.UnityEvent e) value = e.SceneCopy();
                    else if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }
    }
}
