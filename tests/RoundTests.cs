/*
 * Plays rounds of the Crazy2048 mode through the Host: cards are cut by swipes at screen points
 * worked out from their world x, and the round's GameData counters are checked after each step. A
 * still round stops the emitter so only cards the test launches with Fly are in play; Order and
 * Fly build and launch a single fixed card. Other tests let the emitter run and find cards by
 * their colliders in the Show text dump, covering scoring, buffs, the pause and the end-of-round
 * crazy card.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A round of Crazy2048: cards and the knife, the cutting and buff rules, the pause, the crazy card.</summary>
public class RoundTests
{
    const string Gaming = "_PelveVia/Runtime/UI/Canvas/UI Main/Gaming/";
    const string Pause = "_PelveVia/Runtime/UI/Canvas/UI Simple Pause/";
    /// <summary>
    /// Screen pixels per world unit; FlyAndCut maps world x to a screen x around 640, at height
    /// 360.
    /// </summary>
    const float PxPerUnit = 360 / 46.188f;

    /// <summary>Home screen, then a round as the home menu's Play entry starts it.</summary>
    static Host Round(string save = null)
    {
        var host = Play.Home(save);
        Game.Gm.NewGame(GameMode.Crazy2048);
        return host;
    }

    /// <summary>A round whose emitter holds still, so that only the cards a test flies are there.</summary>
    static Host StillRound()
    {
        var host = Round();
        CardEmitter.Ce.isDebugPause = true;
        CardEmitter.Ce.CancelInvoke("Fire");
        return host;
    }

    /// <summary>
    /// First "path: "text"" line on the screen; the greedy group runs to the last quote on that
    /// line, and no match gives "".
    /// </summary>
    static string Text(string screen, string path) => Regex.Match(screen, Regex.Escape(path) + ": \"(.*)\"").Groups[1].Value;

    static Vector2? Collider(string screen, string path)
    {
        // Only the first collider under the path with y between 60 and 660 counts, so cards near
        // the top or bottom edge are skipped; \d+ matches no negative coordinate.
        var m = Regex.Matches(screen, "collider " + Regex.Escape(path) + "[^\n]* at \\((\\d+), (\\d+)\\)").FirstOrDefault(c => int.Parse(c.Groups[2].Value) is > 60 and < 660);
        return m == null ? null : new Vector2(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
    }

    /// <summary>
    /// A vertical 180-pixel swipe through p, from 90 pixels on one side to 90 on the other.
    /// </summary>
    static void Cut(Host host, Vector2 p) => host.Swipe(p + new Vector2(0, 90), p - new Vector2(0, 90));

    /// <summary>A one-card order of this tag from (x, y) with that push.</summary>
    static CardGroupOrderLi Order(string tag, float x, float y = 0, float push = 0)
    {
        var order = new GameObject("Order").AddComponent<CardGroupOrderLi>();
        order.tags = tag;
        order.pos = new[] { new Vector3(x, y) };
        order.force = new[] { new Vector3(0, push) };
        order.interval = new[] { 0f };
        // No random position, force or rotation and no buff or debuff cards, so the card flies the
        // same path every time.
        order.randomPos = order.randomForce = order.randomRotate = Vector3.zero;
        order.isAllowBuffCard = order.isAllowDebuffCard = false;
        order.Init();
        return order;
    }

    /// <summary>Flies one card of this tag from (x, 0), as the emitter flies an order.</summary>
    static void Fly(string tag, float x = 0) => new GameObject("Fly").AddComponent<CardMotion>().OrderFly(Order(tag, x), 0);

    /// <summary>The number of the emitter's last card (named "Card n i").</summary>
    static int Emitted()
    {
        var c = CardEmitter.Ce.cardContainer;
        // The highest n among the emitter's cards counts the cards emitted so far; an empty
        // container makes Max throw.
        return Enumerable.Range(0, c.childCount).Max(i => int.Parse(c.GetChild(i).name.Split(' ')[1]));
    }

    /// <summary>Flies a card at x and cuts it with a swipe off units from its middle.</summary>
    static void FlyAndCut(Host host, string tag, float x = 0, float off = 0)
    {
        Fly(tag, x);
        // Example: x = 20 and off = 0.5 give 640 + 20.5 × 7.794, about 800 pixels.
        Cut(host, new Vector2(640 + (x + off) * PxPerUnit, 360));
    }

    [Fact]
    public void RoundCutsFlyingCardsThenTheCrazyCardBurstsAndTheRoundIsSaved()
    {
        string save = Play.NewSave();
        var host = Round(save);
        var now = GameData.Data.Now;
        // At most 40 passes, each cutting the first card in view or waiting 0.2 s, until three
        // cards are cut.
        for (int i = 0; i < 40 && now.cutTotal < 3; i++)
        {
            var card = Collider(host.Show(), "_Game/Card Emitter/Card Container/");
            if (card == null) host.Wait(0.2f); else Cut(host, card.Value);
        }
        // One cut each of digits 1, 2 and 3 scores 2 + 4 + 8 = 14, shown after three grey zeros;
        // the next unlock is 16.
        Assert.Equal(new[] { 1f, 1f, 1f }, now.cutDigitStat.Skip(1).Take(3));
        host.Wait(1);
        string screen = host.Show();
        Assert.Equal("<color=#333333>000</color>14", Text(screen, Gaming + "Score"));
        Assert.Equal("Best 14", Text(screen, Gaming + "Best"));
        Assert.Equal("16", Text(screen, Gaming + "Unlock Nthpower/Text"));
        int t = (int)now.time;
        // Time shows minutes and seconds unpadded, so 65 s reads "1:5".
        Assert.Equal(t / 60 + ":" + t % 60, Text(screen, Gaming + "Time"));

        // Five seconds before the end, the pause button no longer opens the pause menu.
        host.Wait(now.time - 5);
        host.Click(Gaming + "Pause Button");
        Assert.DoesNotContain(Pause, host.Show());
        host.Wait(now.time + 0.2f);
        Assert.Equal(EmitterState.Crazy, CardEmitter.Ce.State);
        bool hits = false;
        while (CardEmitter.Ce.State == EmitterState.Crazy)
        {
            screen = host.Show();
            hits |= screen.Contains("Crazy Hits/UI Crazy Hits/Text: \"2 Hits\"");
            var crazy = Collider(screen, "_Game/Temp/Crazy Card");
            // A diagonal swipe 300 by 200 pixels across the crazy card; the loop runs until the
            // emitter leaves the Crazy state, and the card takes four hits in all.
            if (crazy == null) host.Wait(0.1f); else host.Swipe(crazy.Value - new Vector2(150, 100), crazy.Value + new Vector2(150, 100));
        }
        Assert.True(hits);
        Assert.Equal(4, now.crazyCardHits);
        Assert.Contains("sound Bomb played", host.Show());
        host.Wait(2);
        Assert.Null(Collider(host.Show(), "_Game/Temp/Crazy Card"));

        float score = now.score;
        // A new start on the save holds the round's score and unlock as the mode's stats.
        Round(save);
        Assert.Equal(score, GameData.Data.Stat.stat_Crazy2048.score);
        Assert.Equal(4, GameData.Data.Stat.stat_Crazy2048.unlockNthPower);
    }

    [Fact]
    public void CutsScoreUnlockGradeAndDeduct()
    {
        var host = StillRound();
        var now = GameData.Data.Now;
        FlyAndCut(host, "3");
        // Cut at its middle, a "3" scores 8, unlocks power 4 and gets grade star 1, index 0 of
        // cutGradedStat.
        Assert.Equal(8, now.score);
        Assert.Equal(4, now.unlockNthPower);
        Assert.InRange(now.unlockDigitTime[4], 0.05f, 1);
        Assert.Equal(new[] { 1f, 0, 0, 0, 0 }, now.cutGradedStat);
        Assert.Equal(1, now.cutDigitStat_Graded[3]);
        Assert.Equal(63, now.timeLimit);
        Assert.NotNull(Host.Find("_Game/Temp/Graded Star 1(Clone)"));
        host.Wait(0.5f);
        Assert.Equal("16", Text(host.Show(), Gaming + "Unlock Nthpower/Text"));

        // Half a unit off the middle, a "2" adds 4 and counts at index 2 of the grades.
        FlyAndCut(host, "2", 20, 0.5f);
        Assert.Equal(12, now.score);
        Assert.Equal(4, now.unlockNthPower);
        Assert.Equal(new[] { 1f, 0, 1, 0, 0 }, now.cutGradedStat);

        // At 2.5 units off, a "1" adds 2 and gets no grade; the two graded cuts give timeAwardStat
        // 6.
        FlyAndCut(host, "1", -20, 2.5f);
        Assert.Equal(14, now.score);
        Assert.Equal(2, now.cutGradedStat.Sum());
        Assert.Equal(6, now.timeAwardStat);

        FlyAndCut(host, "debuff");
        // The debuff takes 16, leaving -2; it counts in cutTotal but not in cutDigitTotal.
        Assert.Equal(14 - 16, now.score);
        Assert.Equal(16, now.deductScore);
        Assert.Equal(1, now.cutDebuffTotal);
        Assert.Equal(4, now.cutTotal);
        Assert.Equal(3, now.cutDigitTotal);

        host.Wait(0.5f);
        Fly("1");
        // A card left uncut for 4 s counts as escaped, not as cut.
        host.Wait(4);
        Assert.Equal(1, now.escapeTotal);
        Assert.Equal(4, now.cutTotal);
    }

    [Fact]
    public void BuffsFreezeDoubleQuickenAndAddDiamonds()
    {
        var host = StillRound();
        var now = GameData.Data.Now;
        FlyAndCut(host, "frozen");
        Assert.Equal(0.3f, Time.timeScale);
        Assert.NotNull(Host.Find("_Game/Scenery/Frozen"));
        Assert.Contains(Gaming + "Buff/Frozen/Title", host.Show());
        // Frozen scales time to 0.3, so 2.4 / 0.3 = 8 s of waiting pass before the scale is back
        // to 1.
        host.Wait(2.4f / 0.3f);
        Assert.Equal(1, Time.timeScale);

        FlyAndCut(host, "double");
        FlyAndCut(host, "1");
        // With the double buff a "1" scores 4, not 2; after 8 s it is over and the next "1" adds
        // 2, for 6.
        Assert.Equal(4, now.score);
        host.Wait(8);
        FlyAndCut(host, "1");
        Assert.Equal(6, now.score);

        FlyAndCut(host, "diamond");
        // The diamond card adds 3 to 9 to the starting 100.
        Assert.InRange(GC.Player.Data.PlayerProperty.Diamond, 103, 109);
        host.Wait(0.5f);
        Assert.Equal(GC.Player.Data.PlayerProperty.Diamond.ToString(), Text(host.Show(), Gaming + "Diamond"));
        // Frozen, double and diamond are the three buffs cut so far.
        Assert.Equal(3, now.cutBuffTotal);

        // With testLi set and the pause lifted, the emitter runs again; cards counted over 6 s
        // give the normal rate.
        CardEmitter.Ce.testLi = Order("1", 70, -55, 20);
        CardEmitter.Ce.isDebugPause = false;
        host.Wait(0.5f);
        int before = Emitted();
        host.Wait(6);
        int normal = Emitted() - before;
        FlyAndCut(host, "fever", -40);
        Assert.False(CardEmitter.Ce.CEData.isAllowDebuff);
        host.Wait(3);
        before = Emitted();
        host.Wait(4.5f);
        Assert.InRange(normal, 1, 3);
        // After the fever cut, debuff cards are off and cards emitted over 4.5 s must come at more
        // than twice the normal rate.
        Assert.True((Emitted() - before) / 4.5f > 2 * normal / 6f);
    }

    [Fact]
    public void PauseButtonOpensTheMenuResumeGoesOnAndExitReturnsHome()
    {
        var host = Round();
        host.Wait(2);
        FlyAndCut(host, "frozen");
        FlyAndCut(host, "double");
        Assert.True(host.Click(Gaming + "Pause Button"));
        string screen = host.Show();
        Assert.Contains("click " + Pause + "Resume Button: \"Resume\"", screen);
        Assert.True(GC_Game.isGamePause);
        var card = Collider(screen, "_Game/Card Emitter/Card Container/");
        float time = GameData.Data.Now.time;
        host.Wait(10);
        // While paused, over 10 s the card does not move and the round clock does not change.
        Assert.Equal(card, Collider(host.Show(), "_Game/Card Emitter/Card Container/"));
        Assert.Equal(time, GameData.Data.Now.time);

        Assert.True(host.Click(Pause + "Resume Button"));
        Assert.DoesNotContain(Pause, host.Show());
        Assert.False(GC_Game.isGamePause);
        // Resuming keeps the frozen scale and the double bonus cut before the pause.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(2, CardEmitter.Ce.CEData.doubleBonus);
        host.Wait(0.5f);
        Assert.NotEqual(card, Collider(host.Show(), "_Game/Card Emitter/Card Container/"));
        // Over 0.5 s at scale 0.3 the clock loses about 0.15 s, inside 0.1 to 0.3.
        Assert.InRange(GameData.Data.Now.time, time - 0.3f, time - 0.1f);

        host.Click(Gaming + "Pause Button");
        Assert.True(host.Click(Pause + "Exit Button"));
        screen = host.Show();
        Assert.Contains("UI Main/Home/Setting Button", screen);
        Assert.DoesNotContain("UI Main/Gaming", screen);
        Assert.DoesNotContain(Pause, screen);
        // Exit returns to the home screen and ends the emitter's round.
        Assert.Equal(EmitterState.Gameover, CardEmitter.Ce.State);
    }
}
