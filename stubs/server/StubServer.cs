// A plain stand-in for the game's withdrawal server, on 127.0.0.1 (loopback) only.
// It answers the two endpoints the game sends through HongbaoSender.SendToServer:
//   /redpackDraw/v1      (TixianConfigRequest)  -> the withdraw activities from config.json, signed
//   /redpackwithdraw/v4  (TixianRequest)        -> checks the amount, records the withdrawal, returns the history
// The body is base64 of the request's JSON; the request sign is checked in CalcSign's order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class WithdrawRecord
{
    public string imei;
    public string date;
    public string amount;
    public string desc;
}

public class StubServer
{
    public const string RequestKey = "<request-sign-key>";   // HongbaoRequest.md5Key
    public const string ResponseKey = "<response-sign-key>"; // HongbaoResponse.resMd5Key

    public const int ErrBadBody = 1001;
    public const int ErrBadSign = 1002;
    public const int ErrBadAmount = 1003;
    public const int ErrNotFound = 404;

    public int Port { get; private set; }
    public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

    private readonly JObject config;
    private readonly string dataFile;
    private readonly List<WithdrawRecord> records = new List<WithdrawRecord>();
    private readonly object gate = new object();
    private HttpListener listener;
    private Thread thread;

    // port 0 picks a free loopback port; dataDir null keeps the withdrawals in memory only.
    public StubServer(int port, string configPath, string dataDir = null)
    {
        Port = port;
        config = JObject.Parse(File.ReadAllText(configPath));
        if (dataDir != null)
        {
            Directory.CreateDirectory(dataDir);
            dataFile = Path.Combine(dataDir, "withdrawals.json");
            if (File.Exists(dataFile))
            {
                records = JsonConvert.DeserializeObject<List<WithdrawRecord>>(File.ReadAllText(dataFile)) ?? records;
            }
        }
    }

    public void Start()
    {
        if (Port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        listener = new HttpListener();
        listener.Prefixes.Add(BaseUrl + "/");
        listener.Start();
        thread = new Thread(Loop) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        listener?.Close();
        thread?.Join(2000);
    }

    public List<WithdrawRecord> History(string imei)
    {
        lock (gate)
        {
            return records.FindAll(r => r.imei == imei);
        }
    }

    // The history in TixianHistory's fields: date, amount, desc.
    private JArray HistoryJson(string imei)
    {
        JArray list = new JArray();
        foreach (WithdrawRecord r in History(imei))
        {
            list.Add(new JObject { ["date"] = r.date, ["amount"] = r.amount, ["desc"] = r.desc });
        }
        return list;
    }

    private void Loop()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; } // listener closed
            try { Handle(ctx); }
            catch (Exception e) { Console.Error.WriteLine("stub server: " + e.Message); ctx.Response.Abort(); }
        }
    }

    private void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
        JObject answer = Answer(path, body);
        byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
        ctx.Response.StatusCode = (int)answer["error"] == ErrNotFound ? 404 : 200;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    private JObject Answer(string path, string body)
    {
        if (path != "/redpackDraw/v1" && path != "/redpackwithdraw/v4")
        {
            return Error(ErrNotFound, "unknown endpoint " + path);
        }
        JObject req;
        try { req = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(body.Trim()))); }
        catch (Exception) { return Error(ErrBadBody, "请求数据错误"); }
        return path == "/redpackDraw/v1" ? Config(req) : Withdraw(req);
    }

    private JObject Config(JObject req)
    {
        string head = Head(req);
        if (!SignOk(req, head + Field(req, "isNewUser") + RequestKey))
        {
            return Error(ErrBadSign, "签名错误");
        }
        string timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
        JObject answer = Error(0, "");
        answer["data"] = new JObject
        {
            ["timestamp"] = timestamp,
            ["loginDays"] = config["loginDays"] ?? 0,
            ["descriptionUrl"] = config["descriptionUrl"] ?? "",
            ["withdrawActivity"] = config["withdrawActivity"] ?? new JArray(),
            ["withdrawHistory"] = HistoryJson(Field(req, "imei")),
            ["sign"] = Md5(head + timestamp + ResponseKey),
        };
        return answer;
    }

    private JObject Withdraw(JObject req)
    {
        if (!SignOk(req, Head(req) + Field(req, "openid") + Field(req, "accessToken") + Field(req, "amount") + RequestKey))
        {
            return Error(ErrBadSign, "签名错误");
        }
        string amount = Field(req, "amount");
        JToken activity = null;
        decimal value;
        if (decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out value) && value > 0)
        {
            foreach (JToken a in config["withdrawActivity"] ?? new JArray())
            {
                if ((decimal)a["amount"] == value) { activity = a; break; }
            }
        }
        if (activity == null)
        {
            return Error(ErrBadAmount, "提现金额错误: " + amount);
        }
        WithdrawRecord record = new WithdrawRecord
        {
            imei = Field(req, "imei"),
            date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            amount = value.ToString(CultureInfo.InvariantCulture),
            desc = (string)activity["desc"] ?? "",
        };
        lock (gate)
        {
            records.Add(record);
            if (dataFile != null)
            {
                File.WriteAllText(dataFile, JsonConvert.SerializeObject(records, Formatting.Indented));
            }
        }
        JObject answer = Error(0, "");
        answer["msg"] = "提现成功";
        answer["withdrawHistory"] = HistoryJson(record.imei);
        return answer;
    }

    // error 0 is success; otherwise msg (shown to the player) and errmsg carry the same text.
    private static JObject Error(int error, string message)
    {
        return new JObject { ["error"] = error, ["errmsg"] = message, ["msg"] = message };
    }

    // A field as the game's string concatenation sees it: missing or null is "", bools are "true"/"false".
    private static string Field(JObject req, string name)
    {
        JToken t = req[name];
        if (t == null || t.Type == JTokenType.Null) return "";
        if (t.Type == JTokenType.Boolean) return (bool)t ? "true" : "false";
        return (string)t;
    }

    // The fields every sign starts with, in CalcSign's order.
    private static string Head(JObject req)
    {
        return Field(req, "lsn") + Field(req, "appid") + Field(req, "pid") + Field(req, "imei");
    }

    private static bool SignOk(JObject req, string code)
    {
        return string.Equals(Field(req, "sign"), Md5(code), StringComparison.OrdinalIgnoreCase);
    }

    public static string Md5(string code)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(code));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }
}

internal static class Program
{
    public static void Main(string[] args)
    {
        int port = 6601;
        string configPath = Path.Combine(AppContext.BaseDirectory, "config.json");
        string dataDir = AppContext.BaseDirectory;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
            else if (args[i] == "--config") configPath = args[i + 1];
            else if (args[i] == "--data") dataDir = args[i + 1];
        }
        StubServer server = new StubServer(port, configPath, dataDir);
        server.Start();
        Console.WriteLine("stub server listening on " + server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }
}
