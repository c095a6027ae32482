/// <summary>
/// Command that passes its arguments to the panel's ItemLevelUp when a panel was given, then
/// returns whatever the base Command.Excute returns.
/// </summary>
public class EquipPanelEquipLevelUpCommand : Command
{
    UIInventoryEquipInfoPanel equipInven;

    public EquipPanelEquipLevelUpCommand(UIInventoryEquipInfoPanel invenEquip)
    {
        if (invenEquip != null)
            equipInven = invenEquip;
    }

    public override bool Excute(params object[] args)
    {
        if (equipInven != null)
            equipInven.ItemLevelUp(args);

        return base.Excute(args);
    }
}
