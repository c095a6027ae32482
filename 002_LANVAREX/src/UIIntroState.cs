/*
 * UI state that loads the intro tables, starts the intro panel found in the scene, and hides the
 * loading panel.
 */
using UnityEngine;

public class UIIntroState : UIStateBase {

    UIIntroPanel introPanel;
    
    public override void OnEnter(System.Action callback) {
        base.OnEnter(callback);

        // Called before IntroPanelAction, so the tables are requested before the panel starts.
        UnitySingleton<DataManager>.instance.TableLoadFromIntro();

        IntroPanelAction();
    }

    void OnResponseResource()
    {
        IntroPanelAction();
    }

    void IntroPanelAction()
    {
        // Looked up by object name. If the object is absent, only the loading panel is hidden.
        GameObject introPanelGO = GameObject.Find("UIIntroPanel");
        if (introPanelGO)
        {
            introPanel = introPanelGO.GetComponent<UIIntroPanel>();
            if (introPanel)
            {
                introPanel.StartAction();
            }
        }
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
    }

    public override void OnLeave(System.Action callback) {

        UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.INTRO_PANEL);
        base.OnLeave(callback);
    }
}
