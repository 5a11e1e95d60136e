// Stand-in for the game engine's object model (UnityEngine): Object, Component, Behaviour,
// MonoBehaviour, GameObject, Transform and RectTransform, kept headless. The player loop that
// calls the scripts' messages is in StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A headless object model. Components sit in each GameObject's list, and transforms form a
    /// parent tree whose world values are composed on each read. Lifecycle messages, delayed
    /// invokes, coroutines, destruction and scene lookups go through StandIn's shared lists and
    /// calls. A blank GameObject, made when a lookup finds nothing, grows whatever children and
    /// components it is asked for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public string name
        {
            get => this is Component c && c.go != null ? c.go.name : objectName;
            set { if (this is Component c && c.go != null) c.go.name = value; else objectName = value; }
        }

        internal static bool IsNull(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        /// <summary>Clones a GameObject (with its children and components) or the GameObject of a component under the parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)StandIn.Clone(original, parent);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) StandIn.pendingDestroy.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in StandIn.scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T asGo) return asGo;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) return t;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }

        public bool CompareTag(string tag) => go.CompareTag(tag);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        [NonSerialized] private bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && go != null && go.inScene && go.activeInHierarchy && mb.awakened)
                {
                    if (value)
                    {
                        StandIn.Send(mb, "OnEnable");
                        StandIn.QueueStart(mb);
                    }
                    else
                    {
                        StandIn.Send(mb, "OnDisable");
                    }
                }
            }
        }

        internal void SetEnabledSilently(bool value) { enabledFlag = value; }

        public bool isActiveAndEnabled => enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awakened;
        [NonSerialized] internal bool started;

        /// <summary>Calls the named parameterless method of this object after the delay, in game time.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = StandIn.FindMethod(GetType(), methodName, Type.EmptyTypes);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            StandIn.invokes.Add(new StandIn.PendingInvoke { target = this, method = m, due = Time.time + Math.Max(0f, time), order = StandIn.invokeOrder++ });
        }

        public void CancelInvoke()
        {
            StandIn.invokes.RemoveAll(p => p.target == (object)this);
        }

        /// <summary>Runs the routine now up to its first yield, then once a frame or after its waits.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            StandIn.coroutines.Add(co);
            co.Resume();
            return co;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready => !done && Time.time >= resumeAt;

        internal void Resume()
        {
            while (stack.Count > 0)
            {
                if (Object.IsNull(owner)) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                else
                {
                    // Anything else that is yielded, a Coroutine included, waits only until time
                    // moves on. The engine waits for a yielded Coroutine to finish.
                    resumeAt = Time.time + 1e-6f;
                }
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool inScene;
        /// <summary>A blank placeholder made for a lookup that nothing answered: its children and components come into being when asked for.</summary>
        [NonSerialized] internal bool blank;
        private bool activeSelfFlag = true;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true, false) { }

        internal GameObject(string name, bool inScene, bool blank)
        {
            this.name = name;
            this.blank = blank;
            // Every GameObject gets a RectTransform as its transform. In the engine only UI
            // objects have one, and all others get a plain Transform.
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (inScene) StandIn.Register(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        /// <summary>
        /// This only compares strings, so any tag is accepted. The engine reports an error for a
        /// tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (!inScene) return;
            bool now = activeInHierarchy;
            if (!was && now) StandIn.Activate(this);
            else if (was && !now) StandIn.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour mb) StandIn.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c is T t ? t : default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // On a blank object, a missing component is added on demand when a concrete type is
            // found. The engine's GetComponent returns null instead.
            if (blank && typeof(Component).IsAssignableFrom(type))
            {
                Type made = StandIn.ConcreteFor(type);
                if (made != null) return AddComponent(made);
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>Finds an active object by name, or by a path of names from a root.</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject go in StandIn.scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == name) return go;
                }
                else if (go.tr.parentT == null && go.name == name.Substring(0, slash))
                {
                    Transform t = go.tr.Find(name.Substring(slash + 1));
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
            }
            // When nothing is found, this returns a new blank root object, unlike the engine,
            // which returns null. Here a comparison of the result with null is false.
            return StandIn.Blank(name, null, true);
        }
    }

    /// <summary>Position, rotation and scale in a parent-child tree; world values are composed from the parents.</summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos = Vector3.zero;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            // Only world position and rotation are kept, and localScale stays as it was. The
            // engine's SetParent also adjusts local scale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (go.blank)
                while (children.Count <= index) StandIn.Blank("GameObject", this, go.inScene);
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        /// <summary>Finds a direct child by name, or follows a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.go.name == part) { next = c; break; }
                // A blank transform makes a missing child by name, where the engine's Find returns
                // null.
                if (next == null && t.go.blank) next = StandIn.Blank(part, t, t.go.inScene).tr;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);

        private static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? 0f : a / b;

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    /// <summary>A transform with the size a UI element is laid out with. There is no layout: the anchored position is the local one.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
