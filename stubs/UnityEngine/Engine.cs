// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop and the host's
// calls. A plain replacement that lets the game's scripts run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) {
            if (Alive(obj)) Host.doomed.Add(obj);
        }
        /// <summary>
        /// Does nothing, since nothing loads scenes here. In Unity it keeps the object alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent) {
            var copy = Instantiate(original, parent, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Copies the hierarchy; references inside it point into the copy.
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays) {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, map);
            foreach (var c in map.Values.OfType<Component>().ToList()) {
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType) {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inner)) f.SetValue(c, inner);
                    }
                }
            }
            foreach (var b in map.Values.OfType<MonoBehaviour>()) {
                if (b.gameObject.activeInHierarchy) Host.Enable(b);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
            var go = new GameObject(original.name) { active = original.active };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.angle = original.transform.angle;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (var c in original.components.Where(c => !(c is Transform))) {
                var k = (Component)c.MemberwiseClone();
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                map[c] = k;
                go.components.Add(k);
                Host.components.Add(k);
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, go.transform, map);
            return go;
        }

        // Active objects only.
        public static Object FindObjectOfType(Type type) => Host.Live(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live(typeof(T)).Cast<T>().ToArray();
    }

    public class GameObject : Object {
        internal bool active = true, asset;
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public GameObject gameObject => this;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => active && (transform.up == null ? !asset : transform.up.gameObject.activeInHierarchy);

        /// <summary>
        /// Switching an object off calls nothing here, whereas Unity calls OnDisable on the
        /// object's enabled scripts.
        /// </summary>
        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            if (!activeInHierarchy) return;
            foreach (var b in transform.ActiveComponents().OfType<MonoBehaviour>().ToList()) Host.Enable(b);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Host.Enable(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name on every script of this object, private ones too.
        public void SendMessage(string methodName) {
            // A method that no script has is skipped silently. Unity by default logs an error when
            // a message finds no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Call(b, methodName);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => transform.ActiveComponents().OfType<T>().FirstOrDefault();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        // Runs the named method as a coroutine: up to its first yield now, then a step a frame.
        public void StartCoroutine(string methodName) => Host.StartCoroutine((IEnumerator)Host.Call(this, methodName));
    }

    // 2D: the position adds up the parents; the rotation is an angle about z.
    public class Transform : Component, IEnumerable {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;

        public Vector3 position {
            // The parent's rotation does not turn the offset, unlike Unity, where a child of a
            // rotated parent swings around it.
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }
        internal float worldAngle => angle + (up == null ? 0 : up.worldAngle);
        public Quaternion rotation {
            get => new Quaternion { angle = worldAngle };
            set => angle = value.angle - worldAngle + angle;
        }

        /// <summary>
        /// The x and y angles are ignored, while Unity turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform parent, bool worldPositionStays = true) {
            var world = position;
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
        public void SetAsFirstSibling() {
            up.children.Remove(this);
            up.children.Insert(0, this);
        }

        internal bool IsChildOf(Transform parent) => this == parent || (up != null && up.IsChildOf(parent));
        internal IEnumerable<Transform> Subtree() => children.ToList().SelectMany(c => c.Subtree()).Prepend(this);
        internal IEnumerable<Component> ActiveComponents() => Subtree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components);
    }

    // The host's side of the engine: what the start and the tests call, not Unity's API.
    public static class Host {
        internal static List<Component> components = new List<Component>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<IEnumerator> routines = new List<IEnumerator>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Runs one frame; true while a coroutine or tween waits for a later one.
        public static bool Frame() {
            Flush();
            var behaviours = components.OfType<MonoBehaviour>().ToList();
            var due = routines.ToList();
            foreach (var b in behaviours) {
                if (!b.started && Active(b)) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Physics2D.Step();
            foreach (var b in behaviours) {
                if (b.started && Active(b)) Call(b, "Update");
            }
            foreach (var r in due) {
                if (routines.Contains(r) && !Resume(r)) routines.Remove(r);
            }
            Flush();
            return routines.Count > 0;
        }

        // Hands in an asset under its Resources path; a GameObject leaves the scene.
        public static void AddAsset(string path, Object asset) {
            if (asset is GameObject go) go.asset = true;
            assets[path] = asset;
        }

        // Closes everything: a relaunch starts afresh, stand-ins included.
        public static void Close() {
            foreach (var c in components) c.destroyed = c.gameObject.destroyed = true;
            components.Clear();
            doomed.Clear();
            routines.Clear();
            assets.Clear();
            Camera.all.Clear();
            Input.mousePosition = Vector3.zero;
            AudioListener.volume = 1;
            Application.platform = RuntimePlatform.Android;
            Physics2D.velocityThreshold = 1;
            Physics2D.baumgarteScale = 0.2f;
            Physics2D.baumgarteTOIScale = 0.75f;
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.instance = null;
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            GoogleMobileAds.Api.AdService.failLoads = GoogleMobileAds.Api.AdService.closeVideoEarly = false;
        }

        internal static IEnumerable<Component> Live(Type type) => components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

        static bool Active(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        internal static void Enable(MonoBehaviour b) {
            if (!b.awoken) {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        // As in the engine, an exception in a script is printed and the game goes on.
        internal static object Call(object target, string method) {
            try {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            }
            catch (TargetInvocationException e) {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(IEnumerator routine) {
            if (Resume(routine)) routines.Add(routine);
        }

        static bool Resume(IEnumerator routine) {
            try {
                return routine.MoveNext();
            }
            catch (Exception e) {
                Console.WriteLine(e);
                return false;
            }
        }

        static void Flush() {
            foreach (var o in doomed.ToList()) {
                // Destroyed objects are only marked and unlinked, and no OnDisable or OnDestroy
                // runs, though Unity would call both.
                var gone = o is GameObject go ? go.transform.Subtree().SelectMany(t => t.gameObject.components.Prepend<Object>(t.gameObject)).ToList() : new List<Object> { o };
                foreach (var x in gone) {
                    x.destroyed = true;
                    if (x is Component c) {
                        components.Remove(c);
                        c.gameObject.components.Remove(c);
                    }
                }
                if (o is GameObject g) g.transform.up?.children.Remove(g.transform);
            }
            doomed.Clear();
        }
    }
}
