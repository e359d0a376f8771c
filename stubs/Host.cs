// Stand-in for the Unity player (the host's part): the scene's objects, the pointer, and a frame step of a
// fixed deltaTime that calls Awake, Start and Update, resumes coroutines, sends the drags and the 2D
// trigger messages, runs tweens and removes destroyed objects.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Each Step advances the clock by this fixed 0.02 s, unlike Unity, where deltaTime is the
        /// measured length of the previous frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static int width, height, frame;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static Vector3 pointer;
        internal static bool pressed, released;
        static bool held, moved, dragging;
        static GameObject dragged;

        // Clears the scene and the clock for a new run on a screen of the given size.
        public static void Reset(int screenWidth, int screenHeight)
        {
            width = screenWidth;
            height = screenHeight;
            frame = 0;
            objects.Clear();
            coroutines.Clear();
            tweens.Clear();
            doomed.Clear();
            touching.Clear();
            held = pressed = released = moved = dragging = false;
            dragged = null;
        }

        // Takes an object and its children out of the scene: it runs only through its copies.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
        }

        public static void Press(float x, float y)
        {
            pointer = new Vector3(x, y, 0);
            held = pressed = true;
            Step();
        }

        public static void Move(float x, float y)
        {
            pointer = new Vector3(x, y, 0);
            moved = true;
            Step();
        }

        public static void Release()
        {
            held = false;
            released = true;
            Step();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / deltaTime); i++) Step();
        }

        public static void Step()
        {
            frame++;
            var behaviours = Live<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.Where(b => b.gameObject.activeInHierarchy)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner) coroutines.Remove(c);
                else if (frame > c.frame && Time.realtimeSinceStartup >= c.resumeAt && !c.Step()) coroutines.Remove(c);
            }
            Drag();
            Triggers();
            tweens.RemoveAll(t => !t.Step(deltaTime));
            foreach (var o in doomed.Where(d => d.Value <= Time.realtimeSinceStartup).Select(d => d.Key).ToList()) Remove(o);
            pressed = released = moved = false;
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        // Messages are found by name, private or public; an exception is logged and the frame goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                System.Console.WriteLine("[exception] " + e.InnerException);
            }
        }

        // The event system: a press inside a RectTransform with drag handlers picks it; moves drag it.
        static void Drag()
        {
            var data = new PointerEventData { position = pointer };
            // Unlike Unity's event system, which raycasts against graphics, this picks the first
            // active object with an IDragHandler whose RectTransform box holds the pointer. That
            // box is sizeDelta, centred on the object's position.
            if (pressed)
                dragged = objects.FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<IDragHandler>() != null
                    && o.transform is RectTransform r && System.Math.Abs(pointer.x - r.position.x) <= r.sizeDelta.x / 2
                    && System.Math.Abs(pointer.y - r.position.y) <= r.sizeDelta.y / 2);
            if (!dragged) return;
            if (held && moved)
            {
                // OnBeginDrag comes with the first move while the pointer is held, without the
                // drag threshold that Unity's event system applies.
                if (!dragging) dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
                dragging = true;
                dragged.GetComponent<IDragHandler>().OnDrag(data);
            }
            if (released)
            {
                if (dragging) dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
                dragging = false;
                dragged = null;
            }
        }

        static void Triggers()
        {
            var colliders = Live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Every overlapping pair gets trigger messages, whereas Unity sends them only when a
            // collider is a trigger and a Rigidbody2D is involved. Overlap here is a test of
            // circle radii alone.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius)
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now.Except(touching)) Send(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Except(now)) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var b in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b) Call(b, message, pair.b);
            foreach (var b in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b) Call(b, message, pair.a);
        }

        // The earliest removal time asked for wins.
        internal static void Destroy(Object obj, float t)
        {
            float at = Time.realtimeSinceStartup + t;
            if (!doomed.TryGetValue(obj, out float before) || at < before) doomed[obj] = at;
        }

        static void Remove(Object obj)
        {
            doomed.Remove(obj);
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            objects.Remove(go);
            go.components.ForEach(component => component.destroyed = true);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        // Copies the object, its components' values and its children into the scene; references within
        // the copied hierarchy point at the copies, as in Unity.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which calls Awake on the copies during Instantiate, the copies wake
            // only in the next Step.
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (var component in copies.Values.OfType<Component>())
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(component) is Object o && copies.TryGetValue(o, out Object mapped)) field.SetValue(component, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.Copy();
            copies[original] = copy;
            copy.components = new List<Component>();
            foreach (var component in original.components)
                copies[component] = copy.Attach((Component)component.Copy());
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            objects.Add(copy);
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
