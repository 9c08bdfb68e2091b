/*
 * Opens the item and in-app purchase stores on the home screen and checks prices, purchases, and
 * what a later start on the same save keeps. The item store is paid from the starting 100
 * diamonds; in-app purchases are declined unless StandInBilling.ApproveNextPurchase is called
 * first, once per purchase.
 */
using PelveVia.Store;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    const string Item = "_PelveVia/Runtime/UI/Canvas/UI Simple Item Store/Container/UI Simple Item Store Li(Clone)";
    const string Iap = "_PelveVia/Runtime/UI/Canvas/UI Simple IAP Store/Container/UI Simple IAP Store Li(Clone)";

    /// <summary>
    /// Opens the form with this tag on a fresh home screen, or on a given save, and waits 0.5 s for
    /// its rows.
    /// </summary>
    static Host Open(string tag, string save = null)
    {
        var host = Play.Home(save);
        GC.UI.Open(tag);
        host.Wait(0.5f);
        return host;
    }

    [Fact]
    public void ItemStoreBuysWithDiamondsAndGoldSwitchesTheActiveItemAndKeepsPurchasesAfterARestart()
    {
        string save = Play.NewSave();
        var host = Open(GC_UISimpleItemStore.TAG, save);
        Assert.True(host.Click(Item + "#2/Buy Button"));
        // Knife2 costs 50 of the 100 starting diamonds.
        Assert.Equal(50, GC.Player.Data.PlayerProperty.Diamond);
        Assert.Equal(1, GC.Player.Data.PlayerProperty.Get_Item_PurchasedQuantity("Knife2"));

        // Activating Knife2 sets items[1] active and clears items[0]; only one item is in use at a
        // time.
        Assert.True(host.Click(Item + "#2/Active Button"));
        var items = GC.Config.simpleItemStoreData;
        Assert.True(items[1].isActive && !items[0].isActive);
        Assert.Contains(Item + "#2/Actived Button: \"In use\"", host.Show());

        Assert.True(host.Click(Item + "#3/Buy Button"));
        Assert.Equal(1, GC.Player.Data.PlayerProperty.Get_Item_PurchasedQuantity("Knife3"));
        // Knife3 leaves the diamonds at 50, as the restart shows, and the gold left is below 201.
        Assert.False(GC.Player.Data.PlayerProperty.GoldConsume(201));
        Assert.True(host.Click(Item + "#3/Active Button"));
        Assert.True(items[2].isActive && !items[1].isActive);
        Assert.Contains(Item + "#3/Actived Button: \"In use\"", host.Show());

        host = Open(GC_UISimpleItemStore.TAG, save);
        Assert.Equal(50, GC.Player.Data.PlayerProperty.Diamond);
        Assert.Equal(1, GC.Player.Data.PlayerProperty.Get_Item_PurchasedQuantity("Knife2"));
        // After the restart the purchase is kept, and no row offers a Buy Button.
        Assert.DoesNotContain("Buy Button", host.Show());
    }

    [Fact]
    public void ItemStoreRefusesWhenTheDiamondsAreShort()
    {
        var host = Open(GC_UISimpleItemStore.TAG);
        // Spending 60 leaves 40, under the price of 50: the click lands but buys nothing, and the
        // button still shows 50.
        Assert.True(GC.Player.Data.PlayerProperty.DiamondConsume(60));
        Assert.True(host.Click(Item + "#2/Buy Button"));
        Assert.Equal(40, GC.Player.Data.PlayerProperty.Diamond);
        Assert.Equal(0, GC.Player.Data.PlayerProperty.Get_Item_PurchasedQuantity("Knife2"));
        Assert.Contains(Item + "#2/Buy Button: \"50\"", host.Show());
    }

    [Fact]
    public void IapStoreListsItsProductsAndADeclinedPaymentGrantsNothing()
    {
        var host = Open(GC_UISimpleIAPStore.TAG);
        string screen = host.Show();
        Assert.Contains(Iap + "/Title: \"No ADS\"", screen);
        Assert.Contains(Iap + "#2/Title: \"200 Diamonds\"", screen);
        Assert.Equal(2, GC.UI.CoverCam.transform.childCount);

        // Without an approval the payment is declined: a tip, no Diamond200 count and no diamonds
        // added.
        Assert.True(host.Click(Iap + "#2/IAP Button"));
        host.Wait(0.5f);
        Assert.Contains("UI Tips/Tips/Text: \"The payment was declined.\"", host.Show());
        Assert.Equal(0, GC.Player.Data.PlayerProperty.Get_IAP_PurchasedQuantity("Diamond200"));
        Assert.Equal(100, GC.Player.Data.PlayerProperty.Diamond);
    }

    [Fact]
    public void PaidPurchasesTurnAdsOffAndAddThePacksDiamonds()
    {
        string save = Play.NewSave();
        var host = Open(GC_UISimpleIAPStore.TAG, save);
        StandInBilling.ApproveNextPurchase();
        // The first product turns ads off and gets a corner mark.
        Assert.True(host.Click(Iap + "/IAP Button"));
        host.Wait(0.5f);
        Assert.True(GC.Player.Data.IsNoADS);
        Assert.Contains("UI Tips/Tips/Text: \"Thank you for your purchase!\"", host.Show());
        Assert.NotNull(Host.Find(Iap + "/Corner_Mark"));

        StandInBilling.ApproveNextPurchase();
        Assert.True(host.Click(Iap + "#2/IAP Button"));
        host.Wait(0.5f);
        // The second product adds its 200 to the 100, for 300.
        Assert.Equal(300, GC.Player.Data.PlayerProperty.Diamond);
        Assert.Contains("UI Simple IAP Store/Diamond: \"300\"", host.Show());

        // A restart on the save keeps ads off.
        Play.Home(save);
        Assert.True(GC.Player.Data.IsNoADS);
    }
}
