/*
 * Command that returns the star grade of the upgrade panel's source card, boxed as an object, so
 * other code can read it through the command manager.
 */
using UnityEngine;
using LANVAREX;

public class CardUpgradePanelSrcCardStarGradeCommand : Command
{
    UIInventoryCardUpgradePanel cardUpGradePanel;
    public CardUpgradePanelSrcCardStarGradeCommand (UIInventoryCardUpgradePanel upgradeCardPanel)
    {
        if (upgradeCardPanel != null)
        {
            cardUpGradePanel = upgradeCardPanel;
        }
    }

    public override object Excute<T>()
    {
        int gradeStar = cardUpGradePanel.invenItemSrc.GETItemGradeStarNumber;
        return gradeStar;
    }
}
