// Stand-in for the hybrid Unity.Entities (ComponentSystem, GetEntities, [Inject] groups, GameObjectEntity):
// every ComponentSystem subclass is created once and runs each frame, UpdateBefore respected,
// while one of its groups has entities (or before it has asked for any), as Unity's ShouldRunSystem does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Unity.Entities
{
    [AttributeUsage(AttributeTargets.Field)] public class InjectAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UpdateBeforeAttribute : Attribute { public readonly Type SystemType; public UpdateBeforeAttribute(Type t) { SystemType = t; } }

    /// <summary>Makes its GameObject an entity while it is enabled.</summary>
    public class GameObjectEntity : MonoBehaviour
    {
        void OnEnable() => World.entities.Add(this);
        void OnDisable() => World.entities.Remove(this);
        void OnDestroy() => World.entities.Remove(this);
    }

    public class ComponentArray<T>
    {
        internal T[] items;
        public T this[int index] => items[index];
        public int Length => items.Length;
    }

    public class GameObjectArray
    {
        internal GameObject[] items;
        public GameObject this[int index] => items[index];
        public int Length => items.Length;
    }

    public abstract class ComponentSystem
    {
        internal readonly HashSet<Type> groups = new HashSet<Type>();
        internal List<FieldInfo> injected;

        protected abstract void OnUpdate();
        internal void Update() => OnUpdate();

        protected T[] GetEntities<T>() where T : struct
        {
            groups.Add(typeof(T));
            return World.Match(typeof(T)).Select(g => (T)World.Fill(typeof(T), new[] { g })).ToArray();
        }
    }

    public class World
    {
        internal static readonly List<GameObjectEntity> entities = new List<GameObjectEntity>();
        static List<ComponentSystem> systems;

        internal static void Reset()
        {
            systems = null;
            entities.Clear();
        }

        static IEnumerable<Type> FieldTypes(Type group) => group.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Select(f => f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType)
            .Where(t => typeof(Component).IsAssignableFrom(t));

        internal static List<GameObject> Match(Type group)
        {
            Type[] needs = FieldTypes(group).ToArray();
            return entities.Where(e => e && e.gameObject.activeInHierarchy).Select(e => e.gameObject).Distinct()
                .Where(g => needs.All(t => g.GetComponents<Component>().Any(c => t.IsInstanceOfType(c)))).ToList();
        }

        /// <summary>One struct per entity (GetEntities), or one [Inject] struct of aligned arrays.</summary>
        internal static object Fill(Type group, GameObject[] gos)
        {
            object s = Activator.CreateInstance(group);
            bool single = gos.Length == 1 && !group.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.Name == "Length");
            foreach (FieldInfo f in group.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType;
                if (f.Name == "Length") f.SetValue(s, gos.Length);
                else if (ft == typeof(GameObjectArray)) f.SetValue(s, new GameObjectArray { items = gos });
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(ComponentArray<>))
                {
                    Type ct = ft.GetGenericArguments()[0];
                    Array items = Array.CreateInstance(ct, gos.Length);
                    for (int i = 0; i < gos.Length; i++) items.SetValue(gos[i].GetComponent(ct), i);
                    object arr = Activator.CreateInstance(ft);
                    ft.GetField("items", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(arr, items);
                    f.SetValue(s, arr);
                }
                else if (single && typeof(Component).IsAssignableFrom(ft)) f.SetValue(s, gos[0].GetComponent(ft));
            }
            return s;
        }

        static List<ComponentSystem> Create()
        {
            List<Type> types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
            }).Where(t => typeof(ComponentSystem).IsAssignableFrom(t) && !t.IsAbstract).OrderBy(t => t.FullName).ToList();
            for (bool moved = true; moved;)
            {
                moved = false;
                foreach (Type t in types.ToList())
                {
                    foreach (UpdateBeforeAttribute b in t.GetCustomAttributes<UpdateBeforeAttribute>())
                        if (types.IndexOf(b.SystemType) >= 0 && types.IndexOf(b.SystemType) < types.IndexOf(t))
                        {
                            types.Remove(t);
                            types.Insert(types.IndexOf(b.SystemType), t);
                            moved = true;
                        }
                }
            }
            return types.Select(t =>
            {
                ComponentSystem s = (ComponentSystem)Activator.CreateInstance(t, true);
                s.injected = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.GetCustomAttribute<InjectAttribute>() != null).ToList();
                foreach (FieldInfo f in s.injected) s.groups.Add(f.FieldType);
                return s;
            }).ToList();
        }

        internal static void Tick()
        {
            systems ??= Create();
            foreach (ComponentSystem s in systems)
            {
                if (s.groups.Count > 0 && !s.groups.Any(g => Match(g).Count > 0)) continue;
                foreach (FieldInfo f in s.injected) f.SetValue(s, Fill(f.FieldType, Match(f.FieldType).ToArray()));
                StandIn.Guard(s.Update);
            }
        }
    }
}
