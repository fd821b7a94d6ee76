// Not a Unity API: the host's part of the engine stand-in. It runs the frames as the engine does,
// delivers the contacts that the physics would find, builds the scenes and holds the assets by name,
// presses keys and records what the speaker played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static string levelToLoad;
        internal static bool keyDown;
        static bool keyPending;

        /// <summary>Each sound the speaker played, with the game time it started.</summary>
        public static readonly List<(float time, string sound)> Played = new List<(float, string)>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        /// <summary>Empties the scene, the assets, the preferences and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); ignored.Clear();
            scenes.Clear(); assets.Clear(); Played.Clear(); PlayerPrefs.prefs.Clear();
            levelToLoad = null; keyDown = keyPending = false;
            Time.time = 0;
            Application.loadedLevelName = "";
            Random.source = new System.Random(0);
        }

        /// <summary>Registers the builder of a scene that Application.LoadLevel builds by name.</summary>
        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>Registers an asset for Resources.Load; a GameObject becomes a prefab, out of the scene.</summary>
        public static void Asset(string path, Object asset)
        {
            if (asset is GameObject go) OutOfScene(go);
            assets[path] = asset;
        }
        static void OutOfScene(GameObject go)
        {
            go.inScene = false;
            foreach (Transform child in go.transform.children) OutOfScene(child.gameObject);
        }

        /// <summary>A key press that Input.anyKeyDown reports during the next frame.</summary>
        public static void PressKey() => keyPending = true;

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        /// <summary>One frame: Awake and Start, FixedUpdate and the physics, Update, invokes and coroutines, LateUpdate, OnGUI, then destroys and a level load.</summary>
        public static void Step()
        {
            keyDown = keyPending;
            keyPending = false;
            // Awake runs at the start of the next frame for each behaviour added since, unlike
            // Unity, which calls Awake at once inside AddComponent on an active object.
            foreach (MonoBehaviour b in Behaviours())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.awoken && !b.started && Live(b)) { b.started = true; b.Call("Start"); }

            Time.deltaTime = Time.fixedDeltaTime;
            // Exactly one FixedUpdate and one physics step per frame, unlike Unity, which runs as
            // many fixed steps as the elapsed time calls for, none or several.
            Call("FixedUpdate");
            foreach (Rigidbody2D body in objects.Where(o => o.InScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                body.Simulate(Time.fixedDeltaTime);
            Time.time += FrameTime;
            Time.deltaTime = FrameTime;
            Call("Update");
            RunInvokes();
            RunCoroutines();
            Call("LateUpdate");
            Call("OnGUI");
            keyDown = false;

            foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (levelToLoad != null) LoadNow();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.InScene).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        static void Call(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) b.Call(method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate >= 0) i.at += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) i.owner.Call(i.method);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.resumeAt <= Time.time + 1e-4f) Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.resumeAt = top.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameTime;
                return;
            }
            coroutines.Remove(c);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void LoadNow()
        {
            string level = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in objects.Where(o => o.InScene && o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            Application.loadedLevelName = level;
            if (scenes.TryGetValue(level, out Action build)) build();
        }

        /// <summary>The start of a contact between two colliders, delivered to both objects.</summary>
        public static void Enter(Collider2D a, Collider2D b) => Contact(a, b, "Enter");
        public static void Stay(Collider2D a, Collider2D b) => Contact(a, b, "Stay");
        public static void Exit(Collider2D a, Collider2D b) => Contact(a, b, "Exit");

        /// <summary>
        /// Messages go out whether or not either object has a Rigidbody2D, unlike Unity, which
        /// reports a 2D contact only when at least one of the pair has one.
        /// </summary>
        static void Contact(Collider2D a, Collider2D b, string phase)
        {
            if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.enabled || !b.enabled) return;
            if (ignored.Contains((a, b)) || ignored.Contains((b, a))) return;
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            a.gameObject.SendMessage(message, trigger ? b : (object)new Collision2D(b));
            b.gameObject.SendMessage(message, trigger ? a : (object)new Collision2D(a));
        }
    }
}
