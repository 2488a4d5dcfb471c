// Stand-in for the Unity 5 player loop, scene loading (SceneManager) and Instantiate's copy: the life cycle of
// DESIGN.md rules 2 to 5, run frame by frame with a fixed Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static bool loading;

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Hierarchy(Transform t, bool includeInactive)
        {
            var go = t.gameObject;
            if (go.destroyed || (!includeInactive && !go.activeSelf)) yield break;
            yield return go;
            foreach (var c in t.children.ToArray())
                foreach (var g in Hierarchy(c, includeInactive)) yield return g;
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            return roots.ToArray().SelectMany(r => Hierarchy(r, includeInactive));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return AllObjects(false).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }

        // Message methods are found by name, private ones too; the most derived declaration wins.
        static MethodInfo Message(Type type, string name)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, name), out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
            return messages[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour b, string name)
        {
            // Return values are dropped here, so a Start declared as an IEnumerator only builds
            // its iterator and never runs. Unity runs such a Start as a coroutine.
            var m = Message(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            // Only Awake is sent when a behaviour comes alive. Unity follows it with OnEnable for
            // enabled behaviours, which this stub never sends.
            Send(b, "Awake");
        }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (!loading && b != null && c.gameObject.activeInHierarchy) Awake(b);
        }

        internal static void Activated(GameObject go)
        {
            if (loading) return;
            foreach (var g in Hierarchy(go.transform, false).ToList())
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed && g.activeInHierarchy) Awake(b);
        }

        internal static void Deactivated(GameObject go)
        {
            // Unity also sends OnDisable to the enabled behaviours that go inactive. This stub
            // only drops their coroutines.
            coroutines.RemoveAll(c => !Alive(c.owner));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject ?? (obj is Transform ? ((Transform)obj).gameObject : null);
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                var t = go.transform;
                if (t._parent != null) t._parent.children.Remove(t); else roots.Remove(t);
                // Components of a destroyed object are only flagged. Unity sends OnDisable to
                // enabled behaviours and OnDestroy to awoken ones, and this stub sends neither.
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                obj.destroyed = true;
            }
            else obj.destroyed = true;
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!Alive(owner))
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastStep = Time.frameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            var y = co.routine.Current;
            co.waitingOn = y is IEnumerator ? StartCoroutine(co.owner, (IEnumerator)y) : y;
        }

        static bool Ready(Coroutine co)
        {
            // Only a yielded Coroutine or WWW holds a coroutine back. Any other yielded value, a
            // WaitForSeconds included, resumes it on the next frame, where Unity would wait the
            // set time.
            if (co.lastStep >= Time.frameCount) return false;
            if (co.waitingOn is Coroutine) return ((Coroutine)co.waitingOn).done;
            if (co.waitingOn is WWW) return ((WWW)co.waitingOn).isDone;
            return true;
        }

        // One frame: a pending scene load, Start, Update, coroutines, InvokeRepeating, LateUpdate, OnGUI, then Destroy.
        internal static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            var all = Behaviours();
            foreach (var b in all)
                if (Alive(b) && b.enabled && b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in all)
                if (Alive(b) && b.enabled && b.started) Send(b, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (!co.done && Alive(co.owner) && Ready(co)) Step(co);
            }
            foreach (var inv in invokes.ToList())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (!Alive(inv.owner) || Time.time < inv.next) continue;
                inv.next += inv.rate;
                var m = inv.owner.GetType().GetMethod(inv.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                try { m.Invoke(inv.owner, null); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
            }
            foreach (var b in all)
                if (Alive(b) && b.enabled && b.started) Send(b, "LateUpdate");
            IMGUIState.BeginPass();
            foreach (var b in Behaviours())
                if (Alive(b) && b.enabled && b.started) Send(b, "OnGUI");
            IMGUIState.EndPass();
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            Time.frameCount++;
            Time.time += Time.deltaTime;
        }

        // Loading a scene: the old objects go, the builder makes the new ones, unassigned serialized fields are
        // filled as a scene file would have them, then Awake runs on the active objects in hierarchy order.
        internal static void LoadScene(Action build)
        {
            // Every root object is destroyed, where Unity keeps objects marked with
            // DontDestroyOnLoad across a scene load.
            foreach (var r in roots.ToList()) DestroyNow(r.gameObject);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loading = true;
            try
            {
                build();
                foreach (var go in AllObjects(true).ToList())
                    foreach (var c in go.components.ToList())
                    {
                        try { Fill(c, go, 0); }
                        catch (Exception e) { Report(e); }
                    }
            }
            catch (Exception e) { Report(e); }
            finally { loading = false; }
            foreach (var go in AllObjects(false).ToList())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed && go.activeInHierarchy) Awake(b);
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        // What Unity's serializer keeps: primitives, enums, strings, Objects, engine structs, [Serializable] classes,
        // and one-dimensional arrays and List<T> of those.
        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (IsList(t)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly) return false;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsSerializable && !t.IsAbstract;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type, bool allOfEngine)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    bool engine = allOfEngine && t.Assembly == typeof(Object).Assembly;
                    if (f.IsLiteral || f.IsNotSerialized || !IsSerializableType(f.FieldType)) continue;
                    if (engine || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) yield return f;
                }
        }

        // As Unity's serializer: the parameterless constructor when there is one, else an uninitialized object.
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static void Fill(object target, GameObject owner, int depth)
        {
            if (depth > 6) return;
            foreach (var f in Fields(target.GetType(), false))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                bool hidden = f.IsDefined(typeof(HideInInspector), false);
                object v = null;
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (hidden || t.IsAbstract) continue;
                    // Unity leaves an unassigned GameObject or Component field null. Here a child
                    // object named after the field is created, and the field is set to it or to a
                    // new component of the field's type on it.
                    if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                    {
                        var child = new GameObject(f.Name);
                        if (owner.transform is RectTransform) child.AddComponent<RectTransform>();
                        child.transform.SetParent(owner.transform, false);
                        v = t == typeof(GameObject) ? (object)child : child.AddComponent(t);
                        foreach (var c in child.components.ToList()) Fill(c, child, depth + 1);
                    }
                    else v = Activator.CreateInstance(t, true);
                }
                else if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t)) v = Activator.CreateInstance(t);
                else if (!t.IsValueType)
                {
                    v = New(t);
                    Fill(v, owner, depth + 1);
                }
                f.SetValue(target, v);
            }
        }
    }

    // Instantiate: a deep copy of the object and its children, with every serialized field; references into the
    // original's hierarchy point to the copies; UnityEvents start without runtime listeners.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            var go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (go == null)
                return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Engine.loading = true;
            try
            {
                copy = CopyObjects(go, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            finally { Engine.loading = false; }
            copy.transform.position = go.transform.position;
            if (copy.activeInHierarchy) Engine.Activated(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyObjects(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            // Unity appends "(Clone)" to the name of the top instantiated object, while here every
            // copy keeps the original's name.
            var go = new GameObject(o.name) { tag = o.tag, layer = o.layer };
            if (o.transform is RectTransform) go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(o.activeSelf);
            map[o] = go;
            map[o.transform] = go.transform;
            foreach (var c in o.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(go);
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in o.transform.children) CopyObjects(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Engine.Fields(from.GetType(), true)) f.SetValue(to, Translate(f.GetValue(from), map));
        }

        static object Translate(object v, Dictionary<object, object> map)
        {
            object m;
            if (v == null || v is string || v.GetType().IsValueType && !v.GetType().IsSerializable) return v;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            if (v is UnityEventBase) return Activator.CreateInstance(v.GetType());
            if (v is Array)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Translate(a.GetValue(i), map), i);
                return n;
            }
            if (Engine.IsList(v.GetType()))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in (IList)v) n.Add(Translate(e, map));
                return n;
            }
            if (v.GetType().IsValueType) return v;
            var copy = Engine.New(v.GetType());
            CopyFields(v, copy, map);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Scene active = new Scene { buildIndex = -1 };
        static int? pending;

        // Stand-in extra: the start registers the builder of each build index (no scene files exist).
        public static void RegisterScene(int buildIndex, Action build) { builders[buildIndex] = build; }

        // As in Unity, the load happens at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        public static Scene GetActiveScene() { return active; }

        internal static void LoadPending()
        {
            if (!pending.HasValue) return;
            int i = pending.Value;
            pending = null;
            active = new Scene { buildIndex = i };
            Engine.LoadScene(builders[i]);
        }
    }
}
