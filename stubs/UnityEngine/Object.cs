// Stand-in for the Unity engine: its objects, components and behaviours, as far as the game's scripts call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public override string ToString() => name;

        static bool Alive(Object obj) => !(obj is null) && !obj.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, original.name + "(Clone)", position - original.transform.position);
        }

        public static void Destroy(GameObject obj) => Engine.leaving.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag, whereas Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity's AddComponent.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList())
            {
                Engine.Call(component, methodName, value);
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Positions are stored per object as world positions, so moving a parent does not move its
        /// children, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
    }

    public sealed class Coroutine
    {
        internal IEnumerator steps;
        internal float wait;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = new Coroutine { steps = (IEnumerator)Engine.Call(this, methodName) };
            coroutines.Add(routine);
            // If started from Start or Update, a step that yields null resumes again in the same
            // frame's RunCoroutines, whereas Unity waits for the next frame.
            Resume(routine);
            return routine;
        }

        internal void RunCoroutines()
        {
            foreach (var routine in coroutines.ToList())
            {
                routine.wait -= Time.deltaTime;
                if (routine.wait <= 0)
                {
                    Resume(routine);
                }
            }
        }

        void Resume(Coroutine routine)
        {
            if (!routine.steps.MoveNext())
            {
                coroutines.Remove(routine);
                return;
            }
            routine.wait = routine.steps.Current is WaitForSecondsRealtime pause ? pause.seconds : 0;
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.coroutines = new List<Coroutine>();
            copy.started = false;
            return copy;
        }

        public static void print(object message) => System.Console.Error.WriteLine(message);
    }
}
