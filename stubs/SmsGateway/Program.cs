// Stand-in for the SMS gateways (providers 1, 5, 7, 8 and 14 of ReadService's clsSMSPack) and for the
// internet check (http://www.google.com) that clsSMSPack.CheckInternetConnection opens.
// It is an HTTP proxy on 127.0.0.1 that ReadService reaches through http_proxy: each request names its
// host, and the host picks the provider. A send request that carries a number and a text gets that
// provider's success answer and goes to the outbox file, one line per number; one without gets the
// provider's failure answer. A provider's root page and www.google.com answer 200; other hosts 502.
// Settings: SMS_GATEWAY_PORT (default 3128), SMS_OUTBOX (default outbox.txt in the working folder).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

int port = int.Parse(Environment.GetEnvironmentVariable("SMS_GATEWAY_PORT") ?? "3128");
string outbox = Path.GetFullPath(Environment.GetEnvironmentVariable("SMS_OUTBOX") ?? "outbox.txt");
var gateway = new Gateway(outbox);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SMS gateway stand-in on 127.0.0.1:{port}, outbox {outbox}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => gateway.Serve(client));
}

class Gateway
{
    static readonly string[] Providers = { "www.businesssms.co.in", "user.smsgateway.example", "www.full2ads.com",
        "alerts.smsportal.example", "lm6.smsportal.example" };
    readonly string outbox;
    readonly object outboxLock = new object();
    long lastId = DateTime.UtcNow.Ticks / 10000;

    public Gateway(string outbox) { this.outbox = outbox; }

    public async Task Serve(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            try
            {
                var (method, target, headers) = await ReadHead(stream);
                string body = "";
                // A body is read only by its Content-Length. A chunked body, which HTTP/1.1
                // servers accept, is left unread here, and the request is answered as if it had no
                // body.
                if (headers.TryGetValue("content-length", out var length) && int.Parse(length) > 0)
                    body = await ReadBody(stream, int.Parse(length));
                var (status, type, text) = Answer(method, target, body);
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {method} {target} -> {status}");
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                // Every answer closes the connection, so each connection carries one exchange,
                // whereas HTTP/1.1 proxies normally keep connections open.
                await Write(stream, $"HTTP/1.1 {status}\r\nContent-Type: {type}; charset=utf-8\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(bytes);
            }
            catch (Exception ex) when (ex is IOException || ex is FormatException)
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} bad request: {ex.Message}");
            }
        }
    }

    static async Task<(string, string, Dictionary<string, string>)> ReadHead(NetworkStream stream)
    {
        var head = new List<byte>();
        var one = new byte[1];
        while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
        {
            if (await stream.ReadAsync(one) == 0) throw new IOException("connection closed before the end of the head");
            head.Add(one[0]);
        }
        var lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
        var first = lines[0].Split(' ');
        if (first.Length < 3) throw new FormatException("request line " + lines[0]);
        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var line in lines.Skip(1).Where(l => l.Contains(':')))
            headers[line.Substring(0, line.IndexOf(':')).Trim()] = line.Substring(line.IndexOf(':') + 1).Trim();
        return (first[0], first[1], headers);
    }

    static async Task<string> ReadBody(NetworkStream stream, int length)
    {
        var body = new byte[length];
        for (int read = 0; read < length;)
        {
            int n = await stream.ReadAsync(body.AsMemory(read));
            if (n == 0) throw new IOException("connection closed inside the body");
            read += n;
        }
        return Encoding.UTF8.GetString(body);
    }

    static Task Write(NetworkStream stream, string text) => stream.WriteAsync(Encoding.ASCII.GetBytes(text)).AsTask();

    (string, string, string) Answer(string method, string target, string body)
    {
        if (method == "CONNECT")
            return ("502 Bad Gateway", "text/plain", "The stand-in answers plain http only");
        Uri uri = new Uri(target);
        string h = uri.Host.ToLowerInvariant();
        string path = uri.AbsolutePath.ToLowerInvariant();
        if ((h == "www.google.com" || Providers.Contains(h)) && path == "/")
            return ("200 OK", "text/html", "<html><body>" + h + "</body></html>");
        if (!Providers.Contains(h))
            return ("502 Bad Gateway", "text/plain", "The stand-in reaches no host " + h);
        var q = Query(uri.Query);
        switch (h + path)
        {
            case "www.businesssms.co.in/sms.aspx":
                return Send("LM1", Split(q, "PhNo"), Get(q, "Text"), "", "text/plain",
                    id => "Message Submitted Successfully. MsgID: " + id, "Error: PhNo and Text are required");
            case "user.smsgateway.example/api/v1/sms/single.json":
                return Send("MOB", Split(q, "msisdn"), Get(q, "text"), Get(q, "sender_id"), "application/json",
                    id => "{\"status\":\"Success\",\"data\":{\"id\":" + id + "}}", "{\"status\":\"Failed\",\"message\":\"msisdn and text are required\"}");
            case "www.full2ads.com/app/smsapi/index.php":
                return Send("LM3", Split(q, "contacts"), Get(q, "msg"), Get(q, "senderid"), "text/plain",
                    id => "SMS-SHOOT-ID/" + id, "ERR: contacts and msg are required");
            case "alerts.smsportal.example/api/v4/":
                return Send("LM4", Split(q, "to"), Get(q, "message"), Get(q, "sender"), "application/json",
                    id => "{\"status\":\"OK\",\"data\":[{\"id\":\"" + id + "\"}],\"message\":\"Submitted successfully\"}",
                    "{\"status\":\"A404\",\"message\":\"to and message are required\"}");
            case "lm6.smsportal.example/api/sms/v1.0/send-sms":
                string[] to = new string[0];
                string message = "", sender = "";
                if (method == "POST")
                {
                    try
                    {
                        var json = JsonDocument.Parse(body).RootElement;
                        if (json.TryGetProperty("to", out var t) && t.ValueKind == JsonValueKind.Array)
                            to = t.EnumerateArray().Select(e => e.ToString().Trim()).Where(e => e != "").ToArray();
                        if (json.TryGetProperty("message", out var m)) message = m.ToString();
                        if (json.TryGetProperty("profile_id", out var p)) sender = p.ToString();
                    }
                    catch (JsonException) { }
                }
                return Send("LM9", to, message, sender, "application/json",
                    id => "{\"status\":\"success\",\"message\":\"SMS sent\",\"data\":{\"id\":\"" + id + "\"}}",
                    "{\"status\":\"error\",\"message\":\"to and message are required\"}");
        }
        return ("404 Not Found", "text/plain", "No such page " + uri.AbsolutePath);
    }

    (string, string, string) Send(string provider, string[] numbers, string text, string sender, string type,
        Func<long, string> success, string failure)
    {
        if (numbers.Length == 0 || text.Trim() == "")
            return ("200 OK", type, failure);
        long id;
        lock (outboxLock)
        {
            id = ++lastId;
            foreach (var number in numbers)
                File.AppendAllText(outbox, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), provider, number, sender,
                    text.Replace("\r", "\\r").Replace("\n", "\\n")) + Environment.NewLine);
        }
        return ("200 OK", type, success(id));
    }

    static Dictionary<string, string> Query(string query)
    {
        var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            q[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return q;
    }

    static string Get(Dictionary<string, string> q, string name) => q.TryGetValue(name, out var v) ? v : "";

    static string[] Split(Dictionary<string, string> q, string name) =>
        Get(q, name).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
}
