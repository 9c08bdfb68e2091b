using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using PelveViaService;
using Xunit;

// The game server's stand-in, through HTTP, on its own port (40011 stays free for the game's runs).
public class PelveViaServiceTests : IDisposable
{
    const int Port = 40191;
    readonly PelveViaServer m_Server = new PelveViaServer(Port);
    readonly HttpClient m_Client = new HttpClient();

    public void Dispose()
    {
        m_Client.Dispose();
        m_Server.Dispose();
    }

    // Posts a form as WWWForm does; answers the reply's data, or throws with its errcode.
    JsonElement Post(string api, params string[] keysAndValues)
    {
        List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < keysAndValues.Length; i += 2) form.Add(new KeyValuePair<string, string>(keysAndValues[i], keysAndValues[i + 1]));
        HttpResponseMessage response = m_Client.PostAsync("http://127.0.0.1:" + Port + "/someGame/" + api, new FormUrlEncodedContent(form)).Result;
        string text = response.Content.ReadAsStringAsync().Result;
        Assert.StartsWith("{\"data\":", text);
        JsonElement root = JsonDocument.Parse(text).RootElement;
        if (root.GetProperty("ret").GetString() != "0") throw new InvalidOperationException(root.GetProperty("errcode").GetString());
        return root.GetProperty("data");
    }

    string ErrorOf(string api, params string[] keysAndValues)
    {
        return Assert.Throws<InvalidOperationException>(() => Post(api, keysAndValues)).Message;
    }

    const string Md5OfSecret = "5ebe2294ecd0e0f08eab7690d2a6ee69"; // MD5 of "secret", as GC_Utility.Md5 writes it

    string Register(string account)
    {
        return Post("player/reg", "accessToken", "", "account", account, "pwd", Md5OfSecret, "nickName", account + "Nick",
            "uuid", "dev", "countryId", "-1", "sex", "2").GetProperty("accessToken").GetString();
    }

    [Fact]
    public void GuestLoginGivesOneAccountPerDevice()
    {
        JsonElement first = Post("player/guestLogin", "uuid", "device-1");
        JsonElement again = Post("player/guestLogin", "uuid", "device-1");
        JsonElement other = Post("player/guestLogin", "uuid", "device-2");
        Assert.Equal(1, first.GetProperty("isGuest").GetInt32());
        Assert.Equal(first.GetProperty("accountId").GetInt32(), again.GetProperty("accountId").GetInt32());
        Assert.NotEqual(first.GetProperty("accessToken").GetString(), again.GetProperty("accessToken").GetString());
        Assert.NotEqual(first.GetProperty("accountId").GetInt32(), other.GetProperty("accountId").GetInt32());

        // Completed, the guest is a full account, and the device's next guest login is a new guest.
        JsonElement full = Post("player/completeGuestInfo", "accessToken", again.GetProperty("accessToken").GetString(),
            "account", "player_one", "pwd", Md5OfSecret, "email", "one@example.com", "sex", "1");
        Assert.Equal(0, full.GetProperty("isGuest").GetInt32());
        Assert.Equal(first.GetProperty("accountId").GetInt32(), full.GetProperty("accountId").GetInt32());
        Assert.NotEqual(first.GetProperty("accountId").GetInt32(), Post("player/guestLogin", "uuid", "device-1").GetProperty("accountId").GetInt32());
    }

    [Fact]
    public void RegAndLoginCheckAccountAndPassword()
    {
        Register("alice");
        Assert.Equal("10001", ErrorOf("player/reg", "account", "ALICE", "pwd", Md5OfSecret));
        Assert.Equal("10003", ErrorOf("player/reg", "account", "bob", "pwd", Md5OfSecret)); // account too short
        Assert.Equal("10002", ErrorOf("player/login", "accessToken", "", "account", "alice", "pwd", "00000000000000000000000000000000"));
        Assert.Equal("10002", ErrorOf("player/login", "accessToken", "", "account", "nobody", "pwd", Md5OfSecret));
        JsonElement login = Post("player/login", "accessToken", "", "account", "alice", "pwd", Md5OfSecret);
        Assert.Equal("aliceNick", login.GetProperty("nickName").GetString());
        Assert.Equal("", login.GetProperty("password").GetString());
    }

    [Fact]
    public void UnknownTokenIsRefusedAndAKnownOneSavesTheInfo()
    {
        Assert.Equal("60001", ErrorOf("player/changeMyInfo", "accessToken", "nope", "nickName", "Somebody"));
        Assert.Equal("60001", ErrorOf("score/submitRankingData", "accessToken", "", "rankIndex", "0", "result", "10"));
        string token = Register("carol");
        Post("player/changeMyInfo", "accessToken", token, "nickName", "Caroline", "countryId", "FR", "sex", "0");
        JsonElement login = Post("player/login", "account", "carol", "pwd", Md5OfSecret);
        Assert.Equal("Caroline", login.GetProperty("nickName").GetString());
        Assert.Equal("FR", login.GetProperty("countryId").GetString());
        Assert.Equal("60001", ErrorOf("player/changeMyInfo", "accessToken", token, "nickName", "Another")); // replaced by the login's
    }

    [Fact]
    public void RankingIsSortedAndPagedWithMyRanking()
    {
        string[] names = { "player_a", "player_b", "player_c" };
        int[] results = { 50, 300, 120 };
        string[] tokens = new string[3];
        for (int i = 0; i < 3; i++)
        {
            tokens[i] = Register(names[i]);
            Post("score/submitRankingData", "accessToken", tokens[i], "rankIndex", "0", "result", results[i].ToString());
        }
        Post("score/submitRankingData", "accessToken", tokens[0], "rankIndex", "0", "result", "20"); // a worse round keeps the best

        JsonElement first = Post("score/getRankingData", "accessToken", tokens[2], "rankIndex", "0", "page", "1", "size", "2");
        Assert.Equal(3, first.GetProperty("totalCount").GetInt32());
        JsonElement list = first.GetProperty("list");
        Assert.Equal(2, list.GetArrayLength());
        Assert.Equal("player_b", list[0].GetProperty("account").GetString());
        Assert.Equal(300, list[0].GetProperty("result").GetInt32());
        Assert.Equal(2, list[1].GetProperty("ranking").GetInt32());
        Assert.Equal("player_c", first.GetProperty("myRanking").GetProperty("account").GetString());
        Assert.Equal(2, first.GetProperty("myRanking").GetProperty("ranking").GetInt32());

        JsonElement second = Post("score/getRankingData", "accessToken", "", "rankIndex", "0", "page", "2", "size", "2");
        Assert.Equal(JsonValueKind.Null, second.GetProperty("myRanking").ValueKind);
        Assert.Equal(3, second.GetProperty("list")[0].GetProperty("sn").GetInt32());
        Assert.Equal(50, second.GetProperty("list")[0].GetProperty("result").GetInt32());
    }
}
