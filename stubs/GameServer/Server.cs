// Stand-in for the game's server: the HTTP side. Requests are handled one at a time (under Sync, which
// other parts of the server take too). /api/... goes to the [Route] handlers; /cdn/NAME serves
// Resources/Cdn/NAME with an ETag (a hash of its content) and answers 304 when If-None-Match has it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GameServer
{
    public sealed class Server
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<RouteHandler> _routes;
        private volatile bool _stopped;

        public Server(int port, string minVersion, string resourcesRoot)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            MinVersion = Version.Parse(minVersion);
            ResourcesRoot = resourcesRoot ?? FindResources();
            CdnRoot = Path.Combine(ResourcesRoot, "Cdn");
            Snapshot = NORLAVEX.DesignModel.DesignSnapshotJson.Parse(File.ReadAllText(Path.Combine(CdnRoot, "design_snapshot.json")));
            _routes = typeof(Server).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .SelectMany(m => m.GetCustomAttributes<RouteAttribute>().Select(a => new RouteHandler(a, m)))
                .ToList();
            _listener.Prefixes.Add(BaseUrl);
            Battles = new Battles(this);
        }

        public readonly object Sync = new object();
        public readonly Accounts Accounts = new Accounts();
        public readonly Battles Battles;

        public string BaseUrl { get; }
        public string RestBaseUrl => BaseUrl + "api/";
        public string CdnBaseUrl => BaseUrl + "cdn/";
        public Version MinVersion { get; }
        public string ResourcesRoot { get; }
        public string CdnRoot { get; }
        public Design.Model.DesignSnapshot Snapshot { get; }

        /// <summary>
        /// Down for maintenance: every REST call answers 503.
        /// </summary>
        public bool Maintenance { get; set; }

        /// <summary>
        /// Client addresses in a blocked country: their REST calls answer 451.
        /// </summary>
        public HashSet<string> BlockedAddresses { get; } = new HashSet<string>();

        /// <summary>
        /// How long each REST reply waits.
        /// </summary>
        public TimeSpan Delay { get; set; }

        public void Start()
        {
            _listener.Start();
            Battles.Start();
        }

        /// <summary>
        /// Serves until Stop.
        /// </summary>
        public void Run()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (_stopped || !_listener.IsListening)
                {
                    return;
                }

                lock (Sync)
                {
                    Handle(context);
                }
            }
        }

        public void Stop()
        {
            // Set first: a GetContext that is waiting may fail before the listener reports it stopped.
            _stopped = true;
            _listener.Stop();
            Battles.Stop();
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            int status;
            try
            {
                if (path.StartsWith("/cdn/"))
                {
                    status = ServeFile(context, Uri.UnescapeDataString(path.Substring(5)));
                }
                else if (path.StartsWith("/api/"))
                {
                    status = Dispatch(context, path.Substring(5));
                }
                else
                {
                    throw new HttpError(404, 0, "Not found: " + path);
                }
            }
            catch (Exception e)
            {
                var error = e as HttpError ?? new HttpError(500, 0, e.Message);
                status = error.StatusCode;
                if (status == 500)
                {
                    Console.WriteLine(e);
                }

                try
                {
                    Write(context.Response, status, JsonConvert.SerializeObject(new {code = error.ServerCode, message = error.Message}));
                }
                catch (Exception)
                {
                    // The connection is gone (or was answered already); nothing more to tell.
                }
            }

            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + status);
        }

        private int Dispatch(HttpListenerContext context, string path)
        {
            if (Delay > TimeSpan.Zero)
            {
                Thread.Sleep(Delay);
            }

            if (Maintenance)
            {
                throw new HttpError(503, 0, "The server is down for maintenance");
            }

            if (BlockedAddresses.Contains(Request.ReadAddress(context.Request)))
            {
                throw new HttpError(451, 0, "Not available in your country");
            }

            var segments = path.Trim('/').Split('/');
            foreach (var route in _routes)
            {
                var values = route.Match(context.Request.HttpMethod, segments);
                if (values != null)
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }

                    var request = new Request(this, context.Request, body, values);
                    var result = route.Invoke(request);
                    Write(context.Response, 200, result == null ? "{}" : JsonConvert.SerializeObject(result, JsonSettings));
                    return 200;
                }
            }

            throw new HttpError(404, 0, "No route " + context.Request.HttpMethod + " " + path);
        }

        private int ServeFile(HttpListenerContext context, string name)
        {
            var file = Path.Combine(CdnRoot, name);
            if (name.Length == 0 || name.Contains("..") || name.Contains("/") || !File.Exists(file))
            {
                throw new HttpError(404, 0, "No file " + name);
            }

            var bytes = File.ReadAllBytes(file);
            string etag;
            using (var sha = SHA256.Create())
            {
                etag = "\"" + BitConverter.ToString(sha.ComputeHash(bytes), 0, 16).Replace("-", string.Empty).ToLowerInvariant() + "\"";
            }

            context.Response.AddHeader("ETag", etag);
            var ifNoneMatch = context.Request.Headers["If-None-Match"];
            if (ifNoneMatch != null && ifNoneMatch.Split(',').Any(e => e.Trim() == etag))
            {
                context.Response.StatusCode = 304;
                context.Response.Close();
                return 304;
            }

            context.Response.ContentType = name.EndsWith(".json") ? "application/json" : "text/xml";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return 200;
        }

        private static void Write(HttpListenerResponse response, int status, string json)
        {
            var bytes = Encoding.UTF8.GetBytes(json);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string FindResources()
        {
            for (var directory = new DirectoryInfo(AppContext.BaseDirectory); directory != null; directory = directory.Parent)
            {
                var candidate = Path.Combine(directory.FullName, "002_NORLAVEX", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }

            throw new DirectoryNotFoundException("002_NORLAVEX/Resources not found above " + AppContext.BaseDirectory + "; use --resources.");
        }
    }
}
