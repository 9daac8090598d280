// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and for the player loop that runs the scripts: Unity itself
// can't run here, so this small engine does what the scripts ask of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object: copying, destroying and finding them.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static Object Instantiate(Object original)
        {
            // Unity also accepts a component, cloning its GameObject and returning the copy's
            // component; this stub casts to GameObject, so any other original throws
            // InvalidCastException.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // As in Unity, what a frame destroys goes at the end of that frame.
            if (Engine.inFrame)
            {
                Engine.doomed.Add(obj);
            }
            else if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.Forget();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    /// <summary>
    /// An object of the loaded scene (or, made by Resources, an asset outside it) holding components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
            {
                Engine.objects.Add(this);
            }
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only a flag here: Unity calls Awake on first activation and OnEnable at once, and
            // OnDisable on deactivation, while this stub wakes scripts at the start of the next
            // frame and never calls OnDisable.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>())
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            return Attach((Component)Activator.CreateInstance(type));
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also accepts a path with slashes through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Calls the method, whatever its access, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, a receiver method with no parameters is not called, since Call matches
            // exactly one argument, and no error is logged when nothing receives the message.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component component in components.Skip(1))
            {
                // Components are copied shallowly, so fields of the copy still point at the
                // original objects; Unity's Instantiate redirects references to objects inside the
                // copied hierarchy to their copies.
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyTree();
            }
            transform.SetParent(null);
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component component in components)
            {
                component.Forget();
            }
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = false;
            }
            return copy;
        }

        internal void Forget()
        {
            destroyed = true;
            if (this is MonoBehaviour behaviour)
            {
                Engine.behaviours.Remove(behaviour);
            }
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Base of the game's scripts: the engine calls their Awake, OnEnable, Start and Update, and runs
    /// what they Invoke.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, Engine.clock + time, -1);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Cancel(this, methodName);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, Engine.clock + time, repeatRate);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Position, rotation and place in the hierarchy of a GameObject.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    /// <summary>
    /// Makes AddComponent add the named component first when the object lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    /// <summary>
    /// The loaded scene's objects and the player loop: pending Awake and Start, Update, then time
    /// and the Invokes that have come due.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool inFrame;
        internal static double clock;
        static long order;

        record Invocation(double due, long order, MonoBehaviour target, string method, float repeatRate);

        internal static void Schedule(MonoBehaviour target, string method, double due, float repeatRate)
        {
            invokes.Add(new Invocation(due, order++, target, method, repeatRate));
        }

        internal static void Cancel(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds * Time.timeScale;
            Input.BeginFrame();
            List<MonoBehaviour> waking = behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList();
            foreach (MonoBehaviour behaviour in waking)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy).ToList())
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started).ToList())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            clock += Time.deltaTime;
            Invocation due;
            while ((due = invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                if (due.repeatRate >= 0 && !due.target.destroyed)
                {
                    Schedule(due.target, due.method, due.due + due.repeatRate, due.repeatRate);
                }
                Call(due.target, due.method);
            }
            inFrame = false;
            doomed.ForEach(Object.Destroy);
            doomed.Clear();
            Input.EndFrame();
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.DestroyTree();
            }
            invokes.Clear();
            clock = 0;
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access; an exception is printed as Unity's
        /// console would and the caller goes on.
        /// </summary>
        internal static void Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (target.destroyed || info == null)
            {
                return;
            }
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception error = e.InnerException;
                Console.WriteLine(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace);
            }
        }
    }
}
