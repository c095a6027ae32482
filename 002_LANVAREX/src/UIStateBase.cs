using UnityEngine;

/// <summary>
/// A screen state of UIStateManager's FSM.
/// </summary>
public class UIStateBase : FSM.BaseState<UIStateManager>
{
    /// <summary>
    /// Destroys the given panel, if any, and unloads the assets nothing uses any more.
    /// </summary>
    protected void MomoryReset(UIPanelBase panel)
    {
        if (panel != null)
            Destroy(panel.gameObject);
        Resources.UnloadUnusedAssets();
    }
}
