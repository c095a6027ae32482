/*
 * UI state that picks the playable character for the coming stage, then shows the map name panel
 * and starts loading all resources. Chapter 0 always uses joun. Other chapters take the character
 * from the in-use character code. On leave, it plays the panel's end event if the panel was
 * obtained.
 */
using UnityEngine;

public class UIMapNameState : UIStateBase {

    UIMapNamePanel mapNamePanel;
    
    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);

        // Chapter 0 forces joun regardless of any earlier selection.
        if(UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            if(Singleton<PlayerAccountManager>.instance.selectChar != LANVAREX.PlayerCharacterType.joun)
            {
                Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.joun;
            }
        }
        else
        {
            string useCharacterCode = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id;
            // Maps the in-use char_id to a character type; for example, 3020001 gives kuwan. A
            // code outside these four leaves selectChar as it was.
            switch (useCharacterCode)
            {
                case "3010001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.joun;
                    break;

                case "3020001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.kuwan;
                    break;

                case "3030001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.jangbi;
                    break;

                case "3040001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.chosun;
                    break;
            }        
        }

        // The panel is kept so OnLeave can play its end event. The as cast yields null if
        // ShowPanel returns another type.
        mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
        ResourcesLoad.instance.ResourcesLoadAll();
    }

    /// <summary>
    /// Repeats OnEnter's character choice, panel step and resource step. A change to the mapping
    /// has to be made in both places.
    /// </summary>
    void OnResponseObjects()
    {
        if (UnitySingleton<DataManager>.instance.Chapter == 0)
        {
            if (Singleton<PlayerAccountManager>.instance.selectChar != LANVAREX.PlayerCharacterType.joun)
            {
                Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.joun;
            }
        }
        else
        {
            string useCharacterCode = UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().char_id;
            switch (useCharacterCode)
            {
                case "3010001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.joun;
                    break;

                case "3020001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.kuwan;
                    break;

                case "3030001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.jangbi;
                    break;

                case "3040001": Singleton<PlayerAccountManager>.instance.selectChar = LANVAREX.PlayerCharacterType.chosun;
                    break;
            } 
        }
        mapNamePanel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.MAPNAME_PANEL, true) as UIMapNamePanel;
        ResourcesLoad.instance.ResourcesLoadAll();
    }

    public override void OnLeave(System.Action callback) {
        if (mapNamePanel != null)
        {
            mapNamePanel.PlayEndEvent();
        }

        base.OnLeave(callback);
    }
}
