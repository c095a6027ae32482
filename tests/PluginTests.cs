using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PluginTests
{
    [Fact]
    public void PurchaseComesBackUnpaidAndGivesNothing()
    {
        PlayerLoop.Reset();
        bool answered = false;
        InAppBillingManager.instance.SetBillingSystem(true);
        InAppBillingManager.instance.ProductPurchase("product_001", (paid, purchase) => answered = true);
        PlayerLoop.Run(10);
        Assert.False(answered);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(UIPopUpPanel)));
    }

    [Fact]
    public void PriceQueryListsTheAskedProductsByPrice()
    {
        PlayerLoop.Reset();
        bool? done = null;
        Action<bool> onQuery = ok => done = ok;
        InAppBillingManager.queryComplete += onQuery;
        InAppBillingManager.instance.InAppBillingBeforeInit();
        InAppBillingManager.instance.SetBillingSystem(false);
        InAppBillingManager.instance.InAppBillingAfterInit();
        PlayerLoop.Run(10);
        InAppBillingManager.queryComplete -= onQuery;
        Assert.True(done);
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
        NetworkPacketProtocol.CUserLogin back = XJsonHelper.Deserialize<NetworkPacketProtocol.CUserLogin>(XJsonHelper.Serialize(login));
        Assert.Equal("7", back.user_info[0].user_idx);
        Assert.Equal("n7", back.user_info[0].nick_name);
        Assert.Equal("3", back.day_count);
        Assert.Null(XJsonHelper.Deserialize<NetworkPacketProtocol.CUserLogin>("<html>not json"));
    }

    [Fact]
    public void SqliteDemoRowsComeBackFromItsDatabase()
    {
        PlayerLoop.Reset();
        GameObject go = new GameObject("SQLiteDemo");
        EasySQLiteManager db = go.AddComponent<EasySQLiteManager>();
        db.databaseName = "demo-" + Guid.NewGuid().ToString("N") + ".db";
        DemoEasySQLiteDynamicController demo = go.AddComponent<DemoEasySQLiteDynamicController>();
        demo.dynamicDB = db;
        PlayerLoop.Run(1);

        BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
        Type t = typeof(DemoEasySQLiteDynamicController);
        t.GetField("id", f).SetValue(demo, "7");
        t.GetField("itemName", f).SetValue(demo, "apple");
        t.GetField("count", f).SetValue(demo, "3");
        t.GetMethod("InsertRecord", f).Invoke(demo, null);
        IList rows = (IList)t.GetMethod("QueryRecord", f).Invoke(demo, null);

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, db.databaseName)));
        object row = Assert.Single(rows.Cast<object>());
        Assert.Equal(7, row.GetType().GetProperty("id").GetValue(row));
        Assert.Equal("apple", row.GetType().GetProperty("name").GetValue(row));
        Assert.Equal(3, row.GetType().GetProperty("count").GetValue(row));
    }
}
