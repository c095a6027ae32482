/*
 * Fills the lobby nickname panel with the selected character's icon, the stored nickname, the
 * level and an experience bar. Awake_Init hands the panel to LobbyController. Each call to
 * SetNickNameInfo reads account, preference and table data again and writes it into the NGUI
 * widgets.
 */
using UnityEngine;
using LANVAREX;

public class UINickNamePanel : UIPanelBase {
    #region UI component

    public UISprite nickNameCharacterIcon;
    public UILabel  nickNameName;
    public UILabel nickNameLevel;
    public UISlider nickNameExpBar;

    #endregion

    public void SetNickNameInfo()
    {
        string selectIndex = Singleton<PlayerAccountManager>.instance.SelectIDName(Singleton<PlayerAccountManager>.instance.GETCharacterID).ToLower();
        nickNameCharacterIcon.spriteName = string.Format("icon_{0}_on",selectIndex);
        // The nickname is stored Base64-encoded and decoded as UTF-8, so a stored value that is
        // not valid Base64 makes Convert.FromBase64String throw FormatException.
        string name = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(CustomPlayerPrefs.GetStringData(NetworkDataKey.nick_name)));
        nickNameName.text = name;

        int level = Singleton<PlayerAccountManager>.instance.CharacterLevel;
        nickNameLevel.text = string.Format("Lv. {0}", level);

        float PcTotalEXP = UnitySingleton<DataManager>.instance.GETPCCumulativeExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, level);
        float totalEXPdelta = UnitySingleton<DataManager>.instance.GETPCNextExp(UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id, level);
        // The bar shows the part of this level's span already earned. With cumulative 1000, span
        // 200 and character exp 900, currentEXP is 100, currentEXPDelta is 100 and the bar reads
        // 0.5.
        float currentEXP = PcTotalEXP - Singleton<PlayerAccountManager>.instance.GETCharacterExp;
        float currentEXPDelta = totalEXPdelta - currentEXP;
        float rest = currentEXPDelta / totalEXPdelta;
        nickNameExpBar.value = rest;
    }

    public override void Awake_Init ()
    {
        base.Awake_Init ();
        Singleton<LobbyController>.instance.SetNickNamePanelCache(this);
    }

    public override void Init ()
    {
        base.Init ();
    }

    public override void OnDestroy ()
    {
        base.OnDestroy ();
    }
}
