// Stand-in for Unity's PlayerPrefs, JsonUtility, WWW, scene manager, ads and analytics services, written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };
        static Store store;

        static Store S
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName), options) : null; }
                catch (Exception) { store = null; }
                return store ??= new Store();
            }
        }

        internal static void Forget() => store = null;

        public static void Save() => File.WriteAllText(FileName, JsonSerializer.Serialize(S, options));

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Remove(key);
            into[key] = value;
            // Saves to PlayerPrefs.json in the working directory on every change, whereas Unity
            // writes its platform store on Save or quit.
            Save();
        }

        static void Remove(string key)
        {
            S.ints.Remove(key);
            S.floats.Remove(key);
            S.strings.Remove(key);
        }

        public static void SetInt(string key, int value) => Set(S.ints, key, value);
        public static void SetFloat(string key, float value) => Set(S.floats, key, value);
        public static void SetString(string key, string value) => Set(S.strings, key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Reads public properties but not private [SerializeField] fields, unlike Unity's
        /// JsonUtility, which fills serialized fields only.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // Fetches synchronously: the request has finished when the constructor returns.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public readonly string url;
        public byte[] bytes = new byte[0];
        public string error;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                using var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using var response = client.Send(request);
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return;
                }
                var body = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(body);
                bytes = body.ToArray();
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e is OperationCanceledException ? "Request timed out" : e.Message;
            }
        }

        public string text => Encoding.UTF8.GetString(bytes);
        public int bytesDownloaded => bytes.Length;
        /// <summary>
        /// Unity's WWW reports false until its download finishes.
        /// </summary>
        public bool isDone => true;
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value)
            => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => PlayerLoop.LoadScene(sceneName);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool ready;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize: " + gameId + (testMode ? " (test mode)" : ""));
            // Ready at once, with no ad service contacted.
            ready = true;
        }

        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Debug.Log("Advertisement.Show");

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show: " + placementId);
            // Always reports Finished; a real ad can also end Skipped or Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : " {" + string.Join(", ",
                eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}";
            // Only logs and always returns Ok; nothing is sent to Unity Analytics.
            Debug.Log("Analytics: " + customEventName + data);
            return AnalyticsResult.Ok;
        }
    }
}
