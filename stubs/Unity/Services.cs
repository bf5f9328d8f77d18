// Stand-in for the Unity engine: prefs, time, input, screen, camera, application, log, web
// requests, coroutine waits, scene loading and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return s_Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { s_Values[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { s_Values.Clear(); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, unscaledDeltaTime;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>The host sets the pointer and the axes.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
    }

    /// <summary>An orthographic camera of size 5; it renders nothing.</summary>
    public class Camera : Behaviour
    {
        const float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / Screen.height;
            var offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
            return transform.position + transform.rotation * offset;
        }
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static string identifier = "com.example.hammerclimb";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Fetches http(s) and file:// URLs for real; the fetch is done when the constructor returns.</summary>
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) text = File.ReadAllText(uri.LocalPath);
                else
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                        text = client.GetStringAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class WWWForm
    {
        public readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Raised after the old scene is gone; the host builds the new one here.</summary>
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>On the next frame, destroys the scene's objects that were not kept, raises
        /// sceneLoaded, and then the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.nextFrame.Add(() =>
            {
                Engine.Unload();
                sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
                operation.isDone = true;
            });
            return operation;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Hammer.cs imports this namespace and calls nothing in it.</summary>
    public class EventSystem : Behaviour { }
}
