// Stand-in for the game's server: accounts, game book and world snapshots as JSON over TCP and UDP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        class Account
        {
            public string Name, Email, Password, Id, PubId, Token, ResetToken, Quest = "1.1";
            public bool Verified;
            public int ZNo = 1, SNo = 1;
            public JsonNode Movement;
        }

        class Client
        {
            public int No, NSFNo, DIPFNo;
            public TcpClient Tcp;
            public Channel<string> Out = Channel.CreateUnbounded<string>();
            public Task Writer;
            public Account Acc;
            public IPEndPoint Udp;
            public float[] Pos, Rot;
            public HashSet<string> Seen = new HashSet<string>();
        }

        const string Book = """
        {"version": "1.0.0",
         "movement": {"turn_SmoothTime": 0.2, "speed_SmoothTime": 0.1, "walk_Speed": 1.5, "run_Speed": 4, "jumpHeight": 50},
         "npcs": {"Deva": {"since": "1.0.0", "doc": {"_id": "1.1", "title": "Finding Your Feet",
            "lore": "Deva keeps watch over the first road of Zone 1 and greets everyone who wakes beside it.",
            "summary": "Show Deva that you can walk in every direction.",
            "task": [{"taskType": "press_key", "textLine": "Walk forward, left, back and right.",
                      "actions": [{"press": "W"}, {"press": "A"}, {"press": "S"}, {"press": "D"}]}]}}}}
        """;
        const string Reg = "NRSAUTH_User_Registeration", Conn = "Dratelin_Net_Connection_Event", GB = "GameClient_GameBook_Callback";

        public Action<string> Log = Console.WriteLine;
        public int Port { get; private set; }
        readonly object gate = new object();
        readonly JsonObject book = JsonNode.Parse(Book).AsObject();
        readonly List<Account> accounts = new List<Account>();
        readonly List<Client> clients = new List<Client>();
        TcpListener tcp;
        UdpClient udp;
        bool stopping;
        int count;

        public void Start(int port)
        {
            for (int i = 0; ; i++)
            {
                tcp = new TcpListener(IPAddress.Loopback, port);
                tcp.Start();
                Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                try { udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port)); break; }
                catch (SocketException) when (port == 0 && i < 50) { tcp.Stop(); }
            }
            // On the thread pool: the loops must not resume on the caller's context (an in-process engine's main-thread context dies with a reset).
            _ = Task.Run(AcceptLoop);
            _ = Task.Run(UdpLoop);
        }

        public void Stop()
        {
            Client[] all;
            lock (gate)
            {
                stopping = true;
                all = clients.ToArray();
                foreach (var c in all) { Send(c, Msg("OnClose", Conn)); c.Out.Writer.TryComplete(); }
                Log($"stopping: OnClose to {all.Length} client(s)");
            }
            Task.WaitAll(all.Select(c => c.Writer).ToArray(), 2000);
            tcp.Stop();
            udp.Close();
            foreach (var c in all) c.Tcp.Close();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient t;
                try { t = await tcp.AcceptTcpClientAsync(); } catch (Exception) { return; }
                var c = new Client { Tcp = t };
                lock (gate)
                {
                    if (stopping) { t.Close(); return; }
                    c.No = ++count;
                    clients.Add(c);
                    c.Writer = WriteLoop(c);
                    Send(c, Msg("Open_Accepted", Conn));
                    Log($"tcp #{c.No} connected from {t.Client.RemoteEndPoint} -> Open_Accepted");
                }
                _ = ReadLoop(c);
            }
        }

        async Task WriteLoop(Client c)
        {
            try
            {
                var s = c.Tcp.GetStream();
                await foreach (var m in c.Out.Reader.ReadAllAsync())
                {
                    await s.WriteAsync(Encoding.UTF8.GetBytes(m));
                    await Task.Delay(50);
                }
            }
            catch (Exception) { }
        }

        async Task ReadLoop(Client c)
        {
            var buf = new byte[65536];
            var chars = new char[65536];
            var dec = Encoding.UTF8.GetDecoder();
            var text = new StringBuilder();
            try
            {
                var s = c.Tcp.GetStream();
                int n;
                while ((n = await s.ReadAsync(buf)) > 0)
                {
                    text.Append(chars, 0, dec.GetChars(buf, 0, n, chars, 0));
                    foreach (var json in Split(text))
                    {
                        JsonObject m = null;
                        try { m = JsonNode.Parse(json) as JsonObject; } catch (Exception) { }
                        lock (gate)
                        {
                            if (m == null) { Log($"tcp #{c.No} unreadable: {json}"); continue; }
                            var r = Answer(c, m);
                            if (r != null) Send(c, r);
                            Log($"tcp #{c.No} {S(m, "event_name")}{(r == null ? "" : $" -> {S(r, "event_name")} {S(r, "data_type")}")}");
                        }
                    }
                }
            }
            catch (Exception) { }
            lock (gate)
            {
                if (!clients.Remove(c)) return;
                c.Out.Writer.TryComplete();
                Log($"tcp #{c.No} closed");
                if (c.Acc != null && !stopping)
                    foreach (var o in clients)
                    {
                        o.Seen.Remove(c.Acc.PubId);
                        Send(o, Msg("Disconnect_GlobalUser", Conn, ("_id", c.Acc.PubId)));
                    }
            }
            c.Tcp.Close();
        }

        static List<string> Split(StringBuilder sb)
        {
            var found = new List<string>();
            var s = sb.ToString();
            int depth = 0, start = 0, used = 0;
            bool str = false, esc = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (str) { if (esc) esc = false; else if (ch == '\\') esc = true; else if (ch == '"') str = false; }
                else if (ch == '"') str = depth > 0;
                else if (ch == '{') { if (depth++ == 0) start = i; }
                else if (ch == '}' && depth > 0 && --depth == 0) { found.Add(s[start..(i + 1)]); used = i + 1; }
            }
            sb.Remove(0, depth == 0 ? s.Length : used);
            return found;
        }

        JsonObject Answer(Client c, JsonObject m)
        {
            switch (S(m, "event_name"))
            {
                case "Register": return Register(m);
                case "Account_Registration_Verification_Token":
                {
                    var token = S(m, "token").Trim();
                    var a = accounts.FirstOrDefault(a => !a.Verified && a.Token == token);
                    if (a == null) return Msg("Account_Verification", "Account_Verification_Error", ("Error", "Wrong verification token"));
                    a.Verified = true;
                    a.Token = null;
                    c.Acc = a;
                    return Who(Msg("Account_Verification", "Account_Verification_Success", ("result", $"Account {a.Name} verified")), a);
                }
                case "Login":
                {
                    var a = accounts.FirstOrDefault(a => Same(a.Name, S(m, "userName")) && Same(a.Email, S(m, "userEmail")));
                    var err = a == null ? "Unknown user name or email" : a.Password != S(m, "userPassword") ? "Wrong password"
                        : !a.Verified ? $"Account not verified: enter the token sent to {a.Email}" : null;
                    if (err != null) return Msg("Login", "Login_Error", ("Error", err));
                    c.Acc = a;
                    return Who(Msg("Login", "Login_Success", ("result", $"Welcome back {a.Name}")), a);
                }
                case "Password_Reset_Request":
                {
                    var email = S(m, "userEmail");
                    var a = accounts.FirstOrDefault(a => Same(a.Email, email));
                    if (a == null) return Msg(Reg, "Password_Reset_Request_Error", ("Error", $"No account with the email {email}"));
                    a.ResetToken = Mail(a.Email);
                    return Msg(Reg, "Password_Reset_Request_Success", ("result", $"A password reset token was sent to {a.Email}"));
                }
                case "Password_Reset_Verification_Token":
                {
                    string email = S(m, "userEmail", "email"), token = S(m, "token").Trim(), pass = S(m, "userPassword", "password");
                    var a = accounts.FirstOrDefault(a => a.ResetToken == token && token != "" && (email == "" || Same(a.Email, email)));
                    var err = a == null ? "Wrong password reset token" : PasswordError(pass);
                    if (err != null) return Msg("Password_Reset", "Password_Reset_Error", ("Error", err));
                    a.Password = pass;
                    a.ResetToken = null;
                    return Msg("Password_Reset", "Password_Reset_Success", ("result", $"Password of {a.Name} changed: log in with the new password"));
                }
                case "GameClient_GameBook_Message": return GameBook(m);
                case "Device_User_Spawned_In_GameWorld":
                    return c.Acc == null ? Msg("tcpSnapShot", "tcpSnapShot_Error", ("Error", "Log in first"))
                        : Msg("tcpSnapShot", "Quest", ("_questID", c.Acc.Quest));
                default: return null;
            }
        }

        JsonObject Register(JsonObject m)
        {
            string name = S(m, "userName"), email = S(m, "userEmail"), pass = S(m, "userPassword");
            var err = name == "" || email == "" ? "User name and email are required"
                : accounts.Any(a => Same(a.Name, name)) ? $"The user name {name} is taken"
                : accounts.Any(a => Same(a.Email, email)) ? $"The email {email} is already registered" : PasswordError(pass);
            if (err != null) return Msg(Reg, "Registration_Error", ("Error", err));
            accounts.Add(new Account
            {
                Name = name, Email = email, Password = pass, Id = Guid.NewGuid().ToString("N"),
                PubId = Guid.NewGuid().ToString("N")[..12], Token = Mail(email), Movement = book["movement"].DeepClone()
            });
            return Msg(Reg, "Registration_Success", ("result", $"Account {name} created: enter the token sent to {email}"));
        }

        JsonObject GameBook(JsonObject m)
        {
            var npcs = book["npcs"].AsObject();
            switch (S(m, "request"))
            {
                case "compareGameVersion":
                {
                    Version have = V(S(m, "game_version")), cur = V((string)book["version"]);
                    var type = have >= cur ? "none" : have.Major != cur.Major || have.Minor != cur.Minor ? "major" : "patch";
                    var ids = new JsonArray(npcs.Where(n => V((string)n.Value["since"]) > have).Select(n => (JsonNode)n.Key).ToArray());
                    return Msg(GB, "compareGameVersion", ("meta_data", new JsonObject { ["updateType"] = type, ["version"] = cur.ToString() }),
                        ("update", new JsonObject { ["NPC_IDs"] = ids }));
                }
                case "GetNpcDocument":
                {
                    var id = S(m, "entity_ID");
                    if (!npcs.ContainsKey(id)) return Msg(GB, "NPC_Data_Error", ("Error", $"No NPC {id} in the game book"));
                    var doc = npcs[id]["doc"].DeepClone().AsObject();
                    doc["event_name"] = "NPC_Data_Callback";
                    doc["data_type"] = S(m, "data_type");
                    return doc;
                }
                default: return Msg(GB, "GameBook_Error", ("Error", $"Unknown request {S(m, "request")}"));
            }
        }

        async Task UdpLoop()
        {
            while (true)
            {
                UdpReceiveResult r;
                try { r = await udp.ReceiveAsync(); }
                catch (SocketException) when (!stopping) { continue; }
                catch (Exception) { return; }
                JsonObject m = null;
                try { m = JsonNode.Parse(r.Buffer) as JsonObject; } catch (Exception) { }
                lock (gate)
                {
                    var line = m == null ? "unreadable" : Datagram(r.RemoteEndPoint, m);
                    Log($"udp {r.RemoteEndPoint} {line}");
                }
            }
        }

        string Datagram(IPEndPoint ep, JsonObject m)
        {
            string ev = S(m, "event_name"), id = S(m, "_id");
            if (ev == "Auth_Client_UDP")
            {
                var c = clients.LastOrDefault(c => c.Acc != null && c.Acc.Id == id);
                if (c == null)
                {
                    // The client listens for it on TCP: tell the connections from that address not yet UDP-authenticated.
                    foreach (var o in clients.Where(o => o.Udp == null && ((IPEndPoint)o.Tcp.Client.RemoteEndPoint).Address.Equals(ep.Address)))
                        Send(o, Msg("UDP_Authentication_Error", Conn, ("Error", "Unknown user id: log in first")));
                    return $"{ev} -> UDP_Authentication_Error";
                }
                c.Udp = ep;
                Send(c, Msg("UDP_Authentication_Success", Conn, ("result", "UDP authenticated")));
                return $"{ev} -> tcp #{c.No} UDP_Authentication_Success";
            }
            if (ev != "GlobalUserInput") return $"{ev}: ignored";
            var u = clients.FirstOrDefault(c => ep.Equals(c.Udp) && c.Acc.Id == id);
            if (u == null) return $"{ev} from an unauthenticated end point: dropped";
            u.Pos = F3(m["pos"]) ?? u.Pos;
            u.Rot = F3(m["rot"]) ?? u.Rot ?? new float[3];
            u.NSFNo = u.NSFNo % 11 + 1;
            u.DIPFNo++;
            var arr = new JsonArray();
            foreach (var o in clients.Where(o => o.Udp != null && o.Pos != null))
            {
                var e = new JsonObject { ["id"] = o.Acc.PubId, ["Body_Location"] = new JsonObject { ["POSITION"] = Xyz(o.Pos), ["ROTATION"] = Xyz(o.Rot) } };
                if (u.Seen.Add(o.Acc.PubId)) e["Character_Body_Movement_Stat"] = o.Acc.Movement.DeepClone();
                arr.Add(e);
            }
            SendUdp(ep, Msg("SnapShot", "Server_Side_Data", ("NSFNo", u.NSFNo), ("SS_Sz", arr.Count), ("DIPFNo", u.DIPFNo),
                ("R_ANo_SNo", new JsonArray(F(m["AckNo"]), F(m["SeqNo"]))), ("SnapShot_Array", arr)));
            return $"{ev} {u.Acc.Name} pos [{string.Join(" ", u.Pos ?? new float[0])}] -> SnapShot NSFNo {u.NSFNo} with {arr.Count} user(s)";
        }

        string Mail(string email)
        {
            string t;
            do t = Random.Shared.Next(100000, 1000000).ToString();
            while (accounts.Any(a => a.Token == t || a.ResetToken == t));
            Log($"mail to {email}: token {t}");
            return t;
        }

        void Send(Client c, JsonObject m) => c.Out.Writer.TryWrite(m.ToJsonString());
        void SendUdp(IPEndPoint ep, JsonObject m) { var b = Encoding.UTF8.GetBytes(m.ToJsonString()); udp.Send(b, b.Length, ep); }

        static JsonObject Msg(string ev, string type, params (string Key, JsonNode Value)[] fields)
        {
            var o = new JsonObject { ["event_name"] = ev, ["data_type"] = type };
            foreach (var (k, v) in fields) o[k] = v;
            return o;
        }

        static JsonObject Who(JsonObject o, Account a)
        {
            o["_id"] = a.Id; o["Pub_ID"] = a.PubId; o["ZNo"] = a.ZNo; o["SNo"] = a.SNo;
            return o;
        }

        static string S(JsonObject m, params string[] keys) =>
            keys.Select(k => m[k] is JsonValue v ? v.ToString() : "").FirstOrDefault(s => s != "") ?? "";
        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        static string PasswordError(string p) => p.Length < 5 ? "The password needs at least 5 characters" : null;
        static Version V(string s) => Version.TryParse(s, out var v) ? new Version(v.Major, v.Minor, Math.Max(v.Build, 0)) : new Version(0, 0, 0);
        static float F(JsonNode n) => n is JsonValue v && v.TryGetValue(out double d) ? (float)d : 0;
        static float[] F3(JsonNode n) => n is JsonArray a && a.Count >= 3 ? new[] { F(a[0]), F(a[1]), F(a[2]) } : null;
        static JsonObject Xyz(float[] p) => new JsonObject { ["x"] = p[0], ["y"] = p[1], ["z"] = p[2] };
    }
}
