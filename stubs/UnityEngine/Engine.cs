// A stand-in for the Unity engine: the loaded scene, scene loading, messages and the frame loop that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string name, Action build)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static Scene activeScene;
        internal static int? pendingLoad;

        /// <summary>Every object of the loaded scene, active or not, in the order the scene created them.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Registers a scene of the build: its index, name, and the code that builds its objects.</summary>
        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        internal static int IndexOf(string name) => scenes.First(s => s.Value.name == name).Key;

        /// <summary>Start, the physics step, Update, then a pending scene load. Returns whether a scene was loaded.</summary>
        public static bool RunFrame()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (!b.started && Active(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Rigidbody rb in objects.SelectMany(o => o.GetComponents<Rigidbody>()))
            {
                if (rb.pendingPosition is Vector3 target) rb.position = target;
                rb.pendingPosition = null;
            }
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                if (b.started && Active(b)) Call(b, "Update");
            }
            if (pendingLoad is not int index) return false;
            pendingLoad = null;
            objects.Clear();
            behaviours.Clear();
            activeScene = new Scene(scenes[index].name, index);
            scenes[index].build();
            return true;
        }

        static bool Active(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Calls the message on every behaviour of an active object, as Unity's SendMessage does.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // Printed as Unity's console shows it; the frame goes on.
                Console.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    /// <summary>A scene is loaded at the end of the frame; its objects are built anew and static fields keep their values.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Engine.pendingLoad = Engine.IndexOf(sceneName);
    }
}
