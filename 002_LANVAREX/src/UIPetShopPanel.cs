/*
 * Pet shop popup that creates its item slots once and fills them from the pet market table and the
 * user's pet list. ShowPetShop first hides the panel with alpha 0. On first use it spawns the
 * slots under the grid and waits for the grid's reposition callback before filling them; later
 * calls fill them at once. SetPetInfo gives each slot a buy, equip or equipped state, hides unused
 * slots, shifts the grid, resets the scroll bar and shows the panel. SetEquipAction later
 * refreshes only the equip state of the visible slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetShopPanel : UIPanelBase 
{
	/// <summary>
	/// Number of slots spawned. SetPetInfo indexes the slots by market row number.
	/// </summary>
	private const int maxShopItem = 4;

	public UIGrid petGrid;
	public UIScrollBar petScrollBar;
	public GameObject closeButton;

	private string petShopItemPath = LANVAREX.NGUIResourcesPath.NGUILobbyPanelPath + "LobbyPetShop_Item";
	private List<PetShopItem> petShopItemList = new List<PetShopItem>();
	/// <summary>
	/// Grid x position recorded on the first SetPetInfo. Because the offset is computed from this
	/// stored base, repeated calls do not keep moving the grid: a base of 100 gives 40 every time.
	/// </summary>
	private float? petGridBaseX = null;

	protected override void PopupClose(GameObject go)
	{}

	void OnEnable()
	{
		UIEventListener.Get (closeButton).onClick = CloseClicked;
	}

	public override void Init()
	{
		base.Init();
	}

	public void ShowPetShop()
	{
		// The panel stays invisible until SetPetInfo sets alpha back to 1 after the slots are
		// filled.
		GetComponent<UIPanel> ().alpha = 0.0f;

		if (petShopItemList != null && petShopItemList.Count > 0) {
			SetPetInfo ();
		} 
		else 
		{
			petShopItemList.Clear();
			for( int i = 0; i < maxShopItem; i++)
			{
				GameObject insObj = ResourceManager.instance.LoadPrefap(petShopItemPath, petGrid.gameObject, Vector3.zero, Vector3.zero);
				PetShopItem itemObj = insObj.GetComponent<PetShopItem>();
				// A slot is kept only if the prefab carries a PetShopItem, so the list can end up
				// shorter than maxShopItem.
				if(itemObj)
				{
					petShopItemList.Add(itemObj);
				}		
			}

			// The first fill waits for the grid to lay out the new slots. SetPetInfo clears this
			// callback afterwards.
			petGrid.onReposition = SortComplete;
			petGrid.repositionNow = true;
		}
	}

	private void SortComplete()
	{
		SetPetInfo ();
	}

	private void SetPetInfo(  )
	{
		LANVAREX.TableMarket[] tMarket         = DataManager.instance.GetMarketTablesInfo(LANVAREX.MarketyType.Pet);
		NetworkPacketProtocol.CPetList[] plist             = NetworkTableHelper.instance.GetUserPetList();
	
		for( int i = 0; i < tMarket.Length; i++)
		{
			petShopItemList[i].gameObject.SetActive(true);
			petShopItemList[i].SetItem(tMarket[i].product_code, tMarket[i].cash);
			// A slot counts as owned when its product code equals a pet_id in the user's list.
			// use_chk "1" gives EQUIPPED, any other value gives EQUIP, and the loop stops at the
			// first match.
			bool isHave = false;
			bool useChk = false;
			for( int j = 0; j < plist.Length; j++)
			{
				if(petShopItemList[i].GETProductCode == plist[j].pet_id)
				{
					isHave = true;
					petShopItemList[i].SetLevel(plist[j].level);
					if(plist[j].use_chk == "1")
					{
						useChk = true;
					}
					else
					{
						useChk = false;
					}
					break;
				}
			}

			if(isHave)
			{
				if(useChk)
				{
					petShopItemList[i].SetPetButtonType(LANVAREX.PetBuyType.EQUIPPED);
				}
				else
				{
					petShopItemList[i].SetPetButtonType(LANVAREX.PetBuyType.EQUIP);
				}
			}
			else
			{
				// Pets the user does not own show level "1", a buy button and the
				// NO_MAX_IMPOSSIBLE level button state.
				petShopItemList[i].SetLevel("1");
				petShopItemList[i].SetPetButtonType(LANVAREX.PetBuyType.BUY);
				petShopItemList[i].SetPetLevelButtonType( LANVAREX.PetLevelType.NO_MAX_IMPOSSIBLE );
			}
		}

		// Slots beyond the market rows are hidden. For example, with 3 market rows, slot index 3
		// is deactivated.
		for(int i = tMarket.Length; i< petShopItemList.Count; i++)
		{
			petShopItemList[i].gameObject.SetActive(false);
		}

		// The callback is cleared before this reposition so that it does not run SortComplete and
		// call SetPetInfo again in a loop.
		petGrid.onReposition = null;
		petGrid.repositionNow = true;

		if(petGrid != null)
		{
			// Places the grid 60 units left of its first position while keeping its y.
			if(!petGridBaseX.HasValue)
			{
				petGridBaseX = petGrid.transform.localPosition.x;
			}
			petGrid.transform.localPosition = Vector3.right * (petGridBaseX.Value - 60.0f) +  Vector3.up*petGrid.transform.localPosition.y;
		}

		if(petScrollBar != null)
		{
			// Scrolls the list back to its start each time the shop is filled.
			petScrollBar.value = 0.0f;
		}

		GetComponent<UIPanel> ().alpha = 1.0f;
	}

	private void CloseClicked(GameObject go)
	{
		// Only deactivates the panel, so the spawned slots are kept and reused by the next
		// ShowPetShop.
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Re-reads the user's pet list and updates only the button type of active slots. Levels are
	/// left alone, and slots with no matching pet keep their current state.
	/// </summary>
	public void SetEquipAction()
	{
		NetworkPacketProtocol.CPetList[] pLists = NetworkTableHelper.instance.GetUserPetList();
		for(int i = 0; i< petShopItemList.Count; i++)
		{
			if(petShopItemList[i].gameObject.activeSelf)
			{
				for( int j = 0; j < pLists.Length; j++)
				{
					if(petShopItemList[i].GETProductCode == pLists[j].pet_id)
					{
						if(pLists[j].use_chk == "1")
						{
							petShopItemList[i].SetPetButtonType(LANVAREX.PetBuyType.EQUIPPED);
						}
						else
						{
							petShopItemList[i].SetPetButtonType(LANVAREX.PetBuyType.EQUIP);
						}
						break;
					}
				}
			}
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
