// The stand-in's own entry (not part of the engine's surface): the headless player loop that the
// engine would run. It keeps the scene, sends the scripts' messages (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnApplicationPause/Quit) by reflection, runs Invoke
// calls and coroutines on a manual clock, and makes the blank placeholders that stand for scene
// objects and prefabs nothing made. A host or a test drives it with Step and the input calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class StandIn
    {
        internal sealed class PendingInvoke
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public float due;
            public long order;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static long invokeOrder;
        private static float fixedClock;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Length of one rendered frame in seconds.</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>True once the game asked to quit and was sent OnApplicationQuit.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Everything the scripts logged, errors included, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Empties the scene and sets every clock, input and record back to its start.</summary>
        public static void Reset()
        {
            // The old scene is unloaded: whatever still holds its objects sees them destroyed.
            foreach (GameObject go in scene.ToArray()) MarkDestroyed(go);
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingStart.Clear();
            Log.Clear();
            fixedClock = 0f;
            HasQuit = false;
            Time.ResetState();
            Input.ResetState();
            Physics2D.ResetState();
            Resources.ResetState();
            Application.ResetState();
            Screen.ResetState();
            EventSystem.ResetState();
            Random.InitState(0);
            AdMobManager.ResetState();
            Advertisements.Advertisement.ResetState();
            Purchasing.UnityPurchasing.ResetState();
            GooglePlayGames.PlayGamesPlatform.ResetState();
            Google.Developers.JavaObjWrapper.CallLog.Clear();
            AndroidJavaObject.CallLog.Clear();
            Gizmos.Lines.Clear();
        }

        /// <summary>Runs whole frames until the given game time has passed.</summary>
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        /// <summary>Runs one frame: starts, fixed steps with physics, input, Update, invokes and coroutines, LateUpdate, destroys.</summary>
        public static void Frame()
        {
            RunStarts();
            float fixedStep = Math.Max(0.0001f, Time.fixedDeltaTime);
            fixedClock += FrameTime;
            int steps = 0;
            while (fixedClock >= fixedStep && steps < 8)
            {
                fixedClock -= fixedStep;
                steps++;
                Time.inFixedStep = true;
                Time.fixedTimeValue += fixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(fixedStep);
                Time.inFixedStep = false;
            }
            if (steps == 8) fixedClock = 0f;
            Time.frameCountValue++;
            Time.timeValue += FrameTime;
            Time.deltaTimeValue = FrameTime;
            Input.BeginFrame();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            RunDestroys();
            Input.EndFrame();
            if (Application.quitRequested && !HasQuit) Quit();
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours(false)) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>The app is closed: every script gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            foreach (MonoBehaviour mb in Behaviours(false)) Send(mb, "OnApplicationQuit");
            HasQuit = true;
        }

        /// <summary>Presses and releases the pointer on a UI object, as the event system would deliver a tap; false when a pointer can't reach it.</summary>
        public static bool Tap(GameObject target)
        {
            if (!EventSystem.Reaches(target)) return false;
            var data = new PointerEventData(EventSystem.current) { position = target.transform.position };
            foreach (Component c in target.GetComponents<Component>())
                if (c is IPointerDownHandler h && Live(c)) h.OnPointerDown(data);
            foreach (Component c in target.GetComponents<Component>())
                if (c is IPointerUpHandler h && Live(c)) h.OnPointerUp(data);
            foreach (Component c in target.GetComponents<Component>())
                if (c is IPointerClickHandler h && Live(c)) h.OnPointerClick(data);
            return true;
        }

        /// <summary>The scene object at the path of names (root first); a missing root is made as a blank placeholder, whose missing children Transform.Find makes blank too.</summary>
        public static GameObject Placeholder(string path)
        {
            string[] parts = path.Split('/');
            GameObject root = scene.Find(go => !go.destroyed && go.tr.parentT == null && go.name == parts[0]) ?? Blank(parts[0], null, true);
            return parts.Length == 1 ? root : root.tr.Find(path.Substring(parts[0].Length + 1)).go;
        }

        private static bool Live(Component c) => !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        /// <summary>Every live component of type T in the scene, in the order they were made.</summary>
        public static List<T> FindAll<T>()
        {
            var found = new List<T>();
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed)
                    foreach (Component c in go.components)
                        if (!c.destroyed && c is T t) found.Add(t);
            return found;
        }

        // ---------------------------------------------------------------- scene bookkeeping

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            scene.Add(go);
        }

        internal static GameObject Blank(string name, Transform parent, bool inScene)
        {
            var go = new GameObject(name, inScene, true);
            if (parent != null)
            {
                go.tr.parentT = parent;
                parent.children.Add(go.tr);
            }
            return go;
        }

        /// <summary>The class a blank placeholder gets when asked for a component of the given type.</summary>
        internal static Type ConcreteFor(Type type)
        {
            if (type.IsInterface || type.ContainsGenericParameters) return null;
            if (type == typeof(Transform) || type == typeof(Component)) return null;
            if (!type.IsAbstract) return type;
            if (type == typeof(Renderer)) return typeof(SpriteRenderer);
            if (type == typeof(Collider2D)) return typeof(CircleCollider2D);
            if (type == typeof(UI.Graphic)) return typeof(UI.Image);
            return null;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awakened)
            {
                mb.awakened = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed)
            {
                Send(mb, "OnEnable");
                QueueStart(mb);
            }
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            foreach (Transform child in go.tr.children.ToArray())
                if (child.go.activeSelf) Activate(child.go);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.awakened && mb.enabled) Send(mb, "OnDisable");
                    foreach (Coroutine co in coroutines)
                        if (co.owner == (object)mb) co.done = true;
                }
            }
            foreach (Transform child in go.tr.children.ToArray())
                if (child.go.activeSelf) Deactivate(child.go);
        }

        private static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly)
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awakened && (!enabledOnly || mb.enabled)) yield return mb;
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours(true))
                if (mb.started && mb.go.activeInHierarchy && mb.enabled && !mb.destroyed) Send(mb, message);
        }

        private static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || !mb.enabled || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    MethodInfo start = FindMethod(mb.GetType(), "Start", Type.EmptyTypes);
                    if (start == null) continue;
                    object result = Call(mb, start, null);
                    if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        private static void RunInvokes()
        {
            while (true)
            {
                PendingInvoke next = null;
                foreach (PendingInvoke p in invokes)
                    if (p.due <= Time.time && (next == null || p.due < next.due || (p.due == next.due && p.order < next.order))) next = p;
                if (next == null) return;
                invokes.Remove(next);
                if (!next.target.destroyed) Call(next.target, next.method, null);
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready) co.Resume();
            coroutines.RemoveAll(c => c.done);
        }

        private static void RunDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go) DestroyGameObject(go);
                    else if (o is Component c) DestroyComponent(c);
                    else o.destroyed = true;
                }
            }
        }

        /// <summary>
        /// No OnDestroy message is sent on this path, in DestroyComponent, or when Reset unloads
        /// the scene. Unity calls OnDestroy on the scripts it destroys.
        /// </summary>
        private static void DestroyGameObject(GameObject go)
        {
            if (go.inScene && go.activeInHierarchy) Deactivate(go);
            if (go.tr.parentT != null) go.tr.parentT.children.Remove(go.tr);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.tr.children.ToArray()) MarkDestroyed(child.go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { invokes.RemoveAll(p => p.target == (object)mb); }
            }
            go.destroyed = true;
            scene.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently skipped in this stub, while Unity refuses it and
            // logs an error.
            if (c is Transform) return;
            if (c is MonoBehaviour mb && mb.awakened && mb.enabled && c.go.activeInHierarchy) Send(mb, "OnDisable");
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, Type[] parameters)
        {
            if (methods.TryGetValue((type, name + parameters.Length), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != parameters.Length) continue;
                    bool fits = true;
                    for (int i = 0; i < ps.Length; i++)
                        if (!ps[i].ParameterType.IsAssignableFrom(parameters[i])) fits = false;
                    if (fits) { found = m; break; }
                }
            }
            methods[(type, name + parameters.Length)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var types = new Type[args.Length];
            for (int i = 0; i < args.Length; i++) types[i] = args[i]?.GetType() ?? typeof(object);
            MethodInfo m = FindMethod(mb.GetType(), message, types);
            if (m != null) Call(mb, m, args);
        }

        private static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // ---------------------------------------------------------------- cloning

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            if (parent == null)
            {
                copy.tr.localPos = source.tr.position;
                copy.tr.localRot = source.tr.rotation;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (copy.inScene && copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool inScene = parent == null || parent.go.inScene;
            var copy = new GameObject(source.name, inScene, source.blank);
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.tr] = copy.tr;
            copy.tr.localPos = source.tr.localPos;
            copy.tr.localRot = source.tr.localRot;
            copy.tr.localScl = source.tr.localScl;
            if (source.tr is RectTransform rs && copy.tr is RectTransform rc)
            {
                rc.sizeDelta = rs.sizeDelta;
                rc.pivot = rs.pivot;
            }
            if (parent != null)
            {
                copy.tr.parentT = parent;
                parent.children.Add(copy.tr);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                if (c is Behaviour b) ((Behaviour)made).SetEnabledSilently(b.enabled);
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.tr.children.ToArray())
                if (!child.destroyed) CloneTree(child.go, copy.tr, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(StandIn).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            // Nested arrays and lists pass this check, so a clone here copies them. Unity does not
            // serialize multidimensional, jagged or nested container fields, so its copies leave
            // such fields unset.
            if (type.IsArray) return Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface) return false;
            return type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return copy;
                case System.Collections.IList list when value.GetType().IsGenericType:
                    var made = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) made.Add(CopyValue(item, map));
                    return made;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                object clone = type.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(clone, CopyValue(f.GetValue(value), map));
                return clone;
            }
            return value;
        }
    }
}
