/*
 * Command that reports whether a star grade, passed boxed as an int, equals the star grade of the
 * upgrade panel's source card; without a panel it returns false.
 */
using UnityEngine;
using LANVAREX;

public class CardUpgradePanelDesCardStarGradeCommand : Command
{
    UIInventoryCardUpgradePanel cardUpGradePanel;
    public CardUpgradePanelDesCardStarGradeCommand(UIInventoryCardUpgradePanel upgradeCardPanel)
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
			int gradeStar = (int)arg;
			if(cardUpGradePanel.invenItemSrc.GETItemGradeStarNumber == gradeStar)
			{
				return true;
			}
		}
		return false;
    }
}
