/*
 * Runs the game from its first scene for 480 frames, eight times 60, noting each root object's
 * name when it first appears, and expects these four names in this order. Then Run with "show"
 * captures the home screen and startup log, and Run with "quit" returns false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartGoesFromTheLogoThroughLoadingToTheHomeScreen()
    {
        var host = Play.Start();
        var scenes = new List<string>();
        for (int i = 0; i < 8 * 60; i++)
        {
            host.Frames(1);
            foreach (var root in Engine.Roots)
                if (!scenes.Contains(root.name)) scenes.Add(root.name);
        }
        Assert.Equal(new[] { "_PelveVia", "Entrance", "Loading", "_Game" }, scenes);

        var output = new System.IO.StringWriter();
        Assert.True(host.Run("show", output));
        Assert.False(host.Run("quit", output));
        string screen = output.ToString();
        // Every listed manager must log its init line, and the home screen must show 100 diamonds
        // with the home music playing.
        foreach (var manager in new[] { "GameSetting", "Event", "WebRequest", "Localization", "Director", "UI", "LocalScore", "Player", "Store", "Ranking" })
            Assert.Contains("<" + manager + "> Init Success!", screen);
        Assert.Contains("PelveViaFramework Init Success!!!", screen);
        Assert.Contains("UI Main/Home/Diamond Button/Diamond: \"100\"", screen);
        Assert.Contains("sound Loop Home playing", screen);
        Assert.DoesNotContain("UI Loading", screen);
    }
}
