// Stand-in for the Unity engine (UnityEngine). Unity can't run here, so this plain engine lets the
// game's scripts run as Unity would run them: objects, components, frames, touches, an orthographic
// camera and box colliders. Nothing is drawn; the host reads the scene. Only the members that the
// game's code and its host call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        private static bool gone(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => gone(a) || gone(b) ? gone(a) && gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Instantiate here accepts only a GameObject, and the cast throws for a component, unlike
        /// Unity, which clones the component's object and returns the copy of that component.
        /// </summary>
        public static Object Instantiate(Object original) => Host.copy((GameObject)original, null);

        /// <summary>
        /// The rotation is ignored in this stub, unlike Unity, which applies it to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.copy((GameObject)original, position);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Host.destroyed.Add(obj);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)attach(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public Renderer renderer => GetComponent<Renderer>();

        // In the scene, not destroyed, and active with all its parents.
        internal bool active => !destroyed && activeSelf && (transform.parent is null ? !prefab : transform.parent.gameObject.active);

        public void SetActive(bool value) => activeSelf = value;

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach( RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true) ) {
                if( GetComponent(required.type) == null ) {
                    AddComponent(required.type);
                }
            }
            Component component = attach(type);
            // Awake runs at once even on an inactive object or a prefab, unlike Unity, which
            // delays it until the object becomes active.
            Host.call(component, "Awake");
            return component;
        }

        internal Component attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach( Component component in components.ToArray() ) {
                received |= Host.call(component, methodName);
            }
            if( !received ) {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            // World position takes only the parents' positions and scales, never their rotations,
            // unlike Unity's Transform.
            get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform is null ? value : Vector3.divide(value - parentTransform.position, parentTransform.lossyScale);
        }

        // Setting it keeps the world position and scale.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position, scale = lossyScale;
                link(value);
                localScale = value is null ? scale : Vector3.divide(scale, value.lossyScale);
                position = world;
            }
        }

        internal void link(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Active objects only, this one included.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            collect(found);
            return found.ToArray();
        }

        private void collect<T>(List<T> found) where T : Component
        {
            if( !gameObject.activeSelf ) {
                return;
            }
            found.AddRange(gameObject.components.OfType<T>());
            foreach( Transform child in children ) {
                child.collect(found);
            }
        }
    }

    /// <summary>
    /// The host's side of the engine: it runs the frames, makes prefabs and empties the scene.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();

        /// <summary>
        /// The active objects of the scene, in the order they were made.
        /// </summary>
        public static GameObject[] scene => objects.Where(o => o.active).ToArray();

        /// <summary>
        /// Keeps the object out of the scene (no Update, not hit, not seen); Instantiate turns a
        /// copy of it into an active scene object.
        /// </summary>
        public static void makePrefab(GameObject gameObject) => gameObject.prefab = true;

        /// <summary>
        /// One frame: Start where due, Update on every active behaviour, then the frame's Destroys;
        /// the frame's input is cleared at its end.
        /// </summary>
        public static void runFrame(float seconds)
        {
            Time.deltaTime = seconds;
            // Time.realtimeSinceStartup advances by the simulated frame length, unlike Unity,
            // which reads the real clock.
            Time.realtimeSinceStartup += seconds;
            MonoBehaviour[] behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach( MonoBehaviour behaviour in behaviours ) {
                if( !behaviour.started && behaviour.gameObject.active ) {
                    behaviour.started = true;
                    call(behaviour, "Start");
                }
            }
            foreach( MonoBehaviour behaviour in behaviours ) {
                if( behaviour.started && behaviour.gameObject.active && !behaviour.destroyed ) {
                    call(behaviour, "Update");
                }
            }
            // Destroyed objects get no OnDisable or OnDestroy call here, unlike Unity, which calls
            // both.
            foreach( Object obj in destroyed.ToArray() ) {
                if( obj is GameObject gameObject ) {
                    gameObject.transform.link(null);
                    remove(gameObject);
                }
                else if( obj is Component component ) {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
            }
            destroyed.Clear();
            Input.clear();
        }

        /// <summary>
        /// Destroys every object and forgets the frame's input, the quit call and the loaded
        /// PlayerPrefs, so the next use reads the file again.
        /// </summary>
        public static void clearScene()
        {
            foreach( GameObject gameObject in objects.ToArray() ) {
                remove(gameObject);
            }
            destroyed.Clear();
            Input.clear();
            Application.quitCalled = false;
            PlayerPrefs.values = null;
        }

        private static void remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach( Component component in gameObject.components ) {
                component.destroyed = true;
            }
            foreach( Transform child in gameObject.transform.children ) {
                remove(child.gameObject);
            }
        }

        // Calls the method of that name, whatever its access, as Unity calls its messages.
        internal static bool call(object target, string method)
        {
            for( Type type = target.GetType(); type != null; type = type.BaseType ) {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if( info != null ) {
                    try {
                        info.Invoke(target, null);
                    }
                    catch( TargetInvocationException e ) {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }
            return false;
        }

        internal static GameObject copy(GameObject original, Vector3? position)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = copyTree(original, null, copies);
            root.name = original.name + "(Clone)";
            if( position.HasValue ) {
                root.transform.position = position.Value;
            }
            // Public fields are copied; one that points into the copied tree points at the copy.
            foreach( KeyValuePair<Object, Object> pair in copies ) {
                // Only public fields are copied, unlike Unity, which also copies private fields
                // marked SerializeField.
                if( pair.Key is Component && !(pair.Key is Transform) ) {
                    foreach( FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance) ) {
                        field.SetValue(pair.Value, inCopy(field.GetValue(pair.Key), copies));
                    }
                }
            }
            // Awake runs on every copied component, inactive ones included, unlike Unity, which
            // calls it only on active objects.
            foreach( Component component in copies.Values.OfType<Component>().ToArray() ) {
                call(component, "Awake");
            }
            return root;
        }

        private static GameObject copyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.link(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach( Component component in original.components.Skip(1) ) {
                copies[component] = copy.attach(component.GetType());
            }
            foreach( Transform child in original.transform.children ) {
                copyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object inCopy(object value, Dictionary<Object, Object> copies)
        {
            if( value is Object obj && copies.TryGetValue(obj, out Object copy) ) {
                return copy;
            }
            if( value is Object[] array ) {
                Object[] copied = (Object[])array.Clone();
                for( int i = 0; i < copied.Length; i++ ) {
                    copied[i] = (Object)inCopy(copied[i], copies);
                }
                return copied;
            }
            return value;
        }
    }
}
