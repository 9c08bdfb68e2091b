/*
 * Drives the home screen through a Host made by Play.Home and checks the results by reading its
 * Show text dump, finding objects by hierarchy path and reading game state. Play.NewSave gives a
 * save that later Play.Home calls reuse, so a second Home on the same save acts as a restart and
 * shows what was kept. Paths end in a child's name, and "#n" picks the nth child of that name.
 */
using PelveVia.GameSetting;
using PelveVia.UI;
using UnityEngine;
using Xunit;

public class HomeMenuTests
{
    /// <summary>
    /// Path prefixes for the 3D menu objects under the scenery, the runtime UI canvas, and the
    /// settings window inside it; tests append an object's name.
    /// </summary>
    const string Menu = "_Game/Scenery/Home Menu 3D/";
    const string Canvas = "_PelveVia/Runtime/UI/Canvas/";
    const string Window = Canvas + "UI Game Setting/UI Window/";

    [Fact]
    public void PlayStartsARoundAndClosesTheMenu()
    {
        var host = Play.Home();
        Assert.Contains("text " + Canvas + "Play: \"Play\"", host.Show());
        // Click returns true when the path was found and clicked; the round then runs, and both
        // the 3D entry and its canvas label are removed.
        Assert.True(host.Click(Menu + "Play"));
        Assert.Equal(GameState.Gaming, Game.Gm.State);
        Assert.Null(Host.Find(Menu + "Play"));
        Assert.Null(Host.Find(Canvas + "Play"));
    }

    /// <summary>
    /// Every entry must bring up the form with the paired tag; the 3D Setting entry and the canvas
    /// Setting Button open the same form.
    /// </summary>
    [Theory]
    [InlineData(Menu + "HowToPlay", UI_HowToPlay.TAG)]
    [InlineData(Menu + "Setting", "UI/Game Setting/UI Game Setting")]
    [InlineData(Canvas + "UI Main/Home/Setting Button", "UI/Game Setting/UI Game Setting")]
    [InlineData(Menu + "Store", PelveVia.Store.GC_UISimpleItemStore.TAG)]
    [InlineData(Menu + "Vip", PelveVia.Store.GC_UISimpleIAPStore.TAG)]
    [InlineData(Menu + "Ranking", PelveVia.Rank.GC_UIRanking.TAG)]
    [InlineData(Menu + "Player", PelveVia.Player.GC_UILoginOrReg.TAG)]
    public void EntryOpensItsForm(string entry, string form)
    {
        var host = Play.Home();
        Assert.True(host.Click(entry));
        Assert.NotNull(GC.UI.GetFormByTag(form));
    }

    [Fact]
    public void SoundAndMusicSwitchOffAndOnAndHoldAfterARestart()
    {
        string save = Play.NewSave();
        var host = Play.Home(save);
        host.Click(Menu + "Setting");
        host.Click(Window + "Sound Effect/Check Box");
        // This screen takes up whatever the first click played, so the screen read after the wait
        // judges only the music click and what follows it.
        host.Show();
        host.Click(Window + "Background Music/Check Box");
        host.Wait(2);
        string screen = host.Show();
        Assert.DoesNotContain("sound UI Touch played", screen);
        Assert.DoesNotContain("sound Loop Home playing", screen);

        // Starting again on the same save shows the switches were kept: sound is inactive and both
        // check boxes read OFF until they are clicked back on.
        host = Play.Home(save);
        Assert.False(GC.Director.Sound.SoundActive);
        host.Click(Menu + "Setting");
        host.Wait(1);
        screen = host.Show();
        Assert.DoesNotContain("sound Loop Home playing", screen);
        Assert.DoesNotContain("sound UI Touch played", screen);
        Assert.Contains("Sound Effect/Check Box: \"OFF\"", screen);
        Assert.Contains("Background Music/Check Box: \"OFF\"", screen);
        host.Click(Window + "Sound Effect/Check Box");
        host.Click(Window + "Background Music/Check Box");
        screen = host.Show();
        Assert.Contains("sound UI Touch played", screen);
        Assert.Contains("sound Loop Home playing", screen);

        host = Play.Home(save);
        Assert.True(GC.Director.Sound.SoundActive);
        Assert.Contains("sound Loop Home playing", host.Show());
    }

    [Fact]
    public void ChinaShowsTheChineseTextsAfterARestart()
    {
        string save = Play.NewSave();
        var host = Play.Home(save);
        host.Click(Menu + "Setting");
        host.Click(Window + "Language/Check Box");
        Assert.True(host.Click(Window + "Language/Check Box/Chooser/UI Language Card#2/Icon"));
        Assert.Equal("China", GC.GameSetting.Setting.language);
        // The language setting changes at once, but the texts stay English until the next start on
        // this save.
        Assert.Contains("Canvas/Play: \"Play\"", host.Show());

        host = Play.Home(save);
        string screen = host.Show();
        Assert.Contains("Canvas/Play: \"开始游戏\"", screen);
        Assert.Contains("Home/Clear Button/Title: \"清除\"", screen);
        host.Click(Menu + "HowToPlay");
        Assert.Contains("划过飞来的卡片把它们切开。", host.Show());
    }

    [Fact]
    public void HowToPlayShowsThreePagesWithTheBannerAndClosesOnTheFourthClick()
    {
        var host = Play.Home();
        host.Click(Menu + "HowToPlay");
        // Each of the three pages shows the localized text for "game.howtoplay" plus the page
        // index, 0 to 2, with a loaded banner; each Tips click turns the page, and the third one
        // closes the form, the fourth click counting the menu entry.
        for (int page = 0; page < 3; page++)
        {
            string screen = host.Show();
            Assert.Contains("UI HowToPlay/Tips/Text: \"" + GC.Localization.Dict.GetDictByTag("game.howtoplay" + page) + "\"", screen);
            Assert.Contains("HandleAdLoaded event received", screen);
            host.Click(Canvas + "UI HowToPlay/Tips");
        }
        Assert.Null(Host.Find(Canvas + "UI HowToPlay"));
    }

    [Fact]
    public void ClearEmptiesTheSavedData()
    {
        string save = Play.NewSave();
        var host = Play.Home(save);
        host.Click(Menu + "Setting");
        host.Click(Window + "Sound Effect/Check Box");
        // The saved settings live under the game tag followed by "Setting"; a changed switch makes
        // that entry non-empty.
        string key = GC.Config.gameTag + "Setting";
        Assert.NotEqual("", GC.Save.Load(key));
        host.Click(Canvas + "UI Main/Home/Clear Button");
        Assert.Equal("", GC.Save.Load(key));

        // After the clear, a restart on the save reads no setting and falls back to sound effects
        // on, though they were switched off before the clear.
        Play.Home(save);
        Assert.True(GC.GameSetting.Setting.soundEffect);
    }
}
