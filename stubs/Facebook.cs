// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and social service: plain, it lets
// the game's code run. Dialogs answer at once; Graph calls answer from memory; Canvas.Pay always
// answers unpaid. The host names the user the next login signs in as and can make the next
// dialog come back cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IPayResult : IResult { }

    class Result : IGraphResult, ILoginResult, IShareResult, IAppRequestResult, IPayResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public Texture2D Texture { get; set; }

        public override string ToString()
        {
            return Error != null ? "Error: " + Error : Cancelled ? "Cancelled"
                : "Success: " + string.Join(", ", ResultDictionary.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class FB
    {
        /// <summary>Set by the host: the user the next login signs in as, and "me" of the Graph calls.</summary>
        public static string userId = "1001", userName = "Player";
        /// <summary>Set by the host: the next dialog (login, share, request) comes back cancelled.</summary>
        public static bool cancelNext;

        static readonly Dictionary<string, KeyValuePair<string, int>> s_Scores = new Dictionary<string, KeyValuePair<string, int>>();
        static readonly List<WWWForm> s_Photos = new List<WWWForm>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        internal static void Reset()
        {
            userId = "1001";
            userName = "Player";
            cancelNext = IsInitialized = IsLoggedIn = false;
            s_Scores.Clear();
            s_Photos.Clear();
        }

        /// <summary>Done on the next frame, as the SDK starts up in the background.</summary>
        public static void Init(InitDelegate onInitComplete)
        {
            Engine.nextFrame.Add(() => { IsInitialized = true; onInitComplete?.Invoke(); });
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = Dialog();
            IsLoggedIn |= !result.Cancelled;
            callback?.Invoke(result);
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("Facebook share: " + contentURL);
            callback?.Invoke(Dialog());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("Facebook request: " + message);
            callback?.Invoke(Dialog());
        }

        static Result Dialog()
        {
            var result = new Result { Cancelled = cancelNext };
            cancelNext = false;
            return result;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            callback?.Invoke(Graph(query, method, null, formData));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(Graph(query, method, formData, null));
        }

        /// <summary>Answers from memory: "me", "me/scores", "app/scores", "&lt;id&gt;/picture", "me/photos".</summary>
        static Result Graph(string query, HttpMethod method, IDictionary<string, string> fields, WWWForm form)
        {
            string path = query.TrimStart('/').Split('?')[0];
            var result = new Result();
            if (path == "me")
            {
                result.ResultDictionary["id"] = userId;
                result.ResultDictionary["name"] = userName;
            }
            else if (path.EndsWith("/picture"))
                result.Texture = new Texture2D(128, 128);
            else if (path == "me/scores" && method == HttpMethod.POST)
                s_Scores[userId] = new KeyValuePair<string, int>(userName, int.Parse(fields["score"]));
            else if (path == "app/scores" || path == "me/scores")
                result.ResultDictionary["data"] = s_Scores.Where(p => path == "app/scores" || p.Key == userId).OrderByDescending(p => p.Value.Value).Select(p => (object)new Dictionary<string, object>
                {
                    { "score", p.Value.Value },
                    { "user", new Dictionary<string, object> { { "id", p.Key }, { "name", p.Value.Key } } },
                }).ToList();
            else if (path == "me/photos" && method == HttpMethod.POST)
            {
                s_Photos.Add(form);
                result.ResultDictionary["id"] = "photo" + s_Photos.Count;
            }
            else
                result.Error = "Unknown path " + path;
            return result;
        }

        public static class Canvas
        {
            /// <summary>The billing stand-in: every payment answers unpaid.</summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                FacebookDelegate<IPayResult> callback = null)
            {
                callback?.Invoke(new Result { Error = "unpaid: " + product });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>The SDK example menu that Pay extends: GetGui is drawn on OnGUI. The host types
    /// into a field by its label and presses a button by its label.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        readonly Dictionary<string, string> m_Typed = new Dictionary<string, string>();
        string m_Pressed;

        protected abstract void GetGui();

        protected void OnGUI() { GetGui(); }

        public void Type(string label, string text)
        {
            m_Typed[label] = text;
            OnGUI();
        }

        public void Press(string label)
        {
            m_Pressed = label;
            OnGUI();
            m_Pressed = null;
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            if (m_Typed.TryGetValue(label, out var typed)) text = typed;
            m_Typed.Remove(label);
        }

        protected bool Button(string label) { return label == m_Pressed; }

        protected void HandleResult(IResult result) { Debug.Log("Result: " + result); }
    }
}
