// Stand-in for Unity's JsonUtility and UnityWebRequest (UnityEngine, UnityEngine.Networking): JsonUtility
// serializes public and [SerializeField] fields, not properties, through Newtonsoft.Json; UnityWebRequest
// does real HTTP with HttpClient (file:// reads the file, however many slashes lead its path).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type t) =>
                t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static string ToJson(object obj, bool pretty) => JsonConvert.SerializeObject(obj, pretty ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, settings);
        public static void FromJsonOverwrite(string json, object obj) => JsonConvert.PopulateObject(json, obj, settings);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest www) => new Texture2D(1, 1) { name = www.url };
    }
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        internal override Func<bool> Waiter() => () => task.IsCompleted;
    }
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url;
        public string method = "GET";
        public DownloadHandler downloadHandler;
        public int timeout;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string GetResponseHeader(string name) => headers.TryGetValue(name, out var v) ? v : null;
        public Result result { get; private set; }
        Task task;
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url) { downloadHandler = new DownloadHandlerBuffer() };
        public bool isDone => task != null && task.IsCompleted;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = Fetch();
            return new UnityWebRequestAsyncOperation { task = task };
        }
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();
        async Task Fetch()
        {
            try
            {
                byte[] body;
                if (url.StartsWith("file:"))
                {
                    var path = new Uri("file:///" + url.Substring(5).TrimStart('/')).LocalPath;   // Unity reads file:////path too
                    if (!File.Exists(path)) { error = "Cannot read file " + path; result = Result.ConnectionError; return; }
                    body = File.ReadAllBytes(path);
                    responseCode = 200;
                }
                else
                {
                    var resp = await client.SendAsync(new HttpRequestMessage(new HttpMethod(method), url)).ConfigureAwait(false);
                    responseCode = (long)resp.StatusCode;
                    foreach (var h in resp.Headers) headers[h.Key] = string.Join(",", h.Value);
                    body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) { error = "HTTP/1.1 " + responseCode; result = Result.ProtocolError; }
                }
                if (downloadHandler != null) downloadHandler.data = body;
                if (result == Result.InProgress) result = Result.Success;
            }
            catch (Exception e) { error = e.Message; result = Result.ConnectionError; }
        }
        public void Dispose() { }
    }
}
