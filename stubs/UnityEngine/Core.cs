// Stand-in for Unity's object model, component lifecycle and coroutines, written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        /// <summary>
        /// Only this bool conversion treats a destroyed object as false. The class declares no ==
        /// or != operator, so comparing a destroyed object with null gives false here, unlike
        /// Unity, whose overloaded == reports it equal to null.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Clone(original, position, rotation);

        static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (T)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var added = new List<Component>();
            GameObject root = CopyObject(source, null, map, added);
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var c in added)
                for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.FieldType.IsValueType && f.GetValue(c) is Object o && map.TryGetValue(o, out var repl) && f.FieldType.IsInstanceOfType(repl))
                            f.SetValue(c, repl);
            foreach (var c in added) PlayerLoop.Register(c);
            PlayerLoop.Refresh(root);
            return (T)map[original];
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> added)
        {
            var go = new GameObject(src.name, src.activeSelf, null);
            map[src] = go;
            foreach (var c in src.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.go = go;
                copy.ResetState();
                go.components.Add(copy);
                map[c] = copy;
                if (copy is Transform t)
                {
                    go.transform = t;
                    t.parentT = null;
                    t.children = new List<Transform>();
                    if (parent != null) { t.parentT = parent; parent.children.Add(t); }
                }
                else added.Add(copy);
            }
            foreach (var child in src.transform.children) CopyObject(child.gameObject, go.transform, map, added);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true, new Transform()) { }

        internal GameObject(string name, bool active, Transform t)
        {
            this.name = name;
            this.active = active;
            if (t != null) { t.go = this; transform = t; components.Add(t); }
            PlayerLoop.Register(this);
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.parentT)
                    if (!t.go.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            PlayerLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform existing) return existing;
                var old = transform;
                var rt = new RectTransform { go = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
                rt.parentT = old.parentT;
                rt.children = old.children;
                foreach (var child in rt.children) child.parentT = rt;
                if (rt.parentT != null) rt.parentT.children[rt.parentT.children.IndexOf(old)] = rt;
                components[components.IndexOf(old)] = rt;
                transform = rt;
                old.destroyed = true;
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.type != null && GetComponent(req.type) == null) AddComponent(req.type);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { c = (Component)RuntimeHelpers.GetUninitializedObject(type); }
            c.go = this;
            components.Add(c);
            PlayerLoop.Register(c);
            PlayerLoop.UpdateState(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found) return found;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>
        /// This matches only on the object's own name and never walks a path, unlike Unity, where a
        /// name containing '/' is followed through the hierarchy like a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in PlayerLoop.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, on;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;

        public override string name
        {
            get => go?.name;
            set { if (go != null) go.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);

        internal virtual void ResetState() { awoken = started = on = false; destroyed = false; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>
        /// With worldPositionStays true, only world position and rotation are kept and localScale
        /// is left as it was, unlike Unity, which also adjusts the local scale to keep the world
        /// scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentT) return;
            for (var p = newParent; p != null; p = p.parentT)
                if (p == this) throw new InvalidOperationException("Cannot parent a transform to itself or its child.");
            Vector3 world = position;
            Quaternion worldRot = rotation;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = world; rotation = worldRot; }
            PlayerLoop.Refresh(go);
        }

        /// <summary>
        /// World position is the parent's position plus localPosition, with the parent's rotation
        /// and scale ignored, unlike Unity, which transforms localPosition by the parent's full
        /// rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) => Find(n);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// The rect is always centred on the origin with sizeDelta as its size, so pivot and
        /// anchors play no part, unlike Unity, where both set the rect's offset and size and the
        /// size equals sizeDelta only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken) PlayerLoop.UpdateState(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override void ResetState() { base.ResetState(); routines = new List<Coroutine>(); }

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("Coroutine routine is null"); return null; }
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            routines.Add(co);
            PlayerLoop.coroutines.Add(co);
            PlayerLoop.Advance(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartNamed(methodName, false, null);
        public Coroutine StartCoroutine(string methodName, object value) => StartNamed(methodName, true, value);

        Coroutine StartNamed(string methodName, bool hasArg, object arg)
        {
            var m = PlayerLoop.FindMethod(GetType(), methodName, hasArg ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (go == null || !go.activeInHierarchy) return StartCoroutine(EmptyRoutine());
            return StartCoroutine((IEnumerator)m.Invoke(this, hasArg ? new[] { arg } : null));
        }

        static IEnumerator EmptyRoutine() { yield break; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in routines.ToArray())
                if (co.routine == routine) PlayerLoop.Finish(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in routines.ToArray()) PlayerLoop.Finish(co);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal int frame;
        internal double since;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
