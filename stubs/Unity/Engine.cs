// Stand-in for the Unity engine: the host's side of it. The host builds scenes with Load, makes
// assets with Asset and runs the frame loop with Frame or Run; this class sends the scripts'
// messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDestroy), runs coroutines
// and Invokes, and advances the tweens. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        const float frameLength = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        static List<Component> s_Pending;
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string invoke;
            public float timer;
        }

        /// <summary>Runs one frame: pending loads, Starts, FixedUpdate, Update, coroutines and Invokes, tweens, LateUpdate.</summary>
        public static void Frame()
        {
            Time.unscaledDeltaTime = frameLength;
            Time.deltaTime = frameLength * Time.timeScale;
            var actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var action in actions) action();
            foreach (var c in Scripts().Where(c => !c.started).ToArray())
            {
                c.started = true;
                Call(c, "Start");
            }
            // FixedUpdate runs exactly once per frame here, just before Update. Unity runs it on
            // its own fixed step, so a frame can get none, one or several calls.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (var r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (Ready(r))
                {
                    if (r.invoke != null)
                    {
                        routines.Remove(r);
                        Call(r.owner, r.invoke);
                    }
                    else if (!Step(r))
                        routines.Remove(r);
                }
            }
            DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            Broadcast("LateUpdate");
        }

        /// <summary>Runs frames for the given seconds of unscaled game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds / frameLength - 0.001f); i < n; i++)
                Frame();
        }

        /// <summary>Builds a scene's objects as a scene file would: no message until the build is
        /// done, then Awake and OnEnable for each active component.</summary>
        public static void Load(Action build)
        {
            if (s_Pending != null) { build(); return; }
            s_Pending = new List<Component>();
            try { build(); }
            finally
            {
                var pending = s_Pending;
                s_Pending = null;
                foreach (var c in pending) Wake(c);
            }
        }

        /// <summary>Marks a prefab or asset as outside the scene; an asset gets its Awake, as loading it would.</summary>
        public static T Asset<T>(T asset) where T : Object
        {
            if (asset is GameObject go) go.asset = true;
            else Call(asset, "Awake");
            return asset;
        }

        /// <summary>A fresh start: no objects, routines, prefs, tweens or service state.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            routines.Clear();
            nextFrame.Clear();
            s_Pending = null;
            SceneManagement.SceneManager.sceneLoaded = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.axes.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Facebook.Unity.FB.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.s_Instance = null;
            OneSignal.s_Opened = null;
        }

        internal static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.asset; }

        internal static IEnumerable<GameObject> Live() { return objects.ToArray().Where(go => InScene(go) && go.activeInHierarchy); }

        static IEnumerable<Component> Scripts()
        {
            return Live().SelectMany(go => go.components.ToArray())
                .Where(c => c.awoken && !c.destroyed && (!(c is Behaviour b) || b.enabled));
        }

        static void Broadcast(string message)
        {
            foreach (var c in Scripts().Where(c => c.started).ToArray())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Call(c, message);
        }

        internal static void Added(Component c)
        {
            if (s_Pending != null) s_Pending.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || c.awoken || !InScene(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
            if (!c.destroyed) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!InScene(go) || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken) Wake(c);
                else Call(c, "OnEnable");
            }
            for (int i = 0; i < go.transform.childCount; i++)
                Activate(go.transform.GetChild(i).gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (go == null) return;
            for (int i = go.transform.childCount - 1; i >= 0; i--)
                Destroy(go.transform.GetChild(i).gameObject);
            foreach (var c in go.components)
            {
                // Only OnDestroy is sent here. Unity first sends OnDisable to each enabled
                // component of an active object, then OnDestroy.
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        /// <summary>Destroys every root object of the scene that DontDestroyOnLoad did not keep.</summary>
        internal static void Unload()
        {
            foreach (var go in objects.ToArray())
                if (InScene(go) && go.transform.parent == null && !go.kept) Destroy(go);
        }

        internal static void Send(GameObject go, string message, object value)
        {
            foreach (var c in go.components.ToArray())
                if (c.awoken && !c.destroyed) Call(c, message, value);
        }

        /// <summary>Copies a prefab into the scene: components field by field and children too,
        /// with references inside the prefab pointed at their copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Load(() =>
            {
                copy = Copy(original, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                        }
            });
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name,
                original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = original.active;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                cc.name = copy.name;
                copy.components.Add(cc);
                map[c] = cc;
                Added(cc);
            }
            for (int i = 0; i < original.transform.childCount; i++)
                Copy(original.transform.GetChild(i).gameObject, copy.transform, map);
            return copy;
        }

        internal static void StartRoutine(Routine r)
        {
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            // WaitForSeconds is the only yielded value that waits here; any other value resumes
            // the routine on the next frame. Unity waits for a yielded Coroutine to finish before
            // resuming.
            if (r.body.Current is WaitForSeconds wait) r.timer = wait.seconds;
            return true;
        }

        static bool Ready(Routine r)
        {
            object current = r.body?.Current;
            if (r.invoke != null || current is WaitForSeconds)
                return (r.timer -= Time.deltaTime) <= 0;
            return true;
        }

        /// <summary>Calls a message the script declares, whatever its access, base classes included;
        /// an exception is printed and the frame goes on, as in the engine.</summary>
        internal static void Call(object target, string message, object value = null)
        {
            int count = value == null ? 0 : 1;
            var key = (target.GetType(), message, count);
            if (!s_Methods.TryGetValue(key, out var method))
            {
                for (var t = key.Item1; method == null && t != null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == count);
                s_Methods[key] = method;
            }
            // Only an exception thrown inside the called method is caught here, and it is printed
            // with Debug.Log. Unity logs such an exception as an error and goes on with the frame.
            try { method?.Invoke(target, count == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
        }
    }
}
