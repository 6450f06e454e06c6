// Stand-in for the Unity engine (not rebuilt): Object, GameObject, Component, MonoBehaviour and
// Transform, with only the members the game's scripts call. Rotation is about z only (a 2D game).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool dead;

        // A destroyed object compares equal to null and reads as false, as in the engine.
        static bool Alive(Object o) => (object)o != null && !o.dead;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Doomed.Add((obj, Time.time + t));
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// The prefab's build code runs again, so the copy is a fresh build and not the original's
        /// current state, and the original must be a prefab GameObject; Unity clones any Object as
        /// it stands, later changes included.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject prefab = (GameObject)original;
            GameObject copy = Engine.Build(prefab.build);
            copy.name = prefab.name + "(Clone)";
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        public static Object FindObjectOfType(Type type) => Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal Func<GameObject> build;
        public bool activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] parts)
        {
            this.name = name;
            Attach(parts.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Objects.Add(this);
            foreach (Type part in parts.Where(p => p != typeof(RectTransform))) AddComponent(part);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool active { get => activeSelf; set => activeSelf = value; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity's SetActive, and a
        /// first Awake waits for the next Frame instead of running at once.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component part = Attach((Component)Activator.CreateInstance(type));
            if (part is MonoBehaviour behaviour) Engine.Awake(behaviour);
            return part;
        }

        Component Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }

        /// <summary>
        /// Only a whole name is matched, while Unity's GameObject.Find also accepts a path through
        /// the hierarchy, such as a parent name, a slash and a child name.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        float angle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 world = position;
                float turn = WorldAngle;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = world;
                angle = turn - (up == null ? 0 : up.WorldAngle);
            }
        }

        float WorldAngle => angle + (up == null ? 0 : up.WorldAngle);
        public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);
        public Quaternion rotation { get => new Quaternion(WorldAngle); set => angle = value.angle - (up == null ? 0 : up.WorldAngle); }
        public Vector3 eulerAngles => new Vector3(0, 0, (WorldAngle % 360 + 360) % 360);

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + Turn(Vector3.Scale(up.lossyScale, localPosition), up.WorldAngle);
            set
            {
                if (up == null) { localPosition = value; return; }
                Vector3 local = Turn(value - up.position, -up.WorldAngle), scale = up.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }

        /// <summary>
        /// Only the z angle is applied; Unity's Rotate also turns about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
