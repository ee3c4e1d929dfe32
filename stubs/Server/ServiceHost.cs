// Part of the replacement of the task-help service: the HTTP host (envelope, sign-in check, uploads, files, web pages).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Helper.Server
{
    /// <summary>An error answered in the envelope as ErrorType Default with this message.</summary>
    public sealed class ServiceError : Exception { public ServiceError(string message) : base(message) { } }

    /// <summary>One API call: the request JSON, the signed-in user, uploaded files, and the TotalRowCount to answer.</summary>
    public sealed class Call
    {
        public JObject Q;
        public User User;
        public string BaseUrl;
        public List<Part> Files = new List<Part>();
        public int Total;

        public string S(string name) => (string)Q[name];
        public int I(string name) => Q[name]?.Type == JTokenType.Integer ? (int)Q[name] : 0;
        public double D(string name) => Q[name] == null || Q[name].Type == JTokenType.Null ? 0 : (double)Q[name];
        public bool B(string name) => Q[name]?.Type == JTokenType.Boolean && (bool)Q[name];
        public Guid? NG(string name) => Q[name] == null || Q[name].Type == JTokenType.Null ? (Guid?)null : Q[name].ToObject<Guid>();
        public Guid G(string name) => NG(name) ?? Guid.Empty;
        public T[] Arr<T>(string name) => Q[name] == null || Q[name].Type == JTokenType.Null ? new T[0] : Q[name].ToObject<T[]>();

        /// <summary>One page (StartRowIndex, MaxRowNum; 0 = all) of the list; the full count goes to TotalRowCount.</summary>
        public List<T> Page<T>(IEnumerable<T> all)
        {
            var list = all.ToList();
            Total = list.Count;
            int max = I("MaxRowNum");
            return list.Skip(Math.Max(0, I("StartRowIndex"))).Take(max > 0 ? max : int.MaxValue).ToList();
        }
    }

    public sealed class Part { public string Name, FileName; public byte[] Data; }

    public sealed partial class ServiceHost
    {
        sealed class Route { public bool Open; public Func<Call, object> Run; }

        readonly object _lock = new object();
        readonly Dictionary<string, Route> _routes = new Dictionary<string, Route>();
        readonly State S = new State();
        readonly Random _random = new Random();
        HttpListener _listener;
        Thread _thread;
        string _dataDir;

        public readonly PushService Push = new PushService();

        /// <summary>http://127.0.0.1:port, the address the service answers on.</summary>
        public string BaseUrl { get; private set; }

        public string DataDir => _dataDir;

        public ServiceHost()
        {
            AddRoutes();
        }

        public void Start(int port, string dataDir)
        {
            _dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(_dataDir, "files"));
            Directory.CreateDirectory(Path.Combine(_dataDir, "logs"));
            BaseUrl = "http://127.0.0.1:" + port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Prefixes.Add("http://localhost:" + port + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "service" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        void Listen()
        {
            var listener = _listener;
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Process(ctx));
            }
        }

        void Process(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var path = Uri.UnescapeDataString(req.Url.AbsolutePath);
            string who = "-", result;
            Route route;
            try
            {
                if (path.StartsWith("/push/"))
                {
                    string json, body = ReadText(req);
                    int status;
                    lock (_lock) status = Push.Handle(req.HttpMethod, path, req.QueryString["clientid"], body, out json);
                    result = Reply(ctx, status, "application/json; charset=utf-8", json);
                    if (status == 200 && json == "[]")
                        return;   // the device's push stand-in polls every second: an empty fetch is not logged
                }
                else if (req.HttpMethod == "GET" && path.StartsWith("/files/"))
                    result = ServeFile(ctx, path.Substring(7));
                else if (Pages.TryGetValue(path.TrimEnd('/'), out var page))
                    result = Reply(ctx, 200, "text/html; charset=utf-8", page);
                else if (req.HttpMethod == "POST" && _routes.TryGetValue(path.TrimEnd('/'), out route))
                    result = Api(ctx, route, ref who);
                else
                    result = Reply(ctx, 404, "text/plain", "not found");
            }
            catch (Exception ex)
            {
                result = "500 " + ex.Message;
                try { Reply(ctx, 500, "text/plain", ex.Message); } catch (Exception) { }
            }
            Console.WriteLine("{0:HH:mm:ss} {1} {2} {3} {4}", DateTime.Now, req.HttpMethod, path, who, result);
        }

        /// <summary>Runs an API call and answers the app's Response envelope.</summary>
        string Api(HttpListenerContext ctx, Route route, ref string who)
        {
            var req = ctx.Request;
            var call = new Call { BaseUrl = req.Url.GetLeftPart(UriPartial.Authority) };
            var type = ErrorType.NoError;
            string error = null, text = null;
            try
            {
                if ((req.ContentType ?? "").StartsWith("multipart/form-data"))
                {
                    var parts = ParseMultipart(ReadBytes(req), req.ContentType);
                    call.Q = ParseJson(Encoding.UTF8.GetString(parts.First(p => p.Name == "data").Data));
                    call.Files = parts.Where(p => p.FileName != null).ToList();
                }
                else
                    call.Q = ParseJson(ReadText(req));
            }
            catch (Exception)
            {
                type = ErrorType.Default;
                error = "请求数据格式错误";
            }
            if (error == null)
            {
                lock (_lock)
                {
                    var client = call.Q["Client"] as JObject;
                    var token = (string)client?["Token"];
                    call.User = string.IsNullOrEmpty(token) ? null : S.Users.FirstOrDefault(u => u.Token == token && (string)client["Id"] == u.Id.ToString());
                    if (call.User == null && !route.Open)
                    {
                        type = ErrorType.UnLogin;
                        error = string.IsNullOrEmpty(token) ? "请先登录" : "登录已失效，请重新登录";
                    }
                    else
                    {
                        try
                        {
                            var r = route.Run(call);
                            text = r == null ? null : r as string ?? JsonConvert.SerializeObject(r);
                        }
                        catch (ServiceError e)
                        {
                            type = ErrorType.Default;
                            error = e.Message;
                        }
                        catch (Exception e) when (e is JsonException || e is FormatException || e is InvalidCastException || e is ArgumentException)
                        {
                            type = ErrorType.Default;
                            error = "请求参数错误";
                        }
                    }
                    who = call.User?.Phone ?? "-";
                }
            }
            Reply(ctx, 200, "application/json; charset=utf-8",
                JsonConvert.SerializeObject(new { ErrorType = type, ErrorMessage = error, ResponseText = text, TotalRowCount = call.Total }));
            return error == null ? "ok" : type + " " + error;
        }

        /// <summary>Adds a message to a user's notices (when it has a sync record) and queues it for the user's push client.</summary>
        void Send(User to, MessageType type, object body, Guid id = default(Guid), object record = null)
        {
            if (record != null)
                to.Notices.Add(new Notice { Id = id, Type = type, Record = record });
            bool queued = Push.Enqueue(to.ClientId, type, body);
            Console.WriteLine("  push {0} -> {1} {2}", type, to.Phone, queued ? "queued for " + to.ClientId : "(no push client)");
        }

        /// <summary>A system notice (NOTIFY) to every user: a link that is a task id opens that task (TaskComment type), another
        /// one that page, none the about page (Web type); with a picture address the notice shows the picture.</summary>
        public void Notify(string title, string content, string link = null, string imageUrl = null)
        {
            Guid taskId;
            bool task = Guid.TryParse(link, out taskId);
            lock (_lock)
            {
                foreach (var u in S.Users)
                {
                    var msg = new { Id = Guid.NewGuid(), Type = task ? NotifyType.TaskComment : NotifyType.Web, Title = title, Content = content, ImageUrl = imageUrl, Tag = task ? taskId.ToString() : link ?? BaseUrl + "/webview/aboutus/", Time = DateTime.Now };
                    Send(u, MessageType.NOTIFY, msg, msg.Id, msg);
                }
            }
        }

        /// <summary>Sets the version /basic/lastversion/ answers.</summary>
        public void SetVersion(int code, string name, string url)
        {
            lock (_lock) S.Version = new { Code = code, Name = name, Url = url };
        }

        /// <summary>The web pages (about us, and the agreement it links to).</summary>
        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            ["/webview/aboutus"] = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>关于我们</title></head><body>"
                + "<h1>关于我们</h1><p>发布您需要帮忙的事，附近的人接单帮您完成；您也可以接下附近的呼叫，帮助别人。</p>"
                + "<p>客服电话：<a href=\"tel:4008001234\">400-800-1234</a></p><p><a href=\"/webview/agreement/\">用户协议</a></p></body></html>",
            ["/webview/agreement"] = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>用户协议</title></head><body>"
                + "<h1>用户协议</h1><p>发布的呼叫须真实合法；接单后请按约定完成。</p></body></html>",
        };

        static JObject ParseJson(string text)
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        static byte[] ReadBytes(HttpListenerRequest req)
        {
            using (var ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        static string ReadText(HttpListenerRequest req) => Encoding.UTF8.GetString(ReadBytes(req));

        static string Reply(HttpListenerContext ctx, int status, string contentType, string text) => Reply(ctx, status, contentType, Encoding.UTF8.GetBytes(text));

        static string Reply(HttpListenerContext ctx, int status, string contentType, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
            return status.ToString();
        }

        string ServeFile(HttpListenerContext ctx, string name)
        {
            var file = Path.Combine(_dataDir, "files", name);
            if (name != Path.GetFileName(name) || !File.Exists(file))
                return Reply(ctx, 404, "text/plain", "not found");
            var ext = Path.GetExtension(name).ToLowerInvariant();
            var type = ext == ".png" ? "image/png" : ext == ".gif" ? "image/gif" : ext == ".jpg" || ext == ".jpeg" ? "image/jpeg" : "application/octet-stream";
            return Reply(ctx, 200, type, File.ReadAllBytes(file));
        }

        /// <summary>Stores an uploaded file in the data folder and answers its URL under the caller's base address.</summary>
        string SaveFile(Part part, string baseUrl)
        {
            var ext = Path.GetExtension(part.FileName ?? "");
            var name = Guid.NewGuid().ToString("N") + (Regex.IsMatch(ext, @"^\.\w{1,5}$") ? ext.ToLowerInvariant() : "");
            File.WriteAllBytes(Path.Combine(_dataDir, "files", name), part.Data);
            return baseUrl + "/files/" + name;
        }

        /// <summary>Splits a multipart/form-data body (as MultipartFormDataContent writes it) into its parts.</summary>
        static List<Part> ParseMultipart(byte[] body, string contentType)
        {
            var boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            var delim = Encoding.ASCII.GetBytes("--" + boundary);
            var parts = new List<Part>();
            int pos = IndexOf(body, delim, 0);
            while (pos >= 0)
            {
                int start = pos + delim.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                    break;
                start += 2;
                int next = IndexOf(body, delim, start), headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (next < 0 || headEnd < 0)
                    break;
                var head = Encoding.UTF8.GetString(body, start, headEnd - start);
                var data = new byte[next - 2 - (headEnd + 4)];
                Array.Copy(body, headEnd + 4, data, 0, data.Length);
                var fileStar = Regex.Match(head, @"filename\*=[^']*'[^']*'([^;\r\n]+)");
                var file = Regex.Match(head, @";\s*filename=(""(?<v>[^""]*)""|(?<v>[^;\r\n]*))");
                parts.Add(new Part
                {
                    Name = Regex.Match(head, @";\s*name=(""(?<v>[^""]*)""|(?<v>[^;\r\n]*))").Groups["v"].Value,
                    FileName = fileStar.Success ? Uri.UnescapeDataString(fileStar.Groups[1].Value) : file.Success ? file.Groups["v"].Value : null,
                    Data = data
                });
                pos = next;
            }
            return parts;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
