/*
 * Fills the online ranking from two game starts on one server plus ten accounts made straight
 * through the server's API, then checks the ranking form's order, highlighting and paging. Scores
 * go in through SubmitScore from the game and through "score/submitRankingData" from outside; the
 * form is opened with OpenUI and read from the Show text dump.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using PelveViaService;
using UnityEngine.UI;
using Xunit;

public class RankingTests
{
    const string Form = "_PelveVia/Runtime/UI/Canvas/UI Ranking";
    const string Li = Form + "/Container/UI Ranking Li(Clone)";
    const string Md5OfSecret = "5eb65d433a752f20d1da4eb86c784c8a";

    // The reply text of a POST to the server's API, as WWWForm sends it.
    static string Post(PelveViaServer server, string api, params string[] keysAndValues)
    {
        // A list of pairs keeps the written order and any repeated key; an odd count throws at the
        // index i + 1.
        var form = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < keysAndValues.Length; i += 2) form.Add(new KeyValuePair<string, string>(keysAndValues[i], keysAndValues[i + 1]));
        using (var client = new HttpClient())
            return client.PostAsync(server.BaseUrl + "crazy2048/" + api, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    static string Register(PelveViaServer server, string account)
    {
        // The nickname is the account name, so rows show "racer2" or "extra0".
        return Post(server, "player/reg", "account", account, "pwd", Md5OfSecret, "nickName", account);
    }

    [Fact]
    public void RankingListsBothAccountsInOrderWithTheOwnRowHighlightedAndPagesThroughTheDots()
    {
        using (var server = Play.Server())
        {
            // The first start signs in as this device's guest; its round ends in a submitted score.
            var host = Play.Home(server: server);
            // The 0.2 s wait gives the score request time to finish before the next start.
            GC.Player.SubmitScore(GC.Config.ranking[0], 500);
            host.Wait(0.2f);

            // A second host signs in as a registered account, as the game's login applies the reply.
            host = Play.Home(server: server);
            // ChangeByJson takes the data of the registration reply, making this start's player
            // "racer2" before its score goes in.
            GC.Player.Data.AccountData.ChangeByJson(new PelveViaServiceAPI_BaseJSON(Register(server, "racer2")).data);
            GC.Player.SubmitScore(GC.Config.ranking[0], 800);
            host.Wait(0.2f);

            // Ten more accounts make the ranking longer than one page of ten.
            for (int i = 0; i < 10; i++)
            {
                string token = JsonDocument.Parse(Register(server, "extra" + i)).RootElement.GetProperty("data").GetProperty("accessToken").GetString();
                // Scores 10 to 19 all sit below 500 and 800, so the order is racer2, the guest,
                // then extra9 down to extra0: twelve rows.
                Post(server, "score/submitRankingData", "accessToken", token, "rankIndex", "0", "result", (10 + i).ToString());
            }

            GC.Ranking.OpenUI();
            host.Wait(0.2f);
            string screen = host.Show();
            int racer = screen.IndexOf(Li + "/Nickname: \"racer2\"");
            int guest = screen.IndexOf(Li + "#2/Nickname: \"Guest");
            Assert.True(racer >= 0 && racer < guest);
            Assert.Contains(Li + "/Score: \"800\"", screen);
            Assert.Contains(Form + "/UI Window/Title/Text: \"Online Ranking\"", screen);
            // The top row shows no "1" text, while row 10 shows "10".
            Assert.DoesNotContain(Li + "/Ranking: \"1\"", screen);
            Assert.Contains(Li + "#10/Ranking: \"10\"", screen);
            var rows = Host.Find(Form + "/Container").transform;
            Assert.Equal(10, rows.childCount);
            // Only the row of the signed-in account, racer2 at the top, takes the skin's focus
            // color.
            Assert.Equal(GC.UI.Skin.Active.focus, rows.GetChild(0).GetComponent<Image>().color);
            Assert.NotEqual(GC.UI.Skin.Active.focus, rows.GetChild(1).GetComponent<Image>().color);

            Assert.True(host.Click(Form + "/UI Page/p2"));
            host.Wait(0.2f);
            screen = host.Show();
            // Page two holds ranks 11 and 12, extra1 with 11 and extra0 with 10; racer2 is not on
            // it.
            Assert.Contains(Li + "#2/Ranking: \"12\"", screen);
            Assert.DoesNotContain("racer2", screen);
            Assert.Equal(2, Host.Find(Form + "/Container").transform.childCount);

            Assert.True(host.Click(Form + "/UI Window/Close Button"));
            Assert.Null(Host.Find(Form));
        }
    }
}
