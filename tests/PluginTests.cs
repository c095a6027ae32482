/*
 * Tests three plugin-facing pieces: the in-app billing manager's purchase and price-query paths,
 * the JSON helper's round trip, and the dynamic SQLite demo driven by typed commands. The billing
 * and demo tests reset PlayerLoop, act, run a fixed number of frames and only then assert. The
 * demo test runs inside StartTests.InOwnDataFolder.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PluginTests
{
    [Fact]
    public void PurchaseComesBackUnpaidAndGivesNothing()
    {
        PlayerLoop.Reset();
        bool answered = false;
        // The two billing tests differ in this flag. With true, the purchase below ends in a popup
        // and no callback. The price query passes false.
        InAppBillingManager.instance.SetBillingSystem(true);
        InAppBillingManager.instance.ProductPurchase("product_001", (paid, purchase) => answered = true);
        PlayerLoop.Run(10);
        // Ten frames are enough for an answer, so the callback staying unset means an unpaid
        // purchase reports nothing to the caller and shows a UIPopUpPanel instead.
        Assert.False(answered);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(UIPopUpPanel)));
    }

    [Fact]
    public void PriceQueryListsTheAskedProductsByPrice()
    {
        PlayerLoop.Reset();
        bool? done = null;
        // Nullable, so the assertion can tell a query that never reported (null) from one that
        // reported failure (false).
        Action<bool> onQuery = ok => done = ok;
        InAppBillingManager.queryComplete += onQuery;
        InAppBillingManager.instance.InAppBillingBeforeInit();
        InAppBillingManager.instance.SetBillingSystem(false);
        InAppBillingManager.instance.InAppBillingAfterInit();
        PlayerLoop.Run(10);
        // Unsubscribed before the asserts, so a failing assert still leaves no handler on the
        // static event for later tests.
        InAppBillingManager.queryComplete -= onQuery;
        Assert.True(done);
        // All six products come back ordered by price, and the monthly fee product is kept apart
        // in its own property.
        Assert.Equal(new[] { "product_001", "product_002", "product_003", "product_004", "product_005", "product_006" },
            InAppBillingManager.instance.GETSkuList.Select(s => s.productId));
        Assert.Equal("month_01", InAppBillingManager.instance.GETMontlyFee.productId);
    }

    [Fact]
    public void JsonHelperReadsBackWhatItWrote()
    {
        NetworkPacketProtocol.CUserLogin login = new NetworkPacketProtocol.CUserLogin();
        login.user_info = new[] { new NetworkPacketProtocol.CUserInfo { user_idx = "7", nick_name = "n7" } };
        login.day_count = "3";
        // The object is serialized, then deserialized again, so nested arrays such as user_info
        // must survive both steps.
        NetworkPacketProtocol.CUserLogin back = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserLogin>(XJsonHelper.Serialize(login));
        Assert.Equal("7", back.user_info[0].user_idx);
        Assert.Equal("n7", back.user_info[0].nick_name);
        Assert.Equal("3", back.day_count);
        // Text that is not JSON gives null rather than throwing.
        Assert.Null(XJsonHelper.Deserialize<NetworkPacketProtocol.CUserLogin>("<html>not json"));
    }

    // The dynamic SQLite demo, started as `demo NAME` and driven by typed lines through its OnGUI: two rows in, a row
    // with an empty stock refused under the demo's own message, then the first row deleted.
    [Fact]
    public void SqliteDemoInsertsRefusesAndDeletesFromTypedLines()
    {
        StartTests.InOwnDataFolder(() =>
        {
            PlayerLoop.Reset();
            Assert.NotNull(Scene.Demo("DemoEasySQLiteDynamicController"));
            // Each command gets its own 1/30 s frame before it, so the demo's OnGUI sees one input
            // per frame. Two more frames after the batch let the last action show on screen.
            Action<string[]> typed = lines => { foreach (string line in lines) { PlayerLoop.Frame(1 / 30f); Scene.Command(line); } PlayerLoop.Run(2); };
            typed(new[] { "type Id: 7", "type ItemName: apple", "type Stock 3", "tap Insert", "type Id: 8", "type ItemName: pear", "type Stock 4", "tap Insert", "type Id: 9" });
            string refused = Scene.Screen();
            typed(new[] { "tap Insert" });
            // The refused insert left the earlier rows in place.
            Assert.Contains("label \"apple\"", Scene.Screen());
            typed(new[] { "tap Delete" });
            string left = Scene.Screen();

            Assert.Contains("label \"pear\"", refused);
            Assert.Contains("box \"Please input all fields\"", refused);
            Assert.DoesNotContain("apple", left);
            Assert.Contains("label \"pear\"", left);
            // Row 9 never reached the table, and Delete took the first row, apple.
            Assert.DoesNotContain("label \"9\"", left);
        });
    }
}
