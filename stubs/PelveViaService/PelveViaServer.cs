// Stand-in for the PelveVia game server, which can't be had here: a small HTTP service on 127.0.0.1
// that keeps accounts and ranking scores in memory (nothing survives a restart).
// Routes: POST /<gameID>/<api>, any gameID segment, <api> being the API tag with '.' -> '/';
// bodies are form-urlencoded, as WWWForm sends them.
// Replies, always HTTP 200: {"data":<json>,"ret":"0","errcode":"","errmsg":""} ("data" first:
// PelveViaServiceAPI_BaseJSON cuts it out by position) or {"data":"","ret":"-1","errcode":..,"errmsg":..}.
// Error codes (the game's Dict.txt explains them as errcode<code>):
//   60001 access token unknown; 10001 account already taken; 10002 wrong account or password;
//   10003 a required field is missing or invalid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace PelveViaService
{
    public sealed class PelveViaServer : IDisposable
    {
        // An account, with the field names of the game's GC_PlayerAccount; the password is never sent back.
        sealed class Account
        {
            public int accountId;
            public string account = "";
            public string phoneNum = "";
            public string email = "";
            public string password = "";
            public string nickName = "";
            public string countryId = "-1";
            public int inviterId = 0;
            public string superiors = "";
            public int status = 1;
            public int deleted = 0;
            public int activeAfter = 0;
            public string ctime = "";
            public string accessToken = "";
            public int sex = 2;
            public int isGuest = 0;
            [JsonIgnore] public string pwdMd5 = "";
            [JsonIgnore] public string uuid = "";
        }

        // One row of a ranking, with the field names of the game's RankingDataLi.
        sealed class RankingRow
        {
            public int sn, accountId, result, sex;
            public string account, nickName, countryId;
            public int ranking;
        }

        // The result as the game sent it; a row holds its whole part, as the game's int field and its screens do.
        sealed class Score { public int accountId; public double result; public long order; }

        sealed class ApiError : Exception
        {
            public readonly string Code;
            public ApiError(string code, string message) : base(message) { Code = code; }
        }

        static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { IncludeFields = true };
        static readonly Regex s_AccountRule = new Regex(@"^[0-9a-zA-Z_@]{4,32}$");
        static readonly Regex s_Md5Rule = new Regex(@"^[0-9a-fA-F]{32}$");
        static readonly Regex s_EmailRule = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        readonly HttpListener m_Listener = new HttpListener();
        readonly Thread m_Thread;
        readonly object m_Lock = new object();
        readonly List<Account> m_Accounts = new List<Account>();
        readonly Dictionary<string, Account> m_ByToken = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> m_GuestByUuid = new Dictionary<string, Account>();
        readonly Dictionary<int, List<Score>> m_Rankings = new Dictionary<int, List<Score>>();
        int m_NextId = 100001;
        long m_ScoreOrder;

        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        /// <summary>When set, one line per request is written here.</summary>
        public TextWriter Log;

        public PelveViaServer(int port = 40011)
        {
            Port = port;
            m_Listener.Prefixes.Add(BaseUrl);
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true, Name = "PelveViaServer" };
            m_Thread.Start();
        }

        public void Dispose()
        {
            m_Listener.Close();
            m_Thread.Join(2000);
        }

        #region HTTP
        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); }
                catch (Exception) { return; } // closed
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string[] segments = context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
                string api = segments.Length > 1 ? string.Join("/", segments, 1, segments.Length - 1) : "";
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                string text;
                lock (m_Lock)
                {
                    try
                    {
                        string data = context.Request.HttpMethod == "POST" ? Handle(api, form) : null;
                        text = data == null ? null : "{\"data\":" + data + ",\"ret\":\"0\",\"errcode\":\"\",\"errmsg\":\"\"}";
                    }
                    catch (ApiError e)
                    {
                        text = "{\"data\":\"\",\"ret\":\"-1\",\"errcode\":" + Quote(e.Code) + ",\"errmsg\":" + Quote(e.Message) + "}";
                    }
                    if (Log != null) Log.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + (text ?? "404"));
                }
                response.StatusCode = text == null ? 404 : 200;
                response.ContentType = "application/json; charset=utf-8";
                byte[] bytes = Encoding.UTF8.GetBytes(text ?? "Not found");
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                if (Log != null) Log.WriteLine("PelveViaServer: " + e.Message);
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
        #endregion

        #region API
        /// <summary>The reply's data for the api, or null when the api is not served.</summary>
        string Handle(string api, NameValueCollection f)
        {
            switch (api)
            {
                // uuid (the device's). One guest account per uuid, until it is completed.
                case "player/guestLogin":
                {
                    string uuid = Required(f, "uuid");
                    Account a;
                    if (!m_GuestByUuid.TryGetValue(uuid, out a))
                    {
                        a = new Account { isGuest = 1, uuid = uuid };
                        Add(a);
                        a.account = "guest" + a.accountId;
                        while (Find(a.account) != a) a.account += "_";
                        a.nickName = "Guest" + a.accountId;
                        m_GuestByUuid[uuid] = a;
                    }
                    return SignIn(a);
                }
                // account, pwd (MD5 hex of the password), uuid, and nickName, email, countryId, sex (optional).
                case "player/reg":
                {
                    Account a = new Account { account = AccountName(f), pwdMd5 = Pwd(f), uuid = f["uuid"] ?? "" };
                    if (Find(a.account) != null) throw new ApiError("10001", "Account already taken");
                    a.nickName = a.account;
                    ApplyInfo(a, f);
                    Add(a);
                    return SignIn(a);
                }
                // account, pwd (MD5 hex).
                case "player/login":
                {
                    Account a = Find(Required(f, "account"));
                    string pwd = Required(f, "pwd");
                    if (a == null || a.pwdMd5 == "" || !string.Equals(a.pwdMd5, pwd, StringComparison.OrdinalIgnoreCase))
                        throw new ApiError("10002", "Wrong account or password");
                    return SignIn(a);
                }
                // accessToken (a guest's), account, pwd (MD5 hex), and nickName, email, countryId, sex (optional).
                // The guest becomes a full account, same accountId; the device's next guestLogin makes a new guest.
                case "player/completeGuestInfo":
                {
                    Account a = ByToken(f);
                    if (a.isGuest != 1) throw Invalid("accessToken (not a guest's)");
                    string account = AccountName(f), pwd = Pwd(f);
                    Account other = Find(account);
                    if (other != null && other != a) throw new ApiError("10001", "Account already taken");
                    ApplyInfo(a, f);
                    a.account = account;
                    a.pwdMd5 = pwd;
                    a.isGuest = 0;
                    m_GuestByUuid.Remove(a.uuid);
                    return SignIn(a);
                }
                // accessToken, and nickName, email, countryId, sex (each optional; an empty one keeps the value).
                case "player/changeMyInfo":
                {
                    Account a = ByToken(f);
                    ApplyInfo(a, f);
                    return JsonSerializer.Serialize(a, s_Json);
                }
                // accessToken, rankIndex, result (a number). Keeps the account's best result; replies with its row.
                case "score/submitRankingData":
                {
                    Account a = ByToken(f);
                    int rankIndex = Int(f, "rankIndex");
                    double value;
                    if (!double.TryParse(Required(f, "result").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                        || double.IsNaN(value))
                        throw Invalid("result");
                    double result = Math.Clamp(value, int.MinValue + 1, int.MaxValue);
                    List<Score> scores;
                    if (!m_Rankings.TryGetValue(rankIndex, out scores)) m_Rankings[rankIndex] = scores = new List<Score>();
                    Score s = scores.Find(x => x.accountId == a.accountId);
                    if (s == null) scores.Add(s = new Score { accountId = a.accountId, result = int.MinValue });
                    if (result > s.result)
                    {
                        s.result = result;
                        s.order = ++m_ScoreOrder;
                    }
                    return JsonSerializer.Serialize(Rows(rankIndex).Find(r => r.accountId == a.accountId), s_Json);
                }
                // accessToken (may be empty), rankIndex, page (1-based, default 1), size (rows a page, default 10, 1..100).
                // data: {"noAccessToken":<no token sent>,"myRanking":<the token's row, or null>,"list":[<the page's rows>],
                // "totalCount":<rows in all>}; rows sorted by result, highest first (earlier first on equal results);
                // sn is the 1-based place in the whole list, equal results share a ranking.
                case "score/getRankingData":
                {
                    bool noToken = string.IsNullOrEmpty(f["accessToken"]);
                    Account a = noToken ? null : ByToken(f);
                    int rankIndex = Int(f, "rankIndex");
                    int page = string.IsNullOrEmpty(f["page"]) ? 1 : Int(f, "page");
                    int size = string.IsNullOrEmpty(f["size"]) ? 10 : Int(f, "size");
                    if (page < 1) throw Invalid("page");
                    if (size < 1 || size > 100) throw Invalid("size");
                    List<RankingRow> rows = Rows(rankIndex);
                    int start = (int)Math.Min((long)(page - 1) * size, rows.Count);
                    var reply = new
                    {
                        noAccessToken = noToken,
                        myRanking = a == null ? null : rows.Find(r => r.accountId == a.accountId),
                        list = rows.GetRange(start, Math.Min(size, rows.Count - start)),
                        totalCount = rows.Count
                    };
                    return JsonSerializer.Serialize(reply, s_Json);
                }
            }
            return null;
        }
        #endregion

        #region Rules
        void Add(Account a)
        {
            a.accountId = m_NextId++;
            a.ctime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            m_Accounts.Add(a);
        }

        Account Find(string account)
        {
            return m_Accounts.Find(x => string.Equals(x.account, account, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A fresh access token replaces the account's last one; replies with the account.</summary>
        string SignIn(Account a)
        {
            m_ByToken.Remove(a.accessToken);
            a.accessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            m_ByToken[a.accessToken] = a;
            return JsonSerializer.Serialize(a, s_Json);
        }

        Account ByToken(NameValueCollection f)
        {
            Account a;
            if (!m_ByToken.TryGetValue(f["accessToken"] ?? "", out a)) throw new ApiError("60001", "Access token unknown");
            return a;
        }

        /// <summary>nickName, email, countryId and sex, each when given and not empty; all are checked before any is set.</summary>
        static void ApplyInfo(Account a, NameValueCollection f)
        {
            string nick = f["nickName"] ?? "", email = (f["email"] ?? "").Trim(), country = f["countryId"] ?? "";
            int sex = string.IsNullOrEmpty(f["sex"]) ? a.sex : Int(f, "sex");
            if (nick != "" && (nick.Length < 4 || nick.Length > 32)) throw Invalid("nickName");
            if (email != "" && !s_EmailRule.IsMatch(email)) throw Invalid("email");
            if (sex < -1 || sex > 2) throw Invalid("sex");
            if (nick != "") a.nickName = nick;
            if (email != "") a.email = email;
            if (country != "") a.countryId = country;
            a.sex = sex;
        }

        List<RankingRow> Rows(int rankIndex)
        {
            List<RankingRow> rows = new List<RankingRow>();
            List<Score> scores;
            if (!m_Rankings.TryGetValue(rankIndex, out scores)) return rows;
            List<Score> sorted = new List<Score>(scores);
            sorted.Sort((x, y) => x.result != y.result ? y.result.CompareTo(x.result) : x.order.CompareTo(y.order));
            foreach (Score s in sorted)
            {
                Account a = m_Accounts.Find(x => x.accountId == s.accountId);
                RankingRow last = rows.Count > 0 ? rows[rows.Count - 1] : null;
                rows.Add(new RankingRow
                {
                    sn = rows.Count + 1, accountId = a.accountId, result = (int)s.result, sex = a.sex,
                    account = a.account, nickName = a.nickName, countryId = a.countryId,
                    ranking = last != null && last.result == (int)s.result ? last.ranking : rows.Count + 1
                });
            }
            return rows;
        }

        static string Required(NameValueCollection f, string key)
        {
            string value = f[key];
            if (string.IsNullOrEmpty(value)) throw Invalid(key);
            return value;
        }

        static int Int(NameValueCollection f, string key)
        {
            int value;
            if (!int.TryParse(Required(f, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) throw Invalid(key);
            return value;
        }

        static string AccountName(NameValueCollection f)
        {
            string account = Required(f, "account");
            if (!s_AccountRule.IsMatch(account)) throw Invalid("account");
            return account;
        }

        static string Pwd(NameValueCollection f)
        {
            string pwd = Required(f, "pwd");
            if (!s_Md5Rule.IsMatch(pwd)) throw Invalid("pwd (an MD5 hex)");
            return pwd.ToLowerInvariant();
        }

        static ApiError Invalid(string field)
        {
            return new ApiError("10003", "Missing or invalid field: " + field);
        }

        static string Quote(string s)
        {
            return JsonSerializer.Serialize(s);
        }
        #endregion
    }
}
