/*
 * Root HUD panel that keeps its GameObject in a static field from Awake_Init, and when the panel
 * is destroyed also destroys that stored object if it is still set.
 */
using UnityEngine;

public class UIHUDRootPanel : UIPanelBase
{
    public static GameObject go;

    protected override void PopupClose (GameObject go)
    {   
    }

    public override void Awake_Init(){
        base.Awake_Init();
        go = gameObject;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (go != null) Destroy(go);
    }
}
