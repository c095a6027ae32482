/*
 * Command that reports whether an inventory index, passed boxed as an int, equals the index of the
 * upgrade panel's source card; without a panel it returns false.
 */
using UnityEngine;
using LANVAREX;

public class CardUpgradePanelDesCardCommand : Command
{
    UIInventoryCardUpgradePanel cardUpGradePanel;
    public CardUpgradePanelDesCardCommand(UIInventoryCardUpgradePanel upgradeCardPanel)
    {
        if (upgradeCardPanel != null)
        {
            cardUpGradePanel = upgradeCardPanel;
        }
    }
    
    public override bool Excute(object arg)
    {
		if(cardUpGradePanel != null)
		{
			int invenIndex = (int)arg;
			if(cardUpGradePanel.invenItemSrc.GETItemIndex == invenIndex)
			{
				return true;
			}
		}
		return false;
    }
}
