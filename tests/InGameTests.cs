/*
 * Runs in-game rules on a fresh scene with a player. The pause panel stops time and gives it back
 * after a countdown. Pickups restore health or mana, capped at the maximum. The white tiger heals
 * on its super attacks, and the red bird revives the player once. Poison takes health per tick
 * without killing. Tutorial save points outlast a reload. NewPlayer gives each test the same
 * starting player, and later tests add only the objects they need.
 */
using LANVAREX;
using NetworkPacketProtocol;
using UnityEngine;
using Xunit;

public class InGameTests
{
    // A fresh scene with a player (body and weapon sprites) at health 50/100 and mana 0/100.
    static PCBehavior NewPlayer()
    {
        PlayerLoop.Reset();
        // A reset is not relied on to restore the time scale, which the pause test drives to 0.
        Time.timeScale = 1f;
        GameObject go = new GameObject("joun");
        go.AddComponent<tk2dSprite>();
        GameObject weapon = new GameObject("Weapon");
        weapon.AddComponent<tk2dSprite>();
        weapon.transform.parent = go.transform;
        PCBehavior player = go.AddComponent<PCBehavior>();
        player.GETStatInfo.SetStat(100, 100, 10);
        player.GETStatInfo.health = 50;
        return player;
    }

    [Fact]
    public void PausePanelStopsTimeAndGivesItBackAfterItsCountdown()
    {
        PCBehavior player = NewPlayer();
        player.GETStatInfo.SetStat(100, 100, 10);
        CustomPlayerPrefs.SetIntData(TutorialKey.TutorialAllClear, 1);
        UnitySingleton<DataManager>.instance.Chapter = 1;
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAINGAME_PANEL, false);
        // Two frames let the shown panel finish its start-up before its pause panel is looked up.
        PlayerLoop.Run(2);
        UIGamePausePanel pause = UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel;

