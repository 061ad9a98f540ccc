// Stand-in for the Unity engine (not Unity itself): box colliders taken as world boxes, ray
// casts, trigger and mouse-enter messages, the camera and the devices that only keep state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal Vector3 Min => transform.position + Vector3.Scale(center, transform.localScale) - Half;
        internal Vector3 Max => transform.position + Vector3.Scale(center, transform.localScale) + Half;
        Vector3 Half
        {
            get
            {
                var s = Vector3.Scale(size, transform.localScale) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public static class Physics
    {
        const float Skin = 1e-3f;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static GameObject underMouse;

        static List<BoxCollider> Colliders() =>
            Engine.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, ~0);

        /// <summary>The nearest box that the ray enters from outside, within maxDistance, on a layer in layerMask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                if (Enter(ray, c.Min, c.Max, out float t) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
                }
            }
            return found;
        }

        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float enter)
        {
            enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter >= 0 && enter <= exit;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x - Skin && bmin.x < amax.x - Skin
                && amin.y < bmax.y - Skin && bmin.y < amax.y - Skin
                && amin.z < bmax.z - Skin && bmin.z < amax.z - Skin;
        }

        /// <summary>Two colliders that begin to overlap send OnTriggerEnter to the scripts of both objects.</summary>
        internal static void SendTriggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
            {
                if (a.gameObject) Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                if (b.gameObject && a.gameObject) Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
            }
            touching = now;
        }

        /// <summary>The object that the mouse ray first hits gets OnMouseEnter.</summary>
        internal static void SendMouseEnter()
        {
            var camera = Camera.main;
            GameObject hit = null;
            if (camera != null && Raycast(camera.ScreenPointToRay(Input.mousePosition), out var info))
                hit = info.collider.gameObject;
            if (hit != null && hit != underMouse) Engine.SendToObject(hit, "OnMouseEnter");
            underMouse = hit;
        }

        internal static void Clear()
        {
            touching.Clear();
            underMouse = null;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main =>
            Engine.Objects().Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A top-down orthographic view: screen right is world +x, screen up is world +z,
        /// and the screen's height spans twice orthographicSize. The ray points straight down.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            var p = transform.position;
            var origin = new Vector3(p.x + (pos.x - Screen.width / 2f) * unitsPerPixel, p.y, p.z + (pos.y - Screen.height / 2f) * unitsPerPixel);
            return new Ray(origin, new Vector3(0, -1, 0));
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();
        internal override void Copied()
        {
            bools = new Dictionary<string, bool>(bools);
            triggers = new List<string>(triggers);
        }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }
}
