/*
 * UI state that loads GameScene. Once the scene is loaded, it starts loading all resources and
 * shows the loading panel, which is hidden on leave.
 */
using UnityEngine;

public class UILoadingState : UIStateBase 
{
    public override void OnEnter(System.Action callback) 
    {
        base.OnEnter(callback);
        SceneLoad("GameScene");
    }

    void SceneLoad(string sceneName) 
    {
        // ResourceLoad runs inside the LoadLevel callback rather than straight away.
        UnitySingleton<UtilManager>.instance.LoadLevel(sceneName, () =>
        {
            ResourceLoad();
        });
    }

    void ResourceLoad() 
    {
        ResourcesLoad.instance.ResourcesLoadAll();
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LOADING_PANEL, true);
    }

    public override void OnLeave(System.Action callback) {

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.LOADING_PANEL);
        base.OnLeave(callback);
    }
}
