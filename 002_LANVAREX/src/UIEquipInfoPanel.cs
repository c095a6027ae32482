/*
 * Builds and shows a popup listing weapons or armor, each row giving base stats, a before/after
 * comparison against the player's current totals, and an element or armor effect line. Enabling
 * the panel hides it (alpha 0) and shows the small loading panel; a SetItemList overload then
 * spawns one row prefab per table entry under itemGrid and hands SubPanelComplete to the sub-panel
 * controller. When that callback fires, Complete runs half a second later, hides the loading panel
 * and makes this panel visible. So a SetItemList call must follow enabling, or the panel stays
 * transparent behind the loading overlay.
 */
using UnityEngine;
using System;
using LANVAREX;
public class UIEquipInfoPanel : UIPanelBase
{
	public GameObject closeButton;
	public UISprite itemIcon;
	public UISprite itemIconGrade;
	public UISprite itemStarIcon;
	public UILabel itemName;
	public Transform itemGrid;
	public UISubPanelController subPanelController;
	protected override void PopupClose (GameObject go)
	{
	   
	}
     
    /// <summary>
    /// Keeps the panel invisible until the list is built; Complete restores alpha 1.
    /// </summary>
    void OnEnable(){
		gameObject.GetComponent<UIPanel> ().alpha=0;
		UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL,false);
	}

	public override void Awake_Init ()
	{
		base.Awake_Init ();
		UIEventListener.Get (closeButton).onClick = CloseButtonClicked;
	}

	public override void Init ()
	{
		base.Init ();
	}
	void CloseButtonClicked(GameObject go){
		// Reduces the screen size to its simplest ratio, e.g. 1024x768 has GCD 256 and gives 4:3;
		// each outcome hides this panel through UIManager.
		int gcd=MathHelper.GCD(Screen.width,Screen.height);
		int width=Screen.width/gcd;
		int height=Screen.height/gcd;
		if((width==4&&height==3)||(width==3&&height==2)){
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.EQUIP_INFO_PANEL);
		}else{
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.EQUIP_INFO_PANEL);
		}
	}

	/// <summary>
	/// Copies the given name and sprite names straight onto the header widgets, with no checks on
	/// empty names.
	/// </summary>
	public void SetItem(string equipName,string equipIconName,string equipIconGradeName,string equipIconStarGrade)
	{
		itemName.text=equipName;
		itemIcon.spriteName=equipIconName;
		itemIconGrade.spriteName=equipIconGradeName;
		itemStarIcon.spriteName=equipIconStarGrade;
	}
	/// <summary>
	/// Each table entry gets one row prefab, placed 60 units below the previous one; a row whose
	/// prefab fails to load is skipped and does not move later rows up.
	/// </summary>
	public void SetItemList(TableWeapon[] weaponTable){
		float localY=0;
		for(int i=0;i<weaponTable.Length;i++){
			GameObject go= UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUILobbyPanelPath+"EquipInfo_Item" ,itemGrid.gameObject);
			if(go){
				go.transform.localPosition=Vector3.up*localY;
				UIEquipInfoPanelItem ui=go.GetComponent<UIEquipInfoPanelItem>();
				if(ui){
					// Base stats section; the text for id 35 is used as a format string that takes
					// health, mana and critical as its three arguments.
					string basic="\n\n"+string.Format(UnitySingleton<DataManager>.instance.GetText(34),weaponTable[i].damage1)
									+"\n\n"+string.Format(UnitySingleton<DataManager>.instance.GetText(35)+"\n\n",
														  weaponTable[i].health,weaponTable[i].mana,weaponTable[i].chritical);
					
					string effect=UnitySingleton<DataManager>.instance.GetText(13001473);
					// allStatus is the player's full status with the equipped weapon taken out by
					// PCStat's operator; allStatus2 adds the candidate weapon back in for the
					// element bonus below.
					PCStat allStatus = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus-UnitySingleton<EquipItemManager>.instance.GetEquipingWeapon();
					PCStat allStatus2= allStatus+weaponTable[i];
					// A is the current total and B the total with this weapon instead. For
					// example, if allStatus.damage1 is 70 and the candidate has 45, B is 115;
					// against A of 100 it shows as [f36128]115▲[-], a lower B uses [2181db] with
					// ▼, and an equal B is printed plain.
					int A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.damage1;
					int B=allStatus.damage1+weaponTable[i].damage1;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001462)+" : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001463) + " : {1}\n",
																		  A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.health;
					B=allStatus.health+weaponTable[i].health;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001464) +" : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001465)+" : {1}\n",
																		  A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.mana;
					B=allStatus.mana+weaponTable[i].mana;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001466) + " : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001467) + " : {1}\n",
																		  A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					// The current total is read from the Critical field but the weapon adds its
					// chritical field.
					A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.Critical;
					B=allStatus.Critical+weaponTable[i].chritical;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001468) + " : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001469)+" : {1}\n\n", 
					                                      A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					string effectCalc=UnitySingleton<DataManager>.instance.GetText(13001470);
					ItemElementsType eType = UnitySingleton<EquipItemManager>.instance.GetElement(weaponTable[i].type);
					// bonusHealth is the extra 10% of the health total with this weapon, truncated
					// to int; a health of 250 gives 275 - 250 = 25.
					int health=allStatus2.health, bonusHealth=(int)(allStatus2.health*1.1f);
					bonusHealth-=health;
					// Every element fills the same text-13001471 template with an element name and
					// two effect strings; Wind uses two fixed values of 10 instead of bonusHealth,
					// and None appends a single text instead.
					switch(eType){
						case ItemElementsType.Fire:
							effectCalc+= string.Format(UnitySingleton<DataManager>.instance.GetText(13001471),
							                           UnitySingleton<DataManager>.instance.GetText(13001474),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001479),bonusHealth),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001480),10));
							break;
						case ItemElementsType.Ice:
							effectCalc+= string.Format(UnitySingleton<DataManager>.instance.GetText(13001471),
													   UnitySingleton<DataManager>.instance.GetText(13001478),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001479),bonusHealth),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001481),10));
							break;
						case ItemElementsType.Lightning:
							effectCalc+= string.Format(UnitySingleton<DataManager>.instance.GetText(13001471),
													   UnitySingleton<DataManager>.instance.GetText(13001475),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001479),bonusHealth),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001482),10));
							break;
						case ItemElementsType.Wind:
							effectCalc+= string.Format(UnitySingleton<DataManager>.instance.GetText(13001471),
													   UnitySingleton<DataManager>.instance.GetText(13001476),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001480),10),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001482),10));
							break;
						case ItemElementsType.Earth:
							effectCalc+= string.Format(UnitySingleton<DataManager>.instance.GetText(13001471),
													   UnitySingleton<DataManager>.instance.GetText(13001477),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001479),bonusHealth),
													   string.Format(UnitySingleton<DataManager>.instance.GetText(13001481),10));
							break;
						case ItemElementsType.None:
							effectCalc+= UnitySingleton<DataManager>.instance.GetText(13001483);
							break;
					}
					String name=UnitySingleton<DataManager>.instance.GetWeaponTxtName(weaponTable[i].text1);
					string desc=basic+effect+effectCalc;
					// The row receives the weapon name, a formatted making probability looked up
					// by weapon id, and the assembled description.
					ui.SetEquipItem(name,string.Format(UnitySingleton<DataManager>.instance.GetText(13001502),UnitySingleton<DataManager>.instance.GetWeaponProbability(weaponTable[i].id).makingProbability),desc);
				}
				localY-=60f;
			}
		}
		subPanelController.ExternalSetPanelOne ();
		subPanelController.ExternalSetPanel (SubPanelComplete);
	}
	/// <summary>
	/// Same row layout as the weapon overload, but with only damage, health and mana compared and
	/// no critical line.
	/// </summary>
	public void SetItemList(TableArmor[] armorTable)
    {
		float localY = 0;
		for (int i = 0; i < armorTable.Length; i++)
		{
			GameObject go = UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUILobbyPanelPath + "EquipInfo_Item", itemGrid.gameObject);
			if (go)
			{
				go.transform.localPosition = Vector3.up * localY;
				UIEquipInfoPanelItem ui = go.GetComponent<UIEquipInfoPanelItem>();
				if (ui)
				{
					string basic = "\n\n" + string.Format(UnitySingleton<DataManager>.instance.GetText(36) + "\n\n",
									armorTable[i].damage1, armorTable[i].health, armorTable[i].mana);

					string effect = UnitySingleton<DataManager>.instance.GetText(13001473);
					PCStat allStatus = Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus-UnitySingleton<EquipItemManager>.instance.GetEquipingArmor();
					PCStat allStatus2= allStatus+armorTable[i];
					int A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.damage1;
					int B=allStatus.damage1+armorTable[i].damage1;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001462)+" : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001463) + " : {1}\n",
					                                                      A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.health;
					B=allStatus.health+armorTable[i].health;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001464) +" : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001465)+" : {1}\n",
					                                                      A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					A=Singleton<PlayerAccountManager>.instance.GetPlayerAllStatus.mana;
					B=allStatus.mana+armorTable[i].mana;
					effect+=string.Format(UnitySingleton<DataManager>.instance.GetText(13001466) + " : {0} / "+UnitySingleton<DataManager>.instance.GetText(13001467) + " : {1}\n\n",
					                                                      A,A>B?"[2181db]"+B+"▼[-]":A==B?B.ToString():"[f36128]"+B+"▲[-]");//장착전/장착후
					string effectCalc=UnitySingleton<DataManager>.instance.GetText(13001472);
					//Skill effect
					UnitySingleton<EquipItemManager>.instance.SetDisplayArmorEffect(allStatus2 ,armorTable[i],ref effectCalc);

					String name = UnitySingleton<DataManager>.instance.GetArmorTxtName(armorTable[i].text1);
					string desc = basic + effect + effectCalc;
					ui.SetEquipItem(name, string.Format(UnitySingleton<DataManager>.instance.GetText(13001502), UnitySingleton<DataManager>.instance.GetArmorProbability(armorTable[i].id).makingProbability), desc);
				}
				localY -= 60f;
			}
		}
		// The sub-panel controller calls SubPanelComplete back, which starts the reveal.
		subPanelController.ExternalSetPanelOne();
		subPanelController.ExternalSetPanel(SubPanelComplete);
    }

	/// <summary>
	/// Restarts the 0.5 second timer on each call, so repeated callbacks lead to a single Complete.
	/// </summary>
	void SubPanelComplete(){
		if (IsInvoking("Complete")) {
			CancelInvoke("Complete");
		}
		Invoke ("Complete", 0.5f);
	}

	/// <summary>
	/// Ends the loading state begun in OnEnable and makes the panel visible.
	/// </summary>
	void Complete() {
			UnitySingleton<UIManager>.instance.LoadingPanelHide();
			gameObject.GetComponent<UIPanel> ().alpha = 1.0f;
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
