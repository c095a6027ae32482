/*
 * Debug panel that pauses the game while open. Confirming a nonzero level stores it in
 * CustomPlayerPrefs with a flag, then unpauses and destroys the panel. The close button unpauses
 * and destroys without saving. The empty PopupClose override means only these two buttons leave
 * the panel.
 */
using UnityEngine;
using System;

public class UICheatPanel : UIPanelBase
{
    public GameObject close;
    public GameObject levelOk;
    public UILabel levelText;

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();

        // A timeScale of 0 freezes time-scaled updates until one of the two buttons sets it back
        // to 1.
        Time.timeScale = 0;
        UIEventListener.Get( close ).onClick = ClosePanel;

        UIEventListener.Get( levelOk ).onClick = LevelUpOk;
    }

    public void ClosePanel( GameObject go )
    {
        Time.timeScale = 1;
        if ( gameObject != null )
        {
            Destroy( gameObject );
        }
    }

    public void LevelUpOk( GameObject go )
    {
        // Convert.ToInt32 throws FormatException on non-numeric text. An entry of 0 returns early
        // and leaves the panel open and paused.
        int checkLevel = Convert.ToInt32( levelText.text );

        if ( checkLevel == 0 )
        {
            return;
        }

        CustomPlayerPrefs.SetBool( LANVAREX.DataKey.DebugLevelUpUse, true );
        CustomPlayerPrefs.SetIntData( LANVAREX.DataKey.DebugNeedLevel, checkLevel );

        Time.timeScale = 1;
        if ( gameObject != null )
        {
            Destroy( gameObject );
        }
    }

    protected override void PopupClose( GameObject go )
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
