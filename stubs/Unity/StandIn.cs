// Stand-in for the Unity player loop: frames, lifecycle messages, coroutines, deferred and timed Destroy,
// scene loading from a scene table, blank placeholders for missing prefabs and art, and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>Builders of each scene's root objects (the player's scene table).</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        /// <summary>Exceptions thrown by game code during callbacks, logged as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public const int PlaceholderArrayLength = 10;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static float time;
        internal static int activeScene = -1;
        static int pendingScene = -1;

        public static IEnumerable<GameObject> Roots => roots.ToList();

        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            doomed.Clear();
            Errors.Clear();
            UnityEngine.SceneManagement.SceneManager.Clear();
            DG.Tweening.DOTween.KillAll();
            Unity.Entities.World.Reset();
            time = 0;
            activeScene = pendingScene = -1;
            Application.quitting = false;
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / Time.deltaTime);
            for (int i = 0; i < frames && !Application.quitting; i++) Frame();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            Unity.Entities.World.Tick();
            DG.Tweening.DOTween.Tick();
            foreach (MonoBehaviour mb in behaviours.ToList())
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (!mb.destroyed && !co.done && co.waitUntil <= time) Step(mb, co);
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene >= 0)
            {
                int n = pendingScene;
                pendingScene = -1;
                LoadNow(n);
            }
            time += Time.deltaTime;
        }

        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Errors.Add(e);
                Debug.LogError(e.ToString());
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static void Call(MonoBehaviour mb, string name)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            Guard(() =>
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator e) mb.StartCoroutine(e);
            });
        }

        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator inner)
                    {
                        co.stack.Push(inner);
                        continue;
                    }
                    // Any other yield, including a Coroutine, WaitForEndOfFrame or an
                    // AsyncOperation, only waits until the next frame here. Unity instead waits
                    // for that coroutine or operation to finish, or resumes at the end of the same
                    // frame.
                    co.waitUntil = y is WaitForSeconds w ? time + w.seconds : time + Time.deltaTime / 2;
                    return;
                }
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e.ToString());
            }
            co.done = true;
            mb.coroutines.Remove(co);
        }

        // ---- hierarchy ----
        public static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(Walk);
        public static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToList())
                foreach (GameObject g in Walk(c.gameObject)) yield return g;
        }
        static IEnumerable<GameObject> WalkActiveSelf(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToList())
                if (c.gameObject.activeSelf_)
                    foreach (GameObject g in WalkActiveSelf(c.gameObject)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject g in WalkActiveSelf(go).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (nowActive)
                    {
                        if (!mb.awoken)
                        {
                            mb.awoken = true;
                            Call(mb, "Awake");
                        }
                        if (mb.enabled && !mb.destroyed && g.activeInHierarchy) Call(mb, "OnEnable");
                    }
                    else
                    {
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
                }
        }

        internal static Component Add(GameObject go, Type type, bool grow)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (grow) Fill(c);
            if (c is MonoBehaviour mb && !go.asset)
            {
                behaviours.Add(mb);
                if (go.activeInHierarchy)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, "OnEnable");
                }
            }
            return c;
        }

        internal static Component Grow(GameObject go, Type type) => Add(go, type, true);

        /// <summary>A blank child placeholder, as the prefab's child of that name.</summary>
        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject g = new GameObject(name, true) { placeholder = true, asset = parent.asset };
            g.transform.parent_ = parent.transform;
            parent.transform.children.Add(g.transform);
            return g;
        }

        /// <summary>A placeholder object standing for a prefab that isn't here.</summary>
        public static GameObject Placeholder(string name) => new GameObject(name, true) { placeholder = true };
        /// <summary>A blank prefab: an asset object that does not grow, for the scene table to fill.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        static int fillDepth;
        /// <summary>Fills the serialized fields of a component on a placeholder that nothing assigned.</summary>
        static void Fill(Component c)
        {
            // Unity fills nothing in: an unassigned reference stays null and an unassigned array
            // stays empty. Here each null or destroyed serialized reference gets a blank named
            // after the field, and each null or empty array gets PlaceholderArrayLength blanks
            // named after the field plus an index. Nested fills stop after five levels.
            if (fillDepth > 4) return;
            fillDepth++;
            try
            {
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Serialized(f, false)) continue;
                        object v = f.GetValue(c);
                        Type ft = f.FieldType;
                        if (ft.IsArray && (v == null || ((Array)v).Length == 0))
                        {
                            Array a = Array.CreateInstance(ft.GetElementType(), PlaceholderArrayLength);
                            for (int i = 0; i < a.Length; i++) a.SetValue(Blank(c.gameObject, ft.GetElementType(), f.Name + i), i);
                            f.SetValue(c, a);
                        }
                        else if (v == null || v is Object o && !o) f.SetValue(c, Blank(c.gameObject, ft, f.Name));
                    }
            }
            finally { fillDepth--; }
        }

        static object Blank(GameObject owner, Type type, string name)
        {
            if (type == typeof(string)) return "";
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type == typeof(GameObject)) return Child(owner, name);
            if (typeof(Component).IsAssignableFrom(type)) return Child(owner, name).GetComponent(type);
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return ((Object)Activator.CreateInstance(type)).Named(name);
            return null;
        }
        internal static T Named<T>(this T o, string name) where T : Object
        {
            o.name = name;
            return o;
        }

        static bool Serialized(FieldInfo f, bool stubType) =>
            !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (stubType || f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map.ToList())
                if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (GameObject g in Walk(copy))
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) behaviours.Add(mb);
            if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, false) { placeholder = src.placeholder, tag = src.tag, layer = src.layer };
            g.activeSelf_ = src.activeSelf_;
            map[src] = g;
            foreach (Component c in src.components.Where(c => !c.destroyed))
            {
                Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                if (!(c is Transform)) g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children.Where(t => !t.destroyed))
            {
                GameObject gc = CloneTree(ch.gameObject, map);
                roots.Remove(gc);
                gc.transform.parent_ = g.transform;
                g.transform.children.Add(gc.transform);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, t.Assembly == typeof(Object).Assembly)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out Object r) ? r : o;
                case Array a:
                    Array na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(Remap(x, map));
                    return nl;
                // Any other value, including an instance of a plain serializable class, is shared
                // by reference between the original and the copy. Unity's Instantiate gives the
                // copy its own deep copy of such serialized data.
                default:
                    return v;
            }
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            doomed.Add((obj, t > 0 ? time + t : -1));
        }

        /// <summary>
        /// Destroying a Transform here only marks it destroyed and leaves it on its object, whereas
        /// Unity refuses with an error and leaves it intact.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform c in go.transform.children.ToList()) DestroyNow(c.gameObject);
                foreach (Component c in go.components.ToList()) Remove(c, active);
                go.destroyed = true;
                if (go.transform.parent_ != null) go.transform.parent_.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Remove(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && active && mb.enabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- scenes ----
        internal static void RequestScene(int n) => pendingScene = n;

        /// <summary>Loads a scene now: the last scene's objects go, the table builds the new scene's roots.</summary>
        public static void LoadNow(int n)
        {
            foreach (GameObject g in roots.Where(r => !r.keep).ToList()) DestroyNow(g);
            doomed.RemoveAll(d => d.obj is GameObject g ? g.destroyed : d.obj is Component c && c.destroyed);
            if (activeScene >= 0) SceneManagement.SceneManager.Unloaded(activeScene);
            activeScene = n;
            if (Scenes.TryGetValue(n, out Action build)) build();
            SceneManagement.SceneManager.Loaded(n);
        }
    }
}
