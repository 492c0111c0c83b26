// Stands for the game's server, which is not here: this is not that server, only a small stand-in on 127.0.0.1 that
// answers the eight NetConfig addresses (and "OK" at the base address) by computing each reply from the request.
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace GameServer;

public class Server
{
    public int Port { get; private set; }

    private readonly HttpListener m_listener = new HttpListener();
    private readonly Random m_random = new Random();
    private readonly Dictionary<string, string> m_users = new Dictionary<string, string>();     // device -> user id
    private readonly Dictionary<string, DateTime> m_lastLogin = new Dictionary<string, DateTime>();
    private readonly Dictionary<string, int> m_loginDays = new Dictionary<string, int>();
    private readonly HashSet<string> m_usedCodes = new HashSet<string>();                        // "user code"
    private readonly List<string> m_records = new List<string>();                                 // shopping and log records

    private static readonly string[] Channels = { "0" };
    private static readonly string[] GiftCodes = { "GIFT2015", "WELCOME", "NEWCOOK" };
    private static readonly string[][] Notices =
    {
        new[] { "公告", "欢迎来到游戏，祝您游戏愉快！" },
        new[] { "活动", "每日登录可领取奖励，连续登录奖励更多。" },
    };
    private static readonly int[] GambleOdds = { 5, 10, 10, 15, 20, 30, 40, 100 };   // items 1..8, the bet slots int1..int8, as Gamble.xml shows them
    private const int GmGift = 10;                                                                 // gems a GM granted every player
    private readonly HashSet<string> m_gmGifted = new HashSet<string>();                          // users handed the GM gift
    private const int LoginRewardDays = 7;

    public static Server Start(int port)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        Server server = new Server { Port = port };
        server.m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.m_listener.Start();
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    public void Stop()
    {
        m_listener.Close();
    }

    public static void Main(string[] args)
    {
        Server server = Start(args.Length > 0 ? int.Parse(args[0]) : 8642);
        Console.WriteLine("GameServer stand-in on http://127.0.0.1:" + server.Port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    private void Serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            form.Add(HttpUtility.ParseQueryString(context.Request.Url.Query));
            string reply;
            lock (this)
            {
                reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), form);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "-1");
            context.Response.StatusCode = reply == null ? 404 : 200;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string path, NameValueCollection form)
    {
        string user = form["userId"];
        bool known = user != null && m_users.ContainsValue(user);
        switch (path)
        {
            case "":
                return "OK";
            case "user/reg":
                if (string.IsNullOrEmpty(form["userKey"]) || Array.IndexOf(Channels, form["channel"]) < 0) return "-1";
                if (!m_users.ContainsKey(form["userKey"])) m_users[form["userKey"]] = (10001 + m_users.Count).ToString();
                return "{\"userId\":\"" + m_users[form["userKey"]] + "\"}";
            case "shop/buy":
                if (!int.TryParse(form["goodsId"], out _)) return "-1";
                m_records.Add(user + " " + form["goodsId"] + " " + form["gold"] + " " + form["channel"] + " " + form["schedule"]);
                return "{\"result\":true}";
            case "gamble/begin":
            {
                if (!known || !int.TryParse(form["type"], out _)) return "-1";
                int[] bets = new int[8];
                for (int i = 0; i < 8; i++)
                {
                    if (!int.TryParse(form["int" + (i + 1)], out bets[i])) return "-1";
                }
                int id1 = m_random.Next(1, 9), id2 = m_random.Next(8) == 0 ? m_random.Next(1, 9) : 0;
                int score = bets[id1 - 1] * GambleOdds[id1 - 1] + (id2 > 0 ? bets[id2 - 1] * GambleOdds[id2 - 1] : 0);
                return "{\"id\":\"" + id1 + (id2 > 0 ? "-" + id2 : "") + "\",\"score\":" + score + "}";
            }
            case "gamble/guess":
                if (!known || !int.TryParse(form["scores"], out _) || !int.TryParse(form["stakes"], out _)) return "-1";
                return m_random.Next(1, 15).ToString();
            case "login/reward":
                if (!known) return "-1";
                if (m_lastLogin.TryGetValue(user, out DateTime last) && last == DateTime.Today) return "-1";
                m_lastLogin[user] = DateTime.Today;
                m_loginDays[user] = m_loginDays.GetValueOrDefault(user) % LoginRewardDays + 1;
                return "{\"cumulative\":" + m_loginDays[user] + "}";
            case "login/gm":
                if (!known) return "-1";
                return m_gmGifted.Add(user) ? "{\"gemIncrement\":" + GmGift + "}" : "{}";
            case "card/code":
                if (!known) return "-1:用户不存在";
                if (Array.IndexOf(GiftCodes, form["code"]) < 0) return "-1:兑换码无效";
                if (!m_usedCodes.Add(user + " " + form["code"])) return "-1:兑换码已使用";
                return "{\"result\":true}";
            case "notice/list":
                return "[" + string.Join(",", Notices.Select(n => "{\"title\":\"" + n[0] + "\",\"content\":\"" + n[1] + "\"}")) + "]";
        }
        return null;
    }
}
