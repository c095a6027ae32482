/*
 * Checks the data tables and the stats built from them. LoadTables resets the player loop and
 * fills the shared DataManager singleton, loading the intro tables before the title tables. The
 * first test reads values back through the lookup methods and writes one table to a new temporary
 * file. The other two tests combine a character's base stats with equipment: one through PCStat's
 * + and - operators, and one through the equipped total.
 */
using LANVAREX;
using NetworkPacketProtocol;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Every test calls this first. Game mode Normal and boost NONE fix the lookup results that the
    /// assertions expect.
    /// </summary>
    private static DataManager LoadTables()
    {
        PlayerLoop.Reset();
        DataManager dm = UnitySingleton<DataManager>.instance;
        dm.TableLoadFromIntro();
        dm.TableLoadFromTitle();
        dm.GETGameMode = GameMode.Normal;
        dm.GETBoostType = BoostType.NONE;
        return dm;
    }

    [Fact]
    public void TitleLoadFillsTheTablesAndLookupsAnswerFromThem()
    {
        DataManager dm = LoadTables();

        Assert.Equal("#13000023", dm.GetText(13000023));
        TableWeapon weapon = dm.GetWeaponInfo(4010001, 2);
        Assert.Equal(2, weapon.level);
        Assert.Equal(60, weapon.damage1);
        Assert.Equal("#4010001", dm.GetWeaponTxtName(weapon.text1));
        StageInfo stage = dm.GetStageInfo(1, 1).Value;
        Assert.Equal(18000001, stage.StageID);
        Assert.Equal("image_gold", dm.GetClearRewardInfo(1, 1).iconName);
        Assert.Equal(7200005, dm.GetStarRewardInfo(1, 1, 2).id);
        Assert.Equal(1100, dm.GetMarketTableInfo(MarketProductType.product_001).krw);
        Assert.Equal(6, dm.GetMarketTablesInfo(MarketyType.Jewel).Length);
        Assert.Equal(30, dm.GetGachaTableInfo("booster_04").price1);
        Assert.Equal(1000, dm.GetGachaTableInfo("booster_01").price2);

        // A table saved to a file that does not exist yet is written whole.
        string saved = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".xml");
        // The table goes to a fresh temporary file. Counting its rows/row nodes after reading it
        // back shows the whole table was written. The file is deleted before the assert, so a
        // failed assert leaves no file behind.
        XMLReader.SaveXML(saved, XMLReader.LoadXML(TablePath.Table + "Table_GameEnding"));
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.Load(saved);
        System.IO.File.Delete(saved);
        Assert.Equal(2, doc.SelectNodes("rows/row").Count);
    }

    [Fact]
    public void StatPlusAWeaponLessTheSameWeaponIsTheBase()
    {
        DataManager dm = LoadTables();
        PCStat stat = dm.GETPCInfo(PlayerCharacterType.joun, 1);
        stat.Init();
        TableWeapon weapon = dm.GetWeaponInfo(4010001, 1);

        PCStat equipped = stat + weapon;
        Assert.Equal(stat.damage1 + weapon.damage1, equipped.damage1);
        Assert.Equal(stat.health + weapon.health, equipped.GetValue((int)PAPCStatType.HP));
        // The + and - operators must undo each other: removing the same weapon gives back a stat
        // equal to the base.
        Assert.Equal(stat, equipped - weapon);
    }

    [Fact]
    public void EquippedTotalAddsEachPartAndTheElementBonus()
    {
        DataManager dm = LoadTables();
        NetworkTableHelper helper = UnitySingleton<NetworkTableHelper>.instance;
        // The character's weapon_idx, armor_idx and card_idx point at the inven_idx values of the
        // three items below.
        helper.SetUserCharacterListReSize(new[] { new CUserCharList { char_id = "3010001", level = "1", weapon_idx = "1", armor_idx = "2", card_idx = "3", use_chk = "1" } });
        helper.SetUserInvenListReSize(new[]
        {
            new CUserInvenList { inven_idx = "1", inven_type = "10", item_id = "4010001", level = "1" },
            new CUserInvenList { inven_idx = "2", inven_type = "11", item_id = "5000001", level = "1" },
            new CUserInvenList { inven_idx = "3", inven_type = "12", item_id = "6000001", level = "1" },
        });
        // The pet list is emptied so that no pet adds to the total.
        Singleton<NetworkTableData>.instance.user_pet_list.Clear();
        Singleton<PlayerAccountManager>.instance.GETCharacterID = "3010001";

        PCStat total = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus;

        PCStat b = dm.GETPCInfo(PlayerCharacterType.joun, 1);
        TableWeapon w = dm.GetWeaponInfo(4010001, 1);
        TableArmor a = dm.GetArmorInfo(5000001, 1);
        TableSkillCard c = dm.GetSkillCardInfo(6000001, 1);
        Assert.Equal(ItemElementsType.Fire, UnitySingleton<EquipItemManager>.instance.GetElement());
        Assert.Equal(b.damage1 + w.damage1 + a.damage1 + c.damage1, total.damage1);
        // With the Fire element, the summed health is scaled by 1.1 and truncated; for example,
        // 200 becomes 220. Mana instead gets a flat 10.
        Assert.Equal((int)((b.health + w.health + a.health + c.health) * 1.1f), total.health);
        Assert.Equal(b.mana + w.mana + a.mana + c.mana + 10, total.mana);
        // Critical comes from the weapon and the card only; the base and the armor add nothing to
        // it.
        Assert.Equal(w.chritical + c.critical, total.Critical);
    }
}