        UICamera.Tap(pause.pauseButton.gameObject);
        Assert.Equal(0f, Time.timeScale);
        UICamera.Tap(pause.rePlayButton);
        // The countdown runs while timeScale is 0, so it counts real frame time. After 60 frames
        // of 1/30 s (2 s) the game is still paused. After 40 more (about 3.3 s in all) time is
        // back at 1.
        PlayerLoop.Run(60, 1 / 30f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.IsPaused);
        PlayerLoop.Run(40, 1 / 30f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.IsPaused);
    }

    [Fact]
    public void PickedUpItemRestoresHealthOrManaByItsValue()
    {
        PCBehavior player = NewPlayer();
        ItemManager items = UnitySingleton<ItemManager>.instance;

        items.AcquisitionItem(InGameItemType.RecoveryHP, 30);
        items.AcquisitionItem(InGameItemType.RecoverySP, 20);
        // 50 + 30 = 80 health and 0 + 20 = 20 mana. A further 30 would make 110 health, which is
        // capped at the maximum of 100.
        Assert.Equal(80, player.GETStatInfo.GetHealth);
        Assert.Equal(20, player.GETStatInfo.GetMANA);
        items.AcquisitionItem(InGameItemType.RecoveryHP, 30);
        Assert.Equal(100, player.GETStatInfo.GetHealth);
    }

    [Fact]
    public void WhiteTigerHealsThePlayerOnEverySuperAttack()
    {
        PCBehavior player = NewPlayer();
        Assert.NotEmpty(UnitySingleton<DataManager>.instance.GETPetStatTable);
        Singleton<NetworkTableData>.instance.user_pet_list.Clear();
        Singleton<NetworkTableData>.instance.user_pet_list.Add(new CPetList { pet_id = "P01", level = "1", use_chk = "1" });
        GameObject go = new GameObject("Tiger");
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dSpriteAnimator>().Library = go.AddComponent<tk2dSpriteAnimation>();
        go.AddComponent<TweenPosition>();
        PetWhiteTigerBehavior tiger = go.AddComponent<PetWhiteTigerBehavior>();
        tiger.superAttackTimes = 2;
        PlayerLoop.Frame(1 / 30f);
        tiger.Play();

        // Two plain attacks, 3 s apart (the pet's attack delay), each followed by a 0.5 s return.
        PlayerLoop.Run(6 * 30, 1 / 30f);
        Assert.Equal(50, player.GETStatInfo.GetHealth);
        // With superAttackTimes = 2, the attack after the two plain ones heals 30 (50 to 80), and
        // mana rises from 0 to 30.
        PlayerLoop.Run(2 * 30, 1 / 30f);
        Assert.Equal(80, player.GETStatInfo.GetHealth);
        Assert.Equal(30, player.GETStatInfo.GetMANA);
        // Health is put back to 50 so the next cycle's heal shows again as 80. This proves the
        // count of plain attacks starts over.
        player.GETStatInfo.health = 50;
        PlayerLoop.Run(6 * 30, 1 / 30f);
        Assert.Equal(50, player.GETStatInfo.GetHealth);
        PlayerLoop.Run(2 * 30, 1 / 30f);
        Assert.Equal(80, player.GETStatInfo.GetHealth);
    }

    [Fact]
    public void RedBirdRevivesThePlayerOnceBeforeADefeat()
    {
        PCBehavior player = NewPlayer();
        Singleton<NetworkTableData>.instance.user_pet_list.Clear();
        Singleton<NetworkTableData>.instance.user_pet_list.Add(new CPetList { pet_id = "P03", level = "1", use_chk = "1" });
        Object.Instantiate(Resources.Load(TK2DResourcesPath.CharacterPath + "Pet/P03"));
        PlayerLoop.Run(2);
        // Flow speed is set to 1 after the bird is in place, so the 0 seen after the hit comes
        // from the defeat alone.
        FlowSpeed.flowSpeedMultiple = 1f;

        // A 100-point hit on 50 health kills the player.
        player.TakeDamaged(100);
        Assert.True(player.DieConfirm());
        // The run stands still while the player is down, and runs on once the bird has revived him.
        Assert.Equal(0f, FlowSpeed.flowSpeedMultiple);
        // 300 frames later the bird has revived the player at full health, the run moves again and
        // no result is set.
        PlayerLoop.Run(10 * 30);
        Assert.Equal(100, player.GETStatInfo.GetHealth);
        Assert.Equal(1f, FlowSpeed.flowSpeedMultiple);
        Assert.Equal(GameResult.None, UnitySingleton<InGamePlayManager>.instance.GETGameResult);
        PlayerLoop.Run(30);
        // A second fatal hit finds no revive left, so the run fails.
        player.TakeDamaged(100);
        Assert.Equal(GameResult.Fail, UnitySingleton<InGamePlayManager>.instance.GETGameResult);
    }

    [Fact]
    public void PoisonTakesHealthEachTickAndNeverKills()
    {
        PCBehavior player = NewPlayer();
        GameObject go = new GameObject("Poison");
        go.AddComponent<tk2dSprite>();
        PoisonEffect poison = go.AddComponent<PoisonEffect>();
        poison.dotDamage = 20;

        poison.ShowEffect();
        // The first 0.1 s frame already takes 20 (50 to 30). Ten more 0.1 s frames take only one
        // more tick (to 10).
        PlayerLoop.Frame(0.1f);
        Assert.Equal(30, player.GETStatInfo.GetHealth);
        PlayerLoop.Run(10, 0.1f);
        Assert.Equal(10, player.GETStatInfo.GetHealth);
        PlayerLoop.Run(10, 0.1f);
        Assert.Equal(100, player.GETStatInfo.GetHealth);
        Assert.False(go.activeSelf);
        // The tick that would take the last 10 health leaves the player alive, and the effect
        // object is deactivated.
        Assert.False(player.DieConfirm());
    }

    [Fact]
    public void TutorialSavePointSurvivesAReloadOfTheSettings()
    {
        PlayerLoop.Reset();
        UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(TutorialKey.Act01_TutorialGameComplete, true);
        UnitySingleton<TutorialSavePointController>.instance.SetSavePoint(TutorialKey.TutorialLatestPlayTextID, 7);

        // The second reset drops in-memory state, so the save points are read back from storage. A
        // key never set reads false.
        PlayerLoop.Reset();
        Assert.True(UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act01_TutorialGameComplete));
        Assert.Equal(7, UnitySingleton<TutorialSavePointController>.instance.GetSavePointInt(TutorialKey.TutorialLatestPlayTextID));
        Assert.False(UnitySingleton<TutorialSavePointController>.instance.GetSavePointBool(TutorialKey.Act02_TutorialGameComplete));
    }
}
