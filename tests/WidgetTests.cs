/*
 * Tests that build the framework's UI widgets and the game's scenery effects the way callers do,
 * then drive them through a Play.Home host. The host advances frames or seconds, clicks objects by
 * hierarchy path, and reports what is visible through Show(). Each test starts its own host and
 * creates widgets under the shared UI canvas through the Ui helper, so expected paths begin with
 * C. Assertions compare against text lines from Show() or against exact layout numbers.
 */
using System;
using System.Linq;
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The framework's widgets and the scenery's effects, made as their callers make them.</summary>
public class WidgetTests
{
    /// <summary>
    /// Hierarchy path of the canvas that Ui parents to by default, used as the prefix of click
    /// targets and Show() lines.
    /// </summary>
    const string C = "_PelveVia/Runtime/UI/Canvas/";

    /// <summary>
    /// Creates an object on layer 5, Unity's UI layer, under the given parent or the canvas.
    /// Passing false to SetParent keeps the local transform values instead of the world position.
    /// </summary>
    static GameObject Ui(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types) { layer = 5 };
        go.transform.SetParent(parent ?? GC.UI.Canvas.transform, false);
        return go;
    }

    /// <summary>
    /// Lists direct children in sibling order, comma-joined, giving an empty string when there are
    /// none, so tests can check both which children exist and their order.
    /// </summary>
    static string Names(Transform t) { return string.Join(",", t.Cast<Transform>().Select(c => c.name)); }

    [Fact]
    public void GridViewPagesCardsAndPageMiniMarksThePage()
    {
        var host = Play.Home();
        var grid = Ui("Grid").AddComponent<GC_UIGridView>();
        var cards = grid.container = (RectTransform)Ui("Cards", grid.T).transform;
        grid.Prefab = "UI/Common/Grid View/UI Grid View Card";
        GC_UIGridViewCard picked = null;
        grid.GridChoosedCardListener += c => picked = c;
        // 17 cards with 5 and 3 give 15 children on the first page, so a page holds 5×3 cards and
        // page two has only cards 15 and 16.
        grid.Init(17, 5, 3);
        host.Frames(1);
        // Card 6 is the seventh card, so it sits in the second column of the second row at (150,
        // -160). Its label shows 7 because labels count from one while names count from zero.
        Assert.Equal("15 (150.0, -160.0)", cards.childCount + " " + ((RectTransform)cards.Find("6")).anchoredPosition);
        Assert.Contains("click " + C + "Grid/Cards/6: \"7\"", host.Show());
        host.Click(C + "Grid/UI Page/p2");
        Assert.Equal("15,16", Names(cards));
        // A locked card answers a click with the error sound. Only the click on card 16 reaches
        // the listener, so picked ends on Sn 16.
        cards.Find("15").GetComponent<GC_UIGridViewCard>().CardLock();
        host.Click(C + "Grid/Cards/15");
        Assert.Contains("sound UI Error played", host.Show());
        host.Click(C + "Grid/Cards/16");
        Assert.Contains("sound UI Success played", host.Show());
        Assert.Equal(16, picked.Sn);
        // Init again replaces all cards, and names restart at 0 for the new count of 3.
        grid.Init(3, 5, 3);
        host.Frames(1);
        Assert.Equal("0,1,2", Names(cards));

        var mini = Ui("Mini").AddComponent<GC_UIPageMini>();
        mini.Total = 4;
        // Page 9 is past a Total of 4, yet the last dot is the one marked at alpha 0.5 while the
        // others stay at 0.2. The four dots are centred, so the first lies at x -22.5.
        mini.Page = 9;
        Assert.Equal(-22.5f, mini.T.GetChild(0).localPosition.x);
        Assert.Equal(new[] { 0.2f, 0.2f, 0.2f, 0.5f }, mini.T.Cast<Transform>().Select(c => c.GetComponent<Image>().color.a));
    }

    [Fact]
    public void TabsFocusTheClickedTabAndTheAction()
    {
        var host = Play.Home();
        var tabs = Ui("Tabs").AddComponent<GC_UITabs>();
        tabs.tabs = new[] { "a", "b" }.Select(a =>
        {
            var t = Ui("Tab " + a, tabs.T, typeof(Image));
            Ui("Text", t.transform, typeof(Text));
            var tab = t.AddComponent<GC_UIATab>();
            tab.action = a;
            return tab;
        }).ToArray();
        // Tab b sits at 100 width plus 5 margin, x 105. The focus margin adds 10 to its height, 40
        // to 50, and lifts it to y -10.
        tabs.config = new UITabsConfig { size = new Vector2(100, 40), margin = new Vector2(5, 0), focus_margin = new Vector2(0, 10) };
        int changes = 0;
        tabs.TabsChangeListener += e => changes++;
        // The label string is split by tab, so tab b shows "Knives".
        tabs.TabsInit("Cards Knives");
        host.Frames(1);
        host.Click(C + "Tabs/Tab b");
        var b = tabs.tabs[1];
        // The counter reads 2 after init and one click, so the change listener fires more often
        // than on clicks alone.
        Assert.Equal("b 2 (105.0, -10.0) (100.0, 50.0)", tabs.Action + " " + changes + " " + b.RT.anchoredPosition + " " + b.RT.sizeDelta);
        Assert.Equal(GC.UI.Skin.Active.focus, b.GetComponent<Image>().color);
        Assert.Contains("click " + C + "Tabs/Tab b: \"Knives\"", host.Show());
        tabs.Action = "a";
        // Moving focus to a puts b first in sibling order and returns b to y 0 while x stays 105.
        Assert.Equal("Tab b,Tab a (105.0, 0.0)", Names(tabs.T) + " " + b.RT.anchoredPosition);
        tabs.HideTabByAction("b");
        Assert.Null(Host.Find(C + "Tabs/Tab b"));
    }

    [Fact]
    public void SelectorKeepsItsLimitAfterTheCallerSetsTheSelection()
    {
        var host = Play.Home();
        var sel = Ui("Sex").AddComponent<GC_UISelector>();
        sel.options = new[] { "1", "2" }.Select(n => Ui(n, sel.T, typeof(Image), typeof(GC_UIButton)).GetComponent<GC_UIButton>()).ToArray();
        // The caller sets the selection directly. Clicking 2 then swaps it out rather than adding
        // it, so the one-item limit still holds, and a second click on 2 clears the selection.
        sel.Selected = new[] { "1" };
        host.Frames(1);
        host.Click(C + "Sex/2");
        Assert.Equal(new[] { "2" }, sel.Selected);
        host.Click(C + "Sex/2");
        Assert.Empty(sel.Selected);
    }

    [Fact]
    public void DummyLoadsItsPrefabAndDictTextShowsItsTag()
    {
        var host = Play.Home();
        var go = Ui("Dummy");
        Ui("Preview", go.transform);
        var dummy = go.AddComponent<GC_UIDummy>();
        dummy.path = "Assets/Resources/UI Page Point.prefab";
        // Reading Prefab once instantiates it, and the Preview child no longer appears among the
        // children afterwards.
        _ = dummy.Prefab; // the first read loads it
        Ui("Done", null, typeof(Text)).AddComponent<PelveVia.Localization.GC_DictText>().langTag = "tips.thisOperationSucceeds";
        host.Frames(1);
        Assert.Equal("UI Page Point(Clone)", Names(go.transform));
        Assert.Contains("text " + C + "Done: \"Done!\"", host.Show());
    }

    [Fact]
    public void PhotoWallLaysOutPhotosAndItsWindowClosesIt()
    {
        var host = Play.Home();
        var wall = GC_UIPhotoWall.OpenUI();
        var t = new Texture2D(4, 3);
        // The null texture is skipped, so five entries give four photos. Size 4×3 makes each photo
        // 300 by 225.
        wall.Open(new[] { t, null, t, t, t }, new Vector2(4, 3));
        wall.Window.WindowTitle = "Photos";
        wall.Window.Subtitle = "4 photos";
        host.Frames(2);
        string s = host.Show(), w = C + "UI PhotoWall/UI Window/";
        Assert.Contains("text " + w + "Title/Text: \"Photos\"\ntext " + w + "Subtitle: \"4 photos\"\nclick " + w + "Close Button", s);
        Assert.DoesNotContain("Back Button", s);
        var li = wall.wall.GetChild(3).GetComponent<GC_UIPhotoWallLi>();
        // The fourth photo lands at (-340, -435), and the wall grows to 570 high to hold the
        // photos.
        Assert.Equal("4 (-340.0, -435.0) (300.0, 225.0) 570", wall.wall.childCount + " " + li.RT.anchoredPosition + " " + li.RT.sizeDelta + " " + wall.wall.sizeDelta.y);
        host.Click(w + "Close Button");
        Assert.Null(Host.Find(C + "UI PhotoWall"));
        // The back button shows only when ActiveBackBtn is set, and clicking it closes the wall
        // just as the close button does.
        GC_UIPhotoWall.OpenUI().Window.ActiveBackBtn = true;
        host.Frames(1);
        host.Click(w + "Back Button");
        Assert.Null(Host.Find(C + "UI PhotoWall"));
        GC_UIPhotoWall.OpenUI();
        GC_UIPhotoWall.CloseUI();
        host.Frames(1);
        Assert.Null(Host.Find(C + "UI PhotoWall"));
    }

    [Fact]
    public void TraceShowsFpsAndTracerButtonsClearCloseAndOpen()
    {
        var host = Play.Home();
        const string T = "_PelveVia/Runtime/Trace/";
        GC.Trace.ShowFPS();
        // 1.5 seconds lets the FPS text refresh at the host's steady 60 frames per second.
        host.Wait(1.5f);
        Assert.Contains("text " + T + "FPS/Text: \"FPS:60.00\"", host.Show());
        host.Click(T + "Tracer/Box/Clear Button");
        Assert.Contains("text " + T + "Tracer/Box/Text: \"\"", host.Show());
        // Closing removes the box and shows an Open Button. Opening swaps them back.
        host.Click(T + "Tracer/Box/Close Button");
        Assert.Null(Host.Find(T + "Tracer/Box"));
        host.Click(T + "Tracer/Open Button");
        Assert.True(Host.Find(T + "Tracer/Box") != null && Host.Find(T + "Tracer/Open Button") == null);
    }

    [Fact]
    public void TipsTakeTheirPositionAndStyleAndHideAfterTheirOwnTime()
    {
        var host = Play.Home();
        var tips = GC_UITips.Tips("Saved", 1f, TipsStyle.Success, TipsPos.Top);
        var bg = tips.T.Find("Tips/Bg").GetComponent<Image>();
        host.Wait(0.5f);
        // Top places the tip at y 240 and Success uses the skin's success colour.
        Assert.True(tips.RT.anchoredPosition.y == 240 && bg.color.Equals(GC.UI.Skin.Active.success));
        // The second call reuses the same tips object and moves it to Bottom. It is still showing
        // 1.5 seconds after the first call, so the new 2-second time replaces the old 1-second
        // one.
        GC_UITips.Tips("Failed", 2f, TipsStyle.Error, TipsPos.Bottom);
        host.Wait(1);
        Assert.Contains(C + "UI Tips/Tips/Text: \"Failed\"", host.Show());
        Assert.True(tips.RT.anchoredPosition.y == -240 && bg.color.Equals(GC.UI.Skin.Active.error));
        // Calling with no style or position means centre (y 0) and the normal colour. A 0.5-second
        // time is gone after a 1-second wait.
        GC_UITips.Tips("Hi", 0.5f);
        host.Wait(1);
        Assert.True(tips.RT.anchoredPosition.y == 0 && bg.color.Equals(GC.UI.Skin.Active.normal));
        Assert.DoesNotContain("UI Tips", host.Show());
    }

    [Fact]
    public void LoadingClosesWithItsShrinkingIcon()
    {
        var host = Play.Home();
        var icon = (RectTransform)GC_UILoading.Loading().T.Find("Icon");
        GC_UILoading.Instance.Close(true);
        host.Wait(0.5f);
        // Halfway through the close, the icon has shrunk below its full width of 64 but not
        // vanished.
        Assert.InRange(icon.sizeDelta.x, 3, 63);
        Assert.Contains(C + "UI Loading/Text", host.Show());
        host.Wait(2);
        Assert.DoesNotContain("UI Loading", host.Show());
        GC_UILoading.Loading();
        host.Wait(1);
        // Reopening restores the icon to its full width of 64.
        Assert.Equal(64, icon.sizeDelta.x);
    }

    [Fact]
    public void SceneriesRunTheirEffectsAndFrozenFadesTheIce()
    {
        var host = Play.Home();
        var sc = Game.Scenery;
        var s1 = sc.T.Find("Normal/Scenery1").GetComponent<Renderer>().material;
        float x = s1.mainTextureOffset.x;
        host.Wait(1);
        // Scenery1 scrolls its texture by 0.06 per second.
        Assert.Equal(x + 0.06f, s1.mainTextureOffset.x, 4);
        sc.ChangeScenery("Scenery2");
        Transform light = sc.T.Find("Normal/Scenery2/Point Light Move"), cylinder = sc.T.Find("Normal/Scenery2/Cylinder");
        host.Wait(1);
        // During the first second of Scenery2 the light has not left z 0, while the cylinder has
        // already moved and turned. By the next second the light has moved.
        Assert.True(light.localPosition.z == 0 && cylinder.localPosition.z < 0 && cylinder.localEulerAngles.z != 0);
        host.Wait(1);
        Assert.InRange(light.localPosition.z, -99, -1);
        sc.ChangeScenery("Scenery3");
        host.Wait(1);
        Assert.Equal(5, sc.T.Find("Normal/Scenery3").localEulerAngles.z, 2);
        sc.Frozen();
        host.Wait(1);
        var ice = sc.T.Find("Frozen/Ice").GetComponent<Renderer>().material;
        // Frozen fades the ice tint in to 80 of 255 within a second, and FrozenFinish fades it to
        // 0 and removes the Frozen object.
        Assert.Equal(80f / 255f, ice.GetColor("_TintColor").a, 4);
        sc.FrozenFinish();
        host.Wait(1);
        Assert.True(ice.GetColor("_TintColor").a == 0 && Host.Find("_Game/Scenery/Frozen") == null);
    }

    [Fact]
    public void SpaceWarpsCameraClonesTheMainCamera()
    {
        var host = Play.Home();
        var warps = Host.Find("_Game/Scenery/Space Warps").GetComponent<SpaceWarps>();
        var cam = warps.T.Find("Camera").GetComponent<Camera>();
        // The child camera renders first at depth -999 and starts where the main camera is.
        Assert.True(warps.GetComponent<Camera>().enabled && cam.depth == -999 && cam.transform.position == Camera.main.transform.position);
        warps.T.position = Vector3.one;
        // Rendering with null textures still moves the warps object back onto the main camera's
        // position.
        warps.OnRenderImage(null, null);
        Assert.True(warps.T.position == Camera.main.transform.position);
    }

    [Fact]
    public void KnifeDummyBlinksItsColliderAndParabolaFallsAway()
    {
        var host = Play.Home();
        var dummy = new GameObject("Knife Dummy");
        new GameObject("Collider", typeof(SphereCollider)).transform.SetParent(dummy.transform, false);
        dummy.AddComponent<KnifeDummy>();
        host.Frames(5);
        // The dummy's collider is hidden for the first five frames and shows after ten, at screen
        // centre (640, 360).
        Assert.DoesNotContain("Knife Dummy", host.Show());
        host.Frames(5);
        Assert.Contains("collider Knife Dummy/Collider at (640, 360)", host.Show());
        var p = Ui("Score").AddComponent<Parabola>();
        host.Frames(20);
        // The parabola first rises above its start and removes itself within five seconds.
        Assert.True(p.RT.anchoredPosition.y > 0);
        host.Wait(5);
        Assert.Null(Host.Find(C + "Score"));
    }
}
