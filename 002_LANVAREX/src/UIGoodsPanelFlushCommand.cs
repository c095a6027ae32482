/*
 * Forwards execution to a UIGoodsPanel's UpdateExternalGoods, passing the action along when one is
 * given, and skips that call when no panel was supplied. In both cases it returns the base Command
 * result.
 */
using UnityEngine;
using System;
using LANVAREX;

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
            goodsPanel.UpdateExternalGoods(action);
        }
        
        return base.Excute(action);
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
