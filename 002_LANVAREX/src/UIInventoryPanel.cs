using UnityEngine;
using InventoryType = LANVAREX.InventoryType;

/// <summary>
/// Re-runs the sort that matches the panel's current category filter; any other category does
/// nothing.
/// </summary>
public class InventorySortCommand : Command {
	UIInventoryPanel invenPanel;
	public InventorySortCommand(UIInventoryPanel panelInven) {
		if(panelInven != null) {
			invenPanel = panelInven;
		}
	}
    public override bool Excute() {
        InventorySort();
        return base.Excute();
    }

	/// <summary>
	/// The action runs before base.Excute; setting it to null first means base receives null.
	/// </summary>
	public override bool Excute(System.Action action) {
		InventorySort();
		if(action != null) {
			action();
			action = null;
		}
		return base.Excute(action);
	}

	private void InventorySort() {
		if(invenPanel != null) {
			#region More Magic Sort
			switch(invenPanel.GETSortInventoryState) {
				case InventoryType.ALL: {
						invenPanel.ExternalInventoryAllSort();
					}
					break;
				case InventoryType.WEAPON: {
						invenPanel.ExternalInventoryWeaponSort();
					}
					break;
				case InventoryType.ARMOR: {
						invenPanel.ExternalInventoryArmorSort();
					}
					break;
				case InventoryType.CARD: {
						invenPanel.ExternalInventoryCardSort();
					}
					break;
				case InventoryType.STUFF: {
						invenPanel.ExternalInventoryStuffSort();
					}
					break;
			}
			#endregion
		}
	}
}

public class InventoryCharacterInfoRevertCommand : Command {
	UIInventoryPanel invenPanel;
	public InventoryCharacterInfoRevertCommand(UIInventoryPanel panelInven) {
		if(panelInven != null) {
			invenPanel = panelInven;
		}
	}

	public override bool Excute() {
		if(invenPanel != null) {
			invenPanel.OpenCharacterPanel();
		}
		return base.Excute();
	}
}

public class InventoryItemRemoveCommand : Command {
	UIInventoryPanel invenPanel;
	public InventoryItemRemoveCommand(UIInventoryPanel panelInven) {
		if(panelInven != null) {
			invenPanel = panelInven;
		}
	}

	public override bool Excute(object arg) {
		invenPanel.ItemRemove((string)arg);
		return base.Excute(arg);
	}

	/// <summary>
	/// Uses the last string argument as the item key; with no string argument the key is empty.
	/// </summary>
	public override bool Excute(params object[] args) {
		string resultIDKey = string.Empty;
		for(int i = 0; i < args.Length; i++) {
			if(args[i] != null) {
				if(args[i] is string) {
					resultIDKey = args[i] as string;
				}
			}
		}
		invenPanel.ItemRemove(resultIDKey);
		return base.Excute(args);
	}
}

public class InventoryItemCommand : Command {
	UIInventoryPanel invenPanel;
	public InventoryItemCommand(UIInventoryPanel panelInven) {
		if(panelInven != null) {
			invenPanel = panelInven;
		}
	}

	/// <summary>
	/// Key pick-up is the same as in InventoryItemRemoveCommand; T is ignored.
	/// </summary>
	public override object Excute<T>(params object[] args) {
		string resultIDKey = string.Empty;
		for(int i = 0; i < args.Length; i++) {
			if(args[i] != null) {
				if(args[i] is string) {
					resultIDKey = args[i] as string;
				}
			}
		}
		InventoryItem resultItem = invenPanel.GetInventoryPanelItem(resultIDKey);
		return resultItem;
	}

	public override object Excute<T>() {
		return invenPanel.GetInventoryCount();
	}
}

// A second copy of UIGoodsPanelFlushCommand; the build keeps UIGoodsPanelFlushCommand.cs, the fuller one.
#if UIGOODSPANELFLUSHCOMMAND_COPY
/// <summary>
/// Registered by UIGoodsPanel; Excute refreshes the goods, and Excute&lt;T&gt; returns the panel's
/// GameObject.
/// </summary>
public class UIGoodsPanelFlushCommand : Command
{
	UIGoodsPanel resourcePanel;
	public UIGoodsPanelFlushCommand(UIGoodsPanel panelInvite)
    {
        if (panelInvite != null)
        {
			resourcePanel = panelInvite;
        }
    }

	public override bool Excute()
	{
		resourcePanel.UpdateExternalGoods();
		return base.Excute();
	}


    public override object Excute<T>()
    {
        return resourcePanel.gameObject;
    }
}
#endif
