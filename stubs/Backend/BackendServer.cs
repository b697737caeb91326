// Stands in for the company server: the REST endpoints (users, app sync, updates, activities, topics) and files the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SalesApp.Stubs.Backend
{
    /// <summary>
    /// Serves one data folder: <c>seed.json</c> (app, users, topics, views, things; rewritten on every change such as a
    /// registration or a subscription) and <c>files/</c> (served under <c>{BaseUrl}files/NAME</c>). What the app sends
    /// lands in <c>received/updates/ID.json</c>, <c>received/attachments/UPDATEID-ROLE</c> and <c>received/activities.json</c>.
    /// </summary>
    public class BackendServer
    {
        HttpListener listener;
        JObject seed;
        string basePath;
        readonly object gate = new object();

        /// <summary>The listening prefix, ending with '/'; file URLs in the sync payload start with it.</summary>
        public string BaseUrl { get; private set; }

        public string DataFolder { get; private set; }

        /// <summary>Files whose requests wait until they are released, as over a slow connection (none by default).</summary>
        public HashSet<string> HeldFiles { get; } = new HashSet<string>();

        public void Release(string name)
        {
            lock (HeldFiles)
            {
                HeldFiles.Remove(name);
                System.Threading.Monitor.PulseAll(HeldFiles);
            }
        }

        /// <summary>When set, posted updates are refused with 503, as by a server that cannot take them now (off by default).</summary>
        public bool RefuseUpdates { get; set; }

        /// <summary>Optional request log (one line per request).</summary>
        public TextWriter Log { get; set; }

        /// <summary>The seed copied beside the assembly from stubs/Backend/data.</summary>
        public static string SeedFolder => Path.Combine(AppContext.BaseDirectory, "BackendSeed");

        /// <summary>
        /// Starts listening on a loopback prefix such as http://127.0.0.1:5080/ (port 0 picks a free port). A null data
        /// folder means a fresh temp folder; a folder without seed.json is filled from <see cref="SeedFolder"/>.
        /// </summary>
        public void Start(string prefix, string dataFolder = null)
        {
            var uri = new Uri(prefix.EndsWith("/") ? prefix : prefix + "/");
            if (uri.Host != "localhost" && !(IPAddress.TryParse(uri.Host, out var ip) && IPAddress.IsLoopback(ip)))
            {
                throw new ArgumentException("The backend listens on loopback addresses only: " + prefix);
            }
            if (uri.Port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                uri = new UriBuilder(uri) { Port = ((IPEndPoint)probe.LocalEndpoint).Port }.Uri;
                probe.Stop();
            }
            DataFolder = Path.GetFullPath(dataFolder ?? Path.Combine(Path.GetTempPath(), "salesapp-backend-" + Guid.NewGuid().ToString("N")));
            if (!File.Exists(Path.Combine(DataFolder, "seed.json")))
            {
                CopyFolder(SeedFolder, DataFolder);
            }
            seed = (JObject)Parse(File.ReadAllText(Path.Combine(DataFolder, "seed.json")));
            BaseUrl = uri.ToString();
            basePath = uri.AbsolutePath;
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        static void CopyFolder(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
                File.SetLastWriteTimeUtc(target, File.GetLastWriteTimeUtc(file));
            }
        }

        static JToken Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        async Task Loop()
        {
            var l = listener;
            while (l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await l.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            int status;
            try
            {
                status = Route(context, request.HttpMethod, request.Url.AbsolutePath.Substring(basePath.Length).Trim('/').Split('/'));
            }
            catch (Exception e)
            {
                status = Reply(context, 500, new JObject { ["error"] = e.Message });
            }
            Log?.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.AbsolutePath, status);
        }

        int Route(HttpListenerContext context, string method, string[] path)
        {
            var route = method + " " + string.Join("/", path.Select((p, i) => i == 2 && path.Length == 4 ? "*" : p));
            if (route.StartsWith("GET files/") && path.Length == 2)
            {
                return ServeFile(context, path[1]);
            }
            switch (route)
            {
                case "POST api/users/discover": return Discover(context, (JObject)Body(context));
                case "POST api/users/login": return Login(context, (JObject)Body(context));
                case "POST api/users/register": return Register(context, (JObject)Body(context));
            }
            var user = Authenticate(context.Request);
            if (user == null)
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SalesApp\"");
                return Reply(context, 401, new JObject { ["error"] = "unauthorized" });
            }
            switch (route)
            {
                case "GET api/apps/*/sync": return Sync(context, user, path[2]);
                case "POST api/updates": return RefuseUpdates ? Reply(context, 503, new JObject { ["error"] = "updates refused" }) : Updates(context, user, (JArray)Body(context));
                case "POST api/updates/*/attach": return Attach(context, path[2]);
                case "POST api/activities": return Activities(context, (JArray)Body(context));
                case "POST api/topics/subscribe": return Subscribe(context, user, (JObject)Body(context));
            }
            return Reply(context, 404, new JObject { ["error"] = "not found" });
        }

        static byte[] RawBody(HttpListenerRequest request)
        {
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        static JToken Body(HttpListenerContext context)
        {
            return Parse(Encoding.UTF8.GetString(RawBody(context.Request)));
        }

        static int Reply(HttpListenerContext context, int status, JToken json)
        {
            return Reply(context, status, Encoding.UTF8.GetBytes(json.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        static int Reply(HttpListenerContext context, int status, byte[] bytes, string contentType)
        {
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
            return status;
        }

        // -- users --

        JObject FindUser(string email)
        {
            return seed["users"].Cast<JObject>().FirstOrDefault(u => string.Equals((string)u["email"], email, StringComparison.OrdinalIgnoreCase));
        }

        static bool NeedsAuth(JObject user)
        {
            return !string.IsNullOrEmpty((string)user["password"]);
        }

        /// <summary>Basic auth against the users; a user whose password is empty authenticates with an empty password.</summary>
        JObject Authenticate(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic "))
            {
                return null;
            }
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            var colon = pair.IndexOf(':');
            if (colon < 0)
            {
                return null;
            }
            lock (gate)
            {
                var user = FindUser(pair.Substring(0, colon));
                return user != null && ((string)user["password"] ?? "") == pair.Substring(colon + 1) ? user : null;
            }
        }

        static JObject UserJson(JObject user, bool withPassword)
        {
            var json = new JObject();
            foreach (var name in new[] { "id", "email", "first_name", "last_name", "quatenex_id", "preferences" })
            {
                json[name] = user[name]?.DeepClone();
            }
            if (withPassword)
            {
                json["password"] = user["password"];
            }
            return json;
        }

        bool MayRegister(string email)
        {
            var at = email == null ? -1 : email.LastIndexOf('@');
            return at > 0 && seed["register"]["domains"].Any(d => string.Equals((string)d, email.Substring(at + 1), StringComparison.OrdinalIgnoreCase));
        }

        int Discover(HttpListenerContext context, JObject body)
        {
            var email = (string)body["email"];
            lock (gate)
            {
                var user = FindUser(email);
                return Reply(context, 200, new JObject
                {
                    ["login"] = user == null ? null : NeedsAuth(user) ? "password" : "none",
                    ["exists"] = user != null,
                    ["need_auth"] = user != null && NeedsAuth(user),
                    ["can_register"] = user == null && MayRegister(email),
                    // The user is handed out only when no password is needed (the app then registers it as it is).
                    ["user"] = user != null && !NeedsAuth(user) ? UserJson(user, false) : null,
                });
            }
        }

        int Login(HttpListenerContext context, JObject body)
        {
            lock (gate)
            {
                var user = FindUser((string)body["email"]);
                if (user == null || ((string)user["password"] ?? "") != ((string)body["password"] ?? ""))
                {
                    return Reply(context, 401, new JObject { ["error"] = "wrong e-mail or password" });
                }
                return Reply(context, 200, UserJson(user, false));
            }
        }

        /// <summary>Adds a user with a generated password, returned in the response (the app keeps it for basic auth).</summary>
        int Register(HttpListenerContext context, JObject body)
        {
            var email = (string)body["email"];
            lock (gate)
            {
                if (FindUser(email) != null)
                {
                    return Reply(context, 409, new JObject { ["error"] = "user exists" });
                }
                if (!MayRegister(email))
                {
                    return Reply(context, 400, new JObject { ["error"] = "registration not allowed for this e-mail" });
                }
                var user = new JObject
                {
                    ["id"] = "u-" + Guid.NewGuid().ToString("N").Substring(0, 12),
                    ["email"] = email,
                    ["password"] = Guid.NewGuid().ToString("N").Substring(0, 12),
                    ["first_name"] = body["first_name"],
                    ["last_name"] = body["last_name"],
                    ["quatenex_id"] = body["quatenex_id"],
                    ["preferences"] = body["preferences"] is JObject p ? p : new JObject { ["broadcasts_hidden"] = new JArray() },
                    ["topics"] = seed["register"]["topics"].DeepClone(),
                };
                ((JArray)seed["users"]).Add(user);
                Save();
                return Reply(context, 200, UserJson(user, true));
            }
        }

        void Save()
        {
            File.WriteAllText(Path.Combine(DataFolder, "seed.json"), seed.ToString(Formatting.None));
        }

        // -- sync --

        Dictionary<string, JObject> ById(string list)
        {
            return seed[list].Cast<JObject>().ToDictionary(o => (string)o["id"]);
        }

        static IEnumerable<string> Ids(JToken list)
        {
            return list == null ? Enumerable.Empty<string>() : list.Select(t => (string)t);
        }

        /// <summary>The views under the topics' root views and the things their queries reach (children, then variants).</summary>
        void Reach(IEnumerable<JObject> topics, HashSet<string> viewIds, HashSet<string> thingIds)
        {
            var views = ById("views");
            var things = ById("things");
            var pending = new Stack<string>(topics.Select(t => (string)t["view"]));
            var items = new Stack<string>();
            while (pending.Count > 0)
            {
                var id = pending.Pop();
                if (views.ContainsKey(id) && viewIds.Add(id))
                {
                    Ids(views[id]["children"]).ToList().ForEach(pending.Push);
                    Ids(views[id]["query"]?["items"]).ToList().ForEach(items.Push);
                }
            }
            while (items.Count > 0)
            {
                var id = items.Pop();
                if (things.ContainsKey(id) && thingIds.Add(id))
                {
                    Ids(things[id]["children"]).ToList().ForEach(items.Push);
                }
            }
            foreach (var thing in things.Values.Where(t => t["variantOf"] != null && thingIds.Contains((string)t["variantOf"])))
            {
                thingIds.Add((string)thing["id"]);
            }
        }

        /// <summary>Turns {"role": "file.png"} into {"role": {"mime", "modified", "url"}} with URLs on this server.</summary>
        JObject Attachments(JToken assets)
        {
            var result = new JObject();
            foreach (var asset in ((JObject)assets).Properties())
            {
                var name = (string)asset.Value;
                var file = Path.Combine(DataFolder, "files", name);
                result[asset.Name] = new JObject
                {
                    ["mime"] = MimeFor(name),
                    ["modified"] = new DateTimeOffset(File.GetLastWriteTimeUtc(file)).ToUnixTimeMilliseconds().ToString(),
                    ["url"] = BaseUrl + "files/" + Uri.EscapeDataString(name),
                };
            }
            return result;
        }

        static string MimeFor(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg": return "image/jpeg";
                case ".pdf": return "application/pdf";
                default: return "application/octet-stream";
            }
        }

        int Sync(HttpListenerContext context, JObject user, string appId)
        {
            lock (gate)
            {
                var app = (JObject)seed["app"].DeepClone();
                if ((string)app["id"] != appId)
                {
                    return Reply(context, 404, new JObject { ["error"] = "unknown app" });
                }
                app["backend"] = BaseUrl.TrimEnd('/');
                var subscribed = new HashSet<string>(Ids(user["topics"]));
                var topics = seed["topics"].Cast<JObject>().Where(t => subscribed.Contains((string)t["id"])).ToList();
                var viewIds = new HashSet<string>();
                var thingIds = new HashSet<string>();
                Reach(topics, viewIds, thingIds);
                // Things no topic reaches (the Dbfact data) go to every user.
                var anyTopic = new HashSet<string>();
                Reach(seed["topics"].Cast<JObject>(), new HashSet<string>(), anyTopic);
                var things = new JArray();
                foreach (JObject thing in seed["things"])
                {
                    if (thingIds.Contains((string)thing["id"]) || !anyTopic.Contains((string)thing["id"]))
                    {
                        var copy = (JObject)thing.DeepClone();
                        if (copy["attachments"] != null)
                        {
                            copy["attachments"] = Attachments(copy["attachments"]);
                        }
                        things.Add(copy);
                    }
                }
                var topicsJson = new JArray();
                foreach (var topic in topics)
                {
                    var copy = (JObject)topic.DeepClone();
                    copy.Remove("code");
                    if (copy["branding"]?["assets"] != null)
                    {
                        copy["branding"]["assets"] = Attachments(copy["branding"]["assets"]);
                    }
                    topicsJson.Add(copy);
                }
                return Reply(context, 200, new JObject
                {
                    ["user"] = UserJson(user, false),
                    ["things"] = things,
                    ["views"] = new JArray(seed["views"].Where(v => viewIds.Contains((string)v["id"])).Select(v => v.DeepClone())),
                    ["topics"] = topicsJson,
                    ["app"] = app,
                });
            }
        }

        int ServeFile(HttpListenerContext context, string name)
        {
            name = Path.GetFileName(Uri.UnescapeDataString(name));
            var file = Path.Combine(DataFolder, "files", name);
            if (!File.Exists(file))
            {
                return Reply(context, 404, new JObject { ["error"] = "no such file" });
            }
            lock (HeldFiles)
            {
                while (HeldFiles.Contains(name))
                    System.Threading.Monitor.Wait(HeldFiles);
            }
            return Reply(context, 200, File.ReadAllBytes(file), MimeFor(name));
        }

        // -- what the app sends --

        string Received(params string[] parts)
        {
            var path = Path.Combine(new[] { DataFolder, "received" }.Concat(parts).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return path;
        }

        /// <summary>Keeps each update; "UnsubscribeTopic" drops the subscription and "UserPreferences" replaces the preferences.</summary>
        int Updates(HttpListenerContext context, JObject user, JArray updates)
        {
            lock (gate)
            {
                foreach (JObject update in updates)
                {
                    File.WriteAllText(Received("updates", Path.GetFileName((string)update["id"]) + ".json"), update.ToString());
                    var kind = (string)update["kind"];
                    if (kind == "UnsubscribeTopic")
                    {
                        ((JArray)user["topics"]).Where(t => (string)t == (string)update["meta"]?["id"]).ToList().ForEach(t => t.Remove());
                    }
                    else if (kind == "UserPreferences" && update["meta"] is JObject preferences)
                    {
                        user["preferences"] = preferences;
                    }
                }
                Save();
                return Reply(context, 200, new JObject { ["success"] = true });
            }
        }

        /// <summary>Multipart upload: a "role" field and the file part; kept as received/attachments/UPDATEID-ROLE.</summary>
        int Attach(HttpListenerContext context, string updateId)
        {
            updateId = Path.GetFileName(updateId);
            var parts = Multipart(context.Request.ContentType, RawBody(context.Request));
            if (!File.Exists(Received("updates", updateId + ".json")))
            {
                return Reply(context, 404, new JObject { ["error"] = "unknown update" });
            }
            var role = parts.TryGetValue("role", out var r) ? Encoding.UTF8.GetString(r) : "file";
            if (!parts.TryGetValue("file", out var bytes))
            {
                return Reply(context, 400, new JObject { ["error"] = "no file part" });
            }
            File.WriteAllBytes(Received("attachments", updateId + "-" + Path.GetFileName(role)), bytes);
            return Reply(context, 200, new JObject { ["success"] = true });
        }

        static Dictionary<string, byte[]> Multipart(string contentType, byte[] body)
        {
            var parts = new Dictionary<string, byte[]>();
            var boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            var delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            var separator = Encoding.ASCII.GetBytes("\r\n\r\n");
            var span = new ReadOnlySpan<byte>(body);
            var position = span.IndexOf(delimiter);
            while (boundary.Length > 0 && position >= 0)
            {
                var start = position + delimiter.Length + 2;
                var next = start > body.Length ? -1 : span.Slice(start).IndexOf(delimiter);
                if (next < 0)
                {
                    break;
                }
                var part = span.Slice(start, next - 2);
                var headerEnd = part.IndexOf(separator);
                if (headerEnd >= 0)
                {
                    var headers = Encoding.UTF8.GetString(part.Slice(0, headerEnd));
                    var name = Regex.Match(headers, "[; ]name=\"([^\"]*)\"").Groups[1].Value;
                    parts[name] = part.Slice(headerEnd + separator.Length).ToArray();
                }
                position = start + next;
            }
            return parts;
        }

        /// <summary>Keeps the latest copy of each activity (by id) in received/activities.json.</summary>
        int Activities(HttpListenerContext context, JArray activities)
        {
            lock (gate)
            {
                var file = Received("activities.json");
                var kept = File.Exists(file) ? (JArray)Parse(File.ReadAllText(file)) : new JArray();
                foreach (JObject activity in activities)
                {
                    kept.Where(a => (string)a["id"] == (string)activity["id"]).ToList().ForEach(a => a.Remove());
                    kept.Add(activity);
                }
                File.WriteAllText(file, kept.ToString());
                return Reply(context, 200, new JObject { ["success"] = true });
            }
        }

        int Subscribe(HttpListenerContext context, JObject user, JObject body)
        {
            lock (gate)
            {
                var topic = seed["topics"].FirstOrDefault(t => string.Equals((string)t["code"], ((string)body["code"])?.Trim(), StringComparison.OrdinalIgnoreCase));
                if (topic == null)
                {
                    return Reply(context, 404, new JObject { ["success"] = false, ["id"] = null });
                }
                var topics = (JArray)user["topics"] ?? (JArray)(user["topics"] = new JArray());
                if (!Ids(topics).Contains((string)topic["id"]))
                {
                    topics.Add((string)topic["id"]);
                    Save();
                }
                return Reply(context, 200, new JObject { ["success"] = true, ["id"] = topic["id"] });
            }
        }
    }
}
