using UnityEngine;
using System;
using LANVAREX;

/// <summary>
/// Command that forwards an external refresh to a goods panel; a null panel makes it a no-op apart
/// from the base call.
/// </summary>
public class UIGoodsPanelFlushCommand : Command 
{
    private UIGoodsPanel goodsPanel = null;

    public UIGoodsPanelFlushCommand(UIGoodsPanel panelGoods)
    {
        goodsPanel = panelGoods;
    }

    public override bool Excute(Action action)
    {
        if(goodsPanel != null)
        {
            // The action is passed through so the caller's callback runs after the currency
            // display updates.
            goodsPanel.UpdateExternalGoods(action);
        }
        
        // The panel runs the action once the goods are in, so the base is not handed it again.
        return base.Excute();
    }

    public override bool Excute()
    {
        if (goodsPanel != null)
        {
            goodsPanel.UpdateExternalGoods();
        }

        return base.Excute();
    }
}
