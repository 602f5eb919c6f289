// A stand-in for CatLight's game API server, which is not available: HTTP listener, routing, users and state file.
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// POST /api with {"type":{"function":{...}}} (headers X-User-Id, X-Token) answers the same shape filled in;
    /// GET /img/*.png answers a blank PNG. Requests are handled one at a time.
    /// </summary>
    public partial class Server
    {
        public int Port;
        public string Url;
        /// <summary>Where to write one line per request (null: silent).</summary>
        public TextWriter Log;

        readonly object gate = new object();
        HttpListener listener;
        Thread thread;
        string statePath;
        ServerState state;
        JObject catalog;
        bool dirty;
        Dictionary<string, Func<UserState, JToken, JToken>> handlers;

        // Calls that need no known user: the password is the credential for the transfer calls.
        static readonly HashSet<string> NoUserCalls = new HashSet<string> { "user.add", "company.anotherGames", "inheriting.validate", "inheriting.accept" };
        static readonly byte[] BlankPngBytes = BlankPng(64, 64);

        public static Server Start(int port, string statePath = null, string catalogPath = null)
        {
            var s = new Server { statePath = statePath };
            s.catalog = JObject.Parse(File.ReadAllText(catalogPath ?? Path.Combine(AppContext.BaseDirectory, "catalog.json")));
            s.state = statePath != null && File.Exists(statePath)
                ? JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(statePath)) ?? new ServerState()
                : new ServerState();
            s.handlers = s.Handlers();
            for (int attempt = 0; ; attempt++)
            {
                int p = port != 0 ? port : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add($"http://127.0.0.1:{p}/");
                l.Prefixes.Add($"http://localhost:{p}/");
                try { l.Start(); }
                catch (HttpListenerException) when (port == 0 && attempt < 5) { l.Close(); continue; }
                s.listener = l;
                s.Port = p;
                s.Url = $"http://127.0.0.1:{p}/";
                break;
            }
            s.thread = new Thread(s.Loop) { IsBackground = true, Name = "GameServer" };
            s.thread.Start();
            return s;
        }

        public void Stop()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
            if (thread != Thread.CurrentThread) thread.Join(2000);
        }

        static int FreePort()
        {
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            int p = ((IPEndPoint)t.LocalEndpoint).Port;
            t.Stop();
            return p;
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // stopped
                try { Handle(ctx); }
                catch (Exception e)
                {
                    Log?.WriteLine("error: " + e);
                    try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath;
            if (req.HttpMethod == "GET" && path.StartsWith("/img/") && path.EndsWith(".png"))
            {
                Send(ctx, 200, "image/png", BlankPngBytes);
                return;
            }
            if (req.HttpMethod != "POST" || path.TrimEnd('/') != "/api")
            {
                Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                return;
            }
            string body;
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            JObject call;
            try { call = JObject.Parse(body); }
            catch (JsonException)
            {
                Send(ctx, 400, "text/plain", Encoding.UTF8.GetBytes("body is not a JSON object"));
                return;
            }
            int.TryParse(req.Headers["X-User-Id"], out int userId);
            string token = req.Headers["X-Token"];

            JObject answer = null;
            lock (gate)
            {
                try { answer = Dispatch(call, userId, token); }
                finally
                {
                    if (dirty) Save();
                    dirty = false;
                }
            }
            Log?.WriteLine($"{DateTime.Now:HH:mm:ss} user {userId}: {Shorten(body)} -> {(answer == null ? "404" : Shorten(answer.ToString(Formatting.None)))}");
            if (answer == null)
                Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("unknown type or function"));
            else
                Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)));
        }

        /// <summary>Runs every function of every type in the call; null when one is unknown.</summary>
        JObject Dispatch(JObject call, int userId, string token)
        {
            var answer = new JObject();
            if (!call.HasValues) return null;
            state.Users.TryGetValue(userId, out UserState user);
            if (user != null && (string.IsNullOrEmpty(token) || token != user.Token)) user = null;
            foreach (var type in call.Properties())
            {
                if (!(type.Value is JObject functions) || !functions.HasValues) return null;
                var outType = new JObject();
                foreach (var fn in functions.Properties())
                {
                    string key = type.Name + "." + fn.Name;
                    if (!handlers.TryGetValue(key, out var handler)) return null;
                    if (user == null && !NoUserCalls.Contains(key))
                    {
                        // Creature_GetList's answer is a bare list: no room for isError there, so it is put beside.
                        if (key == "creature.getList") { outType[fn.Name] = new JArray(); answer["isError"] = true; }
                        else outType[fn.Name] = Error();
                        continue;
                    }
                    outType[fn.Name] = handler(user, fn.Value);
                }
                answer[type.Name] = outType;
            }
            return answer;
        }

        static string Shorten(string s) => s.Length <= 300 ? s : s.Substring(0, 300) + "...";

        static void Send(HttpListenerContext ctx, int status, string contentType, byte[] bytes)
        {
            var res = ctx.Response;
            res.StatusCode = status;
            res.ContentType = contentType;
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        void Save()
        {
            if (statePath == null) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(statePath));
            Directory.CreateDirectory(dir);
            string tmp = statePath + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(state, Formatting.Indented));
            File.Move(tmp, statePath, true);
        }

        // ---- a blank (fully transparent) RGBA PNG ----
        static byte[] BlankPng(int w, int h)
        {
            byte[] idat;
            using (var ms = new MemoryStream())
            {
                using (var z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(new byte[(w * 4 + 1) * h]);
                idat = ms.ToArray();
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)w);
            BigEndian(ihdr, 4, (uint)h);
            ihdr[8] = 8; // bit depth
            ihdr[9] = 6; // RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", idat);
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[4];
            BigEndian(buf, 0, (uint)data.Length);
            s.Write(buf);
            var typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(typed);
            BigEndian(buf, 0, Crc32(typed));
            s.Write(buf);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    // ---- the saved state ----
    public class ServerState
    {
        public int NextUserId = 1;
        public Dictionary<int, UserState> Users = new Dictionary<int, UserState>();
        /// <summary>event id -> team id -> what the players added (the catalogue's baseScores come on top).</summary>
        public Dictionary<int, Dictionary<int, TeamScore>> TeamScores = new Dictionary<int, Dictionary<int, TeamScore>>();
    }

    public class TeamScore
    {
        public long GameScore;
        public long CreatureCount;
    }

    public class LightState
    {
        public int LightId;
        public int BrightnessLevel; // power
        public int KeepingLevel;    // battery
        public List<int> Colors = new List<int>();
        public int SelectedColor;
    }

    public class UserState
    {
        public int UserId;
        public string Token;
        public string Timezone = "";
        public string Language = "";
        public string CreatedAt = "";
        public int Coin;
        public int PurchaseBatteryCount;
        public int AdsShown;
        public List<LightState> Lights = new List<LightState>();
        public int CurrentLight = 1;
        public List<int> Backgrounds = new List<int>();
        public int CurrentBackground = 1;
        public List<int> Captured = new List<int>(); // distinct creature numbers
        public int CaptureCount;                      // all captures sent
        public List<int> Badges = new List<int>();
        public Dictionary<int, int> Actions = new Dictionary<int, int>();
        public string TransferPassword;
        public Dictionary<int, int> JoinedEvents = new Dictionary<int, int>(); // event id -> team id
        public Dictionary<int, long> EventScores = new Dictionary<int, long>();
        public List<int> RewardedEvents = new List<int>();
        public List<string> LoginDates = new List<string>(); // yyyy-MM-dd
        public string LastLoginDate = "";
        public int ContinueLoginNum;
        public int MaxContinueLoginNum;
    }
}
