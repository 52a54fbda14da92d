// Stand-in for the game's server and the online settings table: answers Poster's three calls with
// CryptLib-encrypted JSON in the shapes of Struct.cs, from the accounts and game parameters in
// data.json, and serves GET /tables/NAME.csv from the tables folder beside it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using com.pakhee.common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ChestServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string folder;
    readonly JObject data;
    readonly CryptLib crypt = new CryptLib();

    public string Address { get; private set; }

    public static void Main(string[] args)
    {
        ChestServer server = Start(args.Length > 0 ? int.Parse(args[0]) : 8080, AppContext.BaseDirectory);
        System.Console.WriteLine("ChestServer listening on " + server.Address);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Starts on 127.0.0.1 at the port (0: a free one), with data.json and tables/ from the folder.</summary>
    public static ChestServer Start(int port, string folder)
    {
        if (port == 0)
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        return new ChestServer(port, folder);
    }

    ChestServer(int port, string folder)
    {
        this.folder = folder;
        data = JObject.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
        Address = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    /// <summary>A figure of data.json by its path ("accounts[0].keys", "gameParams.GameParkour"), for the host.</summary>
    public int Get(string path) { lock (data) return (int)data.SelectToken(path); }

    /// <summary>Sets a figure, as the server's operator would.</summary>
    public void Set(string path, int value) { lock (data) ((JValue)data.SelectToken(path)).Value = value; }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body;
            int status = 200;
            try
            {
                lock (data) body = Answer(context.Request);
                if (body == null) status = 404;
            }
            catch (Exception) { body = null; status = 400; }
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request)
    {
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "GET" && path.StartsWith("/tables/"))
        {
            string file = Path.Combine(folder, "tables", Path.GetFileName(path));
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }
        if (request.HttpMethod != "POST" || !path.StartsWith("/api/unity/")) return null;

        string form = new StreamReader(request.InputStream).ReadToEnd();
        string field = form.Split('&').Select(p => p.Split('=')).First(p => p[0] == "data")[1];
        JObject post = JObject.Parse(crypt.decrypt(WebUtility.UrlDecode(field), (string)data["key"], (string)data["iv"]));
        JObject account = FindAccount((string)post["accesstoken"]);

        object reply;
        if ((string)post["apiver"] != (string)data["apiver"]) reply = new { code = "802" };
        else if (account == null) reply = new { code = "102" };
        else if (path == "/api/unity/inquireChestAndKey")
        {
            int total = (int)account["chests"], opened = (int)account["opened"];
            reply = new { code = "200", data = new { total, opened, chest_key = (int)account["keys"] } };
        }
        else if (path == "/api/unity/addChestKeys")
        {
            account["keys"] = (int)account["keys"] + (int)post["data"]["addkey"];
            reply = new { code = "200" };
        }
        else if (path == "/api/unity/UnityGameParame") reply = new { code = "200", data = data["gameParams"] };
        else return null;
        return crypt.encrypt(JsonConvert.SerializeObject(reply), (string)data["key"], (string)data["iv"]);
    }

    JObject FindAccount(string token)
    {
        return data["accounts"].Children<JObject>().FirstOrDefault(a => (string)a["token"] == token);
    }
}
