/*
 * Drives the game without a screen through a Host. Tests click and swipe by hierarchy path, read
 * the screen as text from host.Show(), and assert on scoreboard rows and totals, the local top-100
 * list, card statistics, diamond awards and what survives reopening a save. Screen text is matched
 * with regular expressions against lines such as 'path: "text"' and 'collider path at (x, y)'. The
 * first test plays two rounds in order, so its later asserts rely on the first round's score of 64
 * and on the diamonds it already awarded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using PelveVia.LocalScore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>After the round: scoreboard and its bonuses, local top 100, card statistics, award, replay.</summary>
public class GameoverTests
{
    const string Go = "_PelveVia/Runtime/UI/Canvas/UI Gameover/";
    const string Top = "_PelveVia/Runtime/UI/Canvas/UI Local Score Top100/";
    const string Cover = "_PelveVia/Runtime/UI/Cover Camera/";

    /// <summary>The texts at that path in every row: a later one of same-named siblings is shown as "name#2" and on.</summary>
    static string[] All(string screen, string path) => Regex.Matches(screen, Regex.Escape(path).Replace("/", "(?:#\\d+)?/") + ": \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>Cuts flying cards until that many are cut, then waits for the scoreboard's total.</summary>
    static void PlayRound(Host host, int cuts)
    {
        // At most 60 tries. Each try takes the first card collider whose y lies strictly between
        // 60 and 660 and swipes 180 pixels vertically through its centre. When no card is in that
        // band, the try waits 0.2 s instead. With cuts 0 the loop never runs, so the round only
        // ends when its time runs out.
        for (int i = 0; i < 60 && GameData.Data.Now.cutTotal < cuts; i++)
        {
            var m = Regex.Matches(host.Show(), "collider _Game/Card Emitter/Card Container/[^\n]* at \\((\\d+), (\\d+)\\)").FirstOrDefault(c => int.Parse(c.Groups[2].Value) is > 60 and < 660);
            if (m == null) { host.Wait(0.2f); continue; }
            var p = new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
            host.Swipe(p + new Vector2(0, 90), p - new Vector2(0, 90));
        }
        // Waits up to 90 one-second steps for the total row to exist, then one more second before
        // the caller reads the screen.
        for (int i = 0; i < 90 && Host.Find(Go + "Scoreboard/Total") == null; i++) host.Wait(1);
        host.Wait(1);
    }

    /// <summary>The ranks of the top-100 rows shown focused.</summary>
    static int[] Focused() => Host.Find(Top + "Container").GetComponentsInChildren<GC_UILocalScoreTop100Li>().Select((l, i) => l.GetComponent<Image>().color.Equals(GC.UI.Skin.Active.focus) ? i + 1 : 0).Where(r => r > 0).ToArray();

    [Fact]
    public void AfterARoundScoreboardTop100CardStatsAwardReplayAndBackHome()
    {
        // A fresh save and a local server. The server is closed before the save is reopened at the
        // end.
        string save = Play.NewSave();
        using (var server = Play.Server())
        {
            var host = Play.Home(save, server: server);
            host.Click("_Game/Scenery/Home Menu 3D/Play");
            PlayRound(host, 3);
            string s = host.Show();
            Assert.Equal(new[] { "Star Collector <size=16><b>Lv3</b></size>", "Card Cutter <size=16><b>Lv1</b></size>" }, All(s, Go + "Scoreboard/Table Body/UI Scoreboard Td/Title"));
            Assert.Equal(new[] { "x2", "x1" }, All(s, Go + "Scoreboard/Table Body/UI Scoreboard Td/Score X"));
            Assert.Contains(Go + "Scoreboard/Total/Num: \"+48\"", s);
            // The first round's score of 64 is the value the server ranking and the later top-100
            // checks expect.
            Assert.Equal(64, GameData.Data.Now.score);
            Assert.NotNull(Host.Find(Cover + "New Record(Clone)"));
            Assert.Contains("sound New Record Bomb", s);
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["rankIndex"] = "0" });
            // The server's ranking for rankIndex 0 must report 64 as its result, which shows the
            // score was sent during the round.
            Assert.Contains("\"result\":64", new HttpClient().PostAsync(server.BaseUrl + "crazy2048/score/getRankingData", form).Result.Content.ReadAsStringAsync().Result);

            host.Click(Go + "Scoreboard/Next Button");
            host.Wait(3);
            // Three of the four listed cards show one cut each, matching the three cuts made.
            Assert.Equal(new[] { "x1/<color=#cc0000>1</color>", "x1/<color=#cc0000>1</color>", "x1/<color=#cc0000>1</color>", "x0/<color=#cc0000>0</color>" }, All(host.Show(), Go + "Card Stat/Cards/UI CardStat Li/Text"));
            Assert.Equal(16, Host.Find(Go + "Card Stat/Cards").GetComponentsInChildren<UI_CardStatLi>().Count(l => l.transform.Find("Lock").gameObject.activeSelf));

            host.Click(Go + "Card Stat/Next Button");
            host.Wait(2);
            var pile = Host.Find(Cover + "Drop Diamonds(Clone)").GetComponent<DropDiamonds>();
            int first = pile.Total;
            // The new save starts with 100 diamonds; the first award adds a random 5 to 9 from the
            // pile.
            Assert.InRange(first, 5, 9);
            Assert.Equal(100 + first, GC.Player.Data.PlayerProperty.Diamond);
            Assert.Contains("UI Main/Gaming/Diamond: \"" + (100 + first) + "\"", host.Show());
            Assert.Same(CardEmitter.Ce.Thumb, Host.Find(Go + "Aword/Game Capture/Image").GetComponent<Image>().sprite.texture);
            Assert.NotNull(CardEmitter.Ce.Thumb);
            GoogleADS.Instance.LoadRewardedAd();
            host.Click(Go + "Aword/Aword Diamond/Double Button");
            host.Wait(3);
            // Doubling drops another 5 to 9 diamonds into the same pile, so Total counts both
            // drops.
            Assert.InRange(pile.Total - first, 5, 9);
            Assert.Equal(100 + pile.Total, GC.Player.Data.PlayerProperty.Diamond);
            s = host.Show();
            Assert.Matches("sound Diamond\\d played", s);
            // Every diamond in the pile must have a collider on screen with x between 300 and 499.
            Assert.Equal(pile.Total, Regex.Matches(s, "collider " + Regex.Escape(Cover) + "Drop Diamonds\\(Clone\\)/Drop Diamond Li\\(Clone\\)(#\\d+)? at \\([34]\\d\\d, ").Count);

            host.Click(Go + "Aword/Replay Button");
            // Replay removes the game-over screen at once and resets the clock to 60 before any
            // wait.
            Assert.Null(Host.Find(Go));
            Assert.Equal(60, GameData.Data.Now.time);
            // With no cuts the round ends on time, with no bonus rows, a +0 bonus total and a
            // score below the record of 64.
            PlayRound(host, 0);
            s = host.Show();
            Assert.Empty(All(s, Go + "Scoreboard/Table Body/UI Scoreboard Td/Title"));
            Assert.Contains(Go + "Scoreboard/Total/Num: \"+0\"", s);
            float score = GameData.Data.Now.score;
            Assert.InRange(score, 1, 63);
            Assert.Null(Host.Find(Cover + "New Record(Clone)"));
            host.Click(Go + "Scoreboard/Local Score Button");
            // The list holds 64 and then this round's score, and only the second row is focused.
            Assert.Equal(new[] { "64", score.ToString() }, All(host.Show(), Top + "Container/UI Local Score Top100 Li/Score"));
            Assert.Equal(new[] { 2 }, Focused());
            host.Click(Top + "UI Window/Close Button");

            host.Click(Go + "Scoreboard/Next Button");
            host.Click(Go + "Card Stat/Next Button");
            host.Click(Go + "Aword/Back Home Button");
            s = host.Show();
            Assert.DoesNotContain(Go, s);
            Assert.Contains("UI Main/Home/Setting Button", s);
        }
        // Reopening the same save must give the same diamond count, so the awards were stored and
        // not only held in memory.
        int diamonds = GC.Player.Data.PlayerProperty.Diamond;
        Play.Start(save);
        Assert.Equal(diamonds, GC.Player.Data.PlayerProperty.Diamond);
    }

    [Fact]
    public void BonusesTakeTheHardestConditionMetAndAreListedHardestFirstWithoutTheFreeOne()
    {
        var host = Play.Home();
        // The round's statistics are set by hand and the game-over screen is opened directly; no
        // round is played.
        var now = GameData.Data.Now;
        now.cutTotal = 65;
        now.escapeTotal = 7;
        now.cutGradedStat[0] = 2;
        now.cutGradedStat[4] = 5;
        now.unlockNthPower = 6;
        now.crazyCardHits = 2;
        now.brandish = 5;
        GC.UI.Open("UI Gameover");
        host.Wait(7);
        string s = host.Show();
        // Rows are sorted by anchored y, highest first, so the order checked is the displayed
        // top-to-bottom order.
        var rows = Host.Find(Go + "Scoreboard/Table Body").GetComponentsInChildren<UI_ScoreboardTd>().OrderBy(r => -r.RT.anchoredPosition.y).ToArray();
        Assert.Equal(new[] { "Card Cutter <size=16><b>Lv4</b></size>", "Star Collector <size=16><b>Lv4</b></size>", "Nothing Escapes <size=16><b>Lv3</b></size>", "Power Climber <size=16><b>Lv1</b></size>" }, rows.Select(r => r.title.text));
        Assert.Equal("Let no more than <color=#cc0000><b>15</b></color> cards get away.", rows[2].info.text);
        Assert.Equal(4, All(s, Go + "Scoreboard/Table Body/UI Scoreboard Td/Title").Length);
        Assert.Contains(Go + "Scoreboard/Total/Num: \"+512\"", s);
    }

    [Fact]
    public void LocalTop100KeepsTheHundredBestInOrderSavedAndFocusesThisScoreOnce()
    {
        string save = Play.NewSave();
        var host = Play.Home(save);
        // 120 scores: each of the 60 odd values of i adds 500, and each even i adds i itself, from
        // 2 to 120.
        for (int i = 1; i <= 120; i++) GC.LocalScore.SetScore("Crazy2048", i % 2 == 0 ? i : 500);
        // Opening the save again checks that the list was stored.
        host = Play.Home(save);
        float[] top = GC.LocalScore.Score.GetTop100("Crazy2048").GetTop100();
        Assert.Equal(100, top.Length);
        // Kept: sixty 500s, then 120, 118 and on down to 42, forty values in all; the even scores
        // from 2 to 40 fall off.
        Assert.Equal(Enumerable.Repeat(500f, 60).Concat(Enumerable.Range(0, 40).Select(i => 120f - 2 * i)), top);
        GC.LocalScore.OpenUI(500, "Crazy2048");
        host.Wait(0.5f);
        Assert.Equal(100, Host.Find(Top + "Container").transform.childCount);
        // 500 fills sixty rows, but only the first of them is focused.
        Assert.Equal(new[] { 1 }, Focused());
        GC.LocalScore.OpenUI(80, "Crazy2048");
        // 80 follows the sixty 500s and the twenty evens from 120 to 82, so it sits at rank 81.
        Assert.Equal(new[] { 81 }, Focused());
    }
}
