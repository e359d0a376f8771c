// Stand-in for Unity's scene objects (UnityEngine runs only inside Unity): GameObjects, components,
// coroutines, the camera, input and the rest that src/ calls. Host.cs runs them frame by frame.
// There is no sound or graphics device: sprites and clips are blank, and sounds and logs print a line.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0) => Host.Destroy(obj, t);

        /// <summary>
        /// Only GameObjects are copied. A component passed here reaches Host.Instantiate as null,
        /// while Unity copies the component's object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Host.Instantiate(original as GameObject, position, rotation);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params System.Type[] components)
        {
            this.name = name;
            // Of the component types passed, only RectTransform has an effect, whereas Unity adds
            // each listed type as a component.
            transform = System.Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes, whereas Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        /// <summary>
        /// Awake waits for the next Host.Step, while Unity runs it inside AddComponent on an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
            => Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Only the world position is kept. Unity's parent setter also keeps world rotation
                // and scale.
                Vector3 keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
            => position = position + (relativeTo == Space.Self ? rotation * translation : translation);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
            => rotation = relativeTo == Space.World ? Quaternion.Euler(xAngle, yAngle, zAngle) * rotation
                                                    : rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    // On an overlay canvas: position in pixels, anchors and pivot at the parent's centre.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class RectTransformUtility
    {
        // Without a camera (an overlay canvas) the world point is the screen point.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step()) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;

        // Runs to the next yield; false once the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            frame = Host.frame;
            resumeAt = Time.realtimeSinceStartup + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Component
    {
        // Always orthographic: orthographicSize is half the view's height in world units.
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public class Collider2D : Component
    {
        // Every collider is a circle of this radius around its object.
        public float radius = 0.5f;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
            => System.Console.WriteLine("[sound] " + clip?.name + " at " + position);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine("[log] " + message);
    }

    public static class Time
    {
        public static float deltaTime => Host.deltaTime;
        /// <summary>
        /// This is simulated time, the frame count times 0.02 s, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)(Host.frame * (double)Host.deltaTime);
    }

    public static class Screen
    {
        public static int width => Host.width;
        public static int height => Host.height;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.pointer;

        public static bool GetMouseButtonDown(int button) => button == 0 && Host.pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && Host.released;
    }

    public class TooltipAttribute : System.Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
