// Stand-in for UnityEngine's engine services: Time, Screen, Input, Debug, Application, Resources, WWW, renderers,
// the camera (screen <-> world by a fixed linear rule), colliders and Physics queries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 30f;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Input
    {
        /// <summary>The pointer, set by the player's drag command.</summary>
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Set by the player or a test: the folder the saves go to.</summary>
        public static string persistentDataPath = Path.GetTempPath();
        internal static bool quitting;
        public static bool isQuitting => quitting;
        public static void Quit() => quitting = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Text assets are read from Resources/ beside the program; other assets missing here are blank placeholders.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)).Named(path) : null;
            }
            string key = typeof(T).Name + ":" + path;
            if (!assets.TryGetValue(key, out Object a) || !a)
            {
                a = typeof(T) == typeof(GameObject) ? StandIn.Placeholder(Path.GetFileName(path)) : ((Object)Activator.CreateInstance(typeof(T))).Named(path);
                assets[key] = a;
            }
            return (T)a;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public bool enabled = true;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite = new Sprite();
        public Color color = Color.white;
    }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public void Clear() { } }
    public class LineRenderer : Renderer
    {
        public int positionCount;
        [NonSerialized] public Vector3[] positions = new Vector3[0];
        public void SetPosition(int index, Vector3 position)
        {
            if (positions.Length < positionCount) Array.Resize(ref positions, positionCount);
            positions[index] = position;
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public void SetBool(string name, bool value) { }
    }

    /// <summary>
    /// Maps screen to world by a fixed linear rule, as a camera looking down at 45 degrees would: the screen centre is the
    /// ground point (camera x, 0, camera z + camera height); one world unit is 60 pixels; screen x follows world x and
    /// screen y follows world z. Depth (screen z) is the height below the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 60f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.z - c.z - c.y) * PixelsPerUnit + Screen.height / 2f, c.y - p.y);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, c.y - s.z, (s.y - Screen.height / 2f) / PixelsPerUnit + c.z + c.y);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    /// <summary>A box collider; queries use its world-space bounds (the transformed box's axis-aligned extent).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                Vector3 p = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public static class Physics
    {
        static IEnumerable<BoxCollider> Boxes() => StandIn.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled);

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => OverlapBox(center, halfExtents, Quaternion.identity);
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = -1)
        {
            Vector3 min = center - halfExtents, max = center + halfExtents;
            return Boxes().Where(b =>
            {
                b.Bounds(out Vector3 bmin, out Vector3 bmax);
                return bmin.x <= max.x && bmax.x >= min.x && bmin.y <= max.y && bmax.y >= min.y && bmin.z <= max.z && bmax.z >= min.z;
            }).ToArray<Collider>();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider b in Boxes())
            {
                float t0 = 0, t1 = best;
                b.Bounds(out Vector3 min, out Vector3 max);
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && origin.z >= min.z && origin.z <= max.z)
                    continue; // as in Unity, a ray starting inside a collider does not hit it
                bool ok = true;
                for (int i = 0; i < 3 && ok; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-8f) { ok = origin[i] >= min[i] && origin[i] <= max[i]; continue; }
                    float a = (min[i] - origin[i]) / direction[i], c = (max[i] - origin[i]) / direction[i];
                    t0 = Math.Max(t0, Math.Min(a, c));
                    t1 = Math.Min(t1, Math.Max(a, c));
                    ok = t0 <= t1;
                }
                if (ok && t0 < best)
                {
                    best = t0;
                    hit = new RaycastHit { collider = b };
                }
            }
            return hit.collider != null;
        }
    }

    public class WWW
    {
        public bool isDone = true;
        public Texture2D texture = new Texture2D();
        public WWW(string url) { }
    }
}
