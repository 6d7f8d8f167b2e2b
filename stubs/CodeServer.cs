// Stands in for the game's gift-code server: a small HTTP server on 127.0.0.1 (a free port). It
// registers no code by itself; only a caller's Register adds one.
//   add?code=C&order=O    a registered, unused code: {"type":..,"content":..}, and the order is kept;
//                         else {"error":"Code Invalid Or Used"}
//   commit?code=C&order=O {"result":"Succeed"} once for the order that entered the code; then
//                         {"error":"Code Used"}; an unknown code: {"error":"Code Invalid"}; another
//                         order: {"error":"Order Mismatch"}
// While maintenance is set, both answer {"error":"Server Maintenance"}. Any other path answers plain
// text.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class CodeServer
{
    class Code { public string type, content, order; public bool used; }

    readonly Dictionary<string, Code> codes = new Dictionary<string, Code>();
    readonly HttpListener listener = new HttpListener();
    public readonly string baseUrl;
    public bool maintenance;
    public readonly List<string> requests = new List<string>();

    public CodeServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        Task.Run(Serve);
    }

    public string AddEntryUrl { get { return baseUrl + "add?code={0}&order={1}"; } }
    public string CommitCodeUrl { get { return baseUrl + "commit?code={0}&order={1}"; } }

    public void Register(string code, string type, string content)
    {
        lock (codes) codes[code] = new Code { type = type, content = content };
    }

    public void Stop() { listener.Close(); }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (System.Exception) { return; }
            string body;
            lock (codes) body = Answer(context.Request);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request)
    {
        string path = request.Url.AbsolutePath, code = request.QueryString["code"] ?? "", order = request.QueryString["order"];
        requests.Add(path.TrimStart('/') + " " + code);
        if (path != "/add" && path != "/commit") return "code server";
        if (maintenance) return Error("Server Maintenance");
        Code c;
        codes.TryGetValue(code, out c);
        if (path == "/add")
        {
            if (c == null || c.used) return Error("Code Invalid Or Used");
            c.order = order;
            return JsonSerializer.Serialize(new Dictionary<string, string> { { "type", c.type }, { "content", c.content } });
        }
        if (c == null) return Error("Code Invalid");
        if (c.used) return Error("Code Used");
        if (c.order != order) return Error("Order Mismatch");
        c.used = true;
        return "{\"result\":\"Succeed\"}";
    }

    static string Error(string error) { return JsonSerializer.Serialize(new Dictionary<string, string> { { "error", error } }); }
}
