// Stands in for the Unity engine: the frame loop that a host steps, scenes, input, time and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly Dictionary<GameObject, int> timed = new Dictionary<GameObject, int>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static string scene, next;
        internal static int frame;

        public static IEnumerable<GameObject> Objects => objects;

        public static void Register(string name, Action layout)
        {
            scenes[name] = layout;
        }

        // Starts afresh: every object goes, those kept across loads too, and the scene is laid out.
        public static void Start(string name)
        {
            objects.ForEach(o => o.kept = false);
            timed.Clear();
            doomed.Clear();
            ReleaseKeys();
            frame = 0;
            SceneManager.LoadScene(name, LoadSceneMode.Single);
            EndFrame();
        }

        // The keys held before are let go, so that the next frame presses them anew.
        public static void ReleaseKeys()
        {
            Input.held.Clear();
        }

        public static void Step(params KeyCode[] keys)
        {
            frame++;
            Input.down = keys.Except(Input.held).ToHashSet();
            Input.held = keys.ToHashSet();
            // Components added during this frame start on the next one.
            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Triggers();
            foreach (var behaviour in behaviours.Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            EndFrame();
        }

        internal static void Call(Component target, string method, params object[] args)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // A collider that is deactivated or destroyed while touching another leaves it, as with
        // Unity's callbacks on disable.
        static void Triggers()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            touching = now;
        }

        static void Send(Collider2D collider, string message, Collider2D other)
        {
            foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, other);
            }
        }

        static void EndFrame()
        {
            foreach (var due in timed.Where(t => t.Value <= frame).ToList())
            {
                timed.Remove(due.Key);
                doomed.Add(due.Key);
            }
            if (next != null)
            {
                foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                {
                    Remove(root);
                }
                touching.Clear();
                scene = next;
                next = null;
                scenes[scene]();
            }
            foreach (var gone in doomed.ToList())
            {
                Remove(gone);
            }
            doomed.Clear();
        }

        static void Remove(GameObject gone)
        {
            if (gone.destroyed)
            {
                return;
            }
            foreach (var child in gone.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            gone.transform.parent?.children.Remove(gone.transform);
            gone.destroyed = true;
            gone.components.ForEach(c => c.destroyed = true);
            objects.Remove(gone);
        }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        H,
        W,
        S,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// Here this is true only for a key pressed this frame, whereas Unity's anyKeyDown also
        /// counts mouse buttons.
        /// </summary>
        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// The stub gives a fixed 1/60 s, while Unity gives the measured length of the last frame,
        /// so every timer in the scripts advances in whole frames: 60 steps make one second.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.scene };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
            {
                // The stub throws for a scene name it does not know, where Unity logs an error and
                // loads nothing.
                throw new ArgumentException("Scene '" + sceneName + "' is not registered with the engine");
            }
            Engine.next = sceneName;
        }
    }
}
