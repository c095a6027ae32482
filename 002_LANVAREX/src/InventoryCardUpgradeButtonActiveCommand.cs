/*
 * Command whose Excute takes no arguments, calls the panel's ExternalCardUpgradeButtonActive and
 * returns true; a null constructor argument leaves the field unset.
 */
using UnityEngine;
using LANVAREX;

public class InventoryCardUpgradeButtonActiveCommand : Command
{
    UIInventoryEquipInfoPanel equipInven;

    public InventoryCardUpgradeButtonActiveCommand(UIInventoryEquipInfoPanel invenEquip)
    {
        if (invenEquip != null)
            equipInven = invenEquip;
    }

    public override bool Excute()
    {
        equipInven.ExternalCardUpgradeButtonActive();
        return true;
    }
}
