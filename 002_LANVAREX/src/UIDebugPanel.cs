/*
 * Debug panel that forwards text to an assigned ChatInput; its other overrides only call the base,
 * and PopupClose is left empty.
 */
using UnityEngine;
using LANVAREX;

public class UIDebugPanel : UIPanelBase {
    public ChatInput chatInputGo;

    protected override void PopupClose(GameObject go)
    {

    }

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }

    public void AddText(string text)
    {
        chatInputGo.AddText(text);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
