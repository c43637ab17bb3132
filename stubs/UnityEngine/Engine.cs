// Stand-in for the Unity engine: the scene, the frame loop that the host calls once a frame, time and quitting.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> leaving = new List<GameObject>();

        public static IEnumerable<GameObject> objects => scene;

        public static void Prefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (var child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        public static void Frame(IEnumerable<KeyCode> held)
        {
            Input.Next(held);
            var live = scene.ToList();
            foreach (var behaviour in Behaviours(live).Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
            // several times in a frame.
            Send(live, "FixedUpdate");
            foreach (var body in live.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody2D>()))
            {
                body.Step();
            }
            Send(live, "Update");
            foreach (var behaviour in Behaviours(live))
            {
                behaviour.RunCoroutines();
            }
            Send(live, "LateUpdate");
            EndOfFrame();
        }

        public static void EndOfFrame()
        {
            foreach (var go in leaving.ToList())
            {
                go.transform.parent = null;
                Leave(go);
            }
            leaving.Clear();
            if (SceneManager.requested is int index)
            {
                SceneManager.requested = null;
                scene.ToList().ForEach(Leave);
                SceneManager.Loaded(index);
            }
        }

        static void Leave(GameObject go)
        {
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            scene.Remove(go);
            go.transform.children.ForEach(child => Leave(child.gameObject));
        }

        internal static GameObject Copy(GameObject original, string name, Vector3 offset)
        {
            var copy = new GameObject(name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position + offset;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                clone.name = name;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, child.gameObject.name, offset).transform.parent = copy.transform;
            }
            return copy;
        }

        static List<MonoBehaviour> Behaviours(List<GameObject> live)
        {
            return live.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        static void Send(List<GameObject> live, string methodName)
        {
            foreach (var behaviour in Behaviours(live))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, methodName);
                }
            }
        }

        internal static object Call(Component component, string methodName, params object[] args)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(component, args);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here; in Unity, deltaTime outside FixedUpdate is the measured length of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting, while Unity's player also closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
