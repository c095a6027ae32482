/*
 * Keeps a registry from UI_PANEL values to NGUI prefab resource paths and turns those entries into
 * panel instances parented under the UI camera. ShowPanel first re-resolves the root and camera
 * with CheckUIRoot, optionally prunes the tracking table with HideAllPanel, and then calls
 * LoadPanel, which instantiates the prefab and records its UIPanelBase script in activePanel.
 * HidePanel(UI_PANEL) calls AnimationEndSuccess on the tracked script and drops the entry. The
 * name-based lookups (PanelActiveSelf, GetActivePanel, GetDisablePanel, the parameterless
 * HidePanel) skip activePanel and scan the camera's direct children for a name derived from the
 * registered path. Most members need the camera, so CheckUIRoot must have run before they are
 * used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;
using System.Linq.Expressions;

/// <summary>
/// UI 관리 매니저.
/// </summary>
public class UIManager : UnitySingleton<UIManager>
{
    /// <summary>
    /// Filled once by AddPanel; every lookup through the indexer (GETPanelName, LoadPanel,
    /// PanelActiveSelf, GetActivePanel, GetDisablePanel) throws KeyNotFoundException for a panel
    /// that was never registered.
    /// </summary>
    private Dictionary<UI_PANEL, string> panelTable = new Dictionary<UI_PANEL, string>();

    /// <summary>
    /// Both fields are reassigned by CheckUIRoot on every ShowPanel, so values set in the inspector
    /// are replaced by whatever object GameObject.Find locates.
    /// </summary>
    public GameObject	    UIRootObject;
    public GameObject		UICamera;
    /// <summary>
    /// 현재 활성화 되어 있는 패널들의 스크립트 임시 보관처.
    /// </summary>
    private Dictionary<UI_PANEL,UIPanelBase>			activePanel = new Dictionary<UI_PANEL,UIPanelBase>();

    #region UI Root Command

    public Camera GETCaemra
    {
        get
        {
            // Either field being null re-runs CheckUIRoot, which finds or loads the root and then
            // assigns both fields before the camera component is read.
            if (UIRootObject == null || UICamera == null)
            {
                CheckUIRoot();
            }
            // Returns the cachedCamera of NGUI's UICamera component, not the plain Camera
            // component that GetUICamera returns.
            return this.UICamera.GetComponent<UICamera>().cachedCamera;
        }
    }
    #endregion
    /// <summary>
    /// 최초 초기.
    /// </summary>
    protected override void AwakeInit()
    {
        base.AwakeInit();
        if (activePanel == null)
        {
            activePanel = new Dictionary<UI_PANEL, UIPanelBase>();
        }
        // The table must be filled before the ShowPanel call below, because ShowPanel ignores any
        // panel it has not registered.
        AddPanel();
		
            UIPanelBase newPanel = null;

            // Only a stored value of 0 leads into this branch, and that includes the case where no
            // value was ever saved if the helper returns 0 for a missing key.
            int ResourceByTier = CustomPlayerPrefs.GetIntData("BottomSpriteSize");
            if (ResourceByTier == 0)
            {
                // ShowPanel uses its default hideAllPanel=true here, so the tracking table is
                // pruned before the notice panel is created.
                newPanel = ShowPanel(UI_PANEL.NOTICE_PANEL);
                if (newPanel)
                {
                    newPanel.GetComponent<UINoticePanel>().OnlyOnceInitialize();
                }

                // Hiding straight after OnlyOnceInitialize calls AnimationEndSuccess and removes
                // the entry from activePanel, while the instance stays under the camera.
                HidePanel(UI_PANEL.NOTICE_PANEL);
            }          

        

    }

    /// <summary>
    /// 초기 init.
    /// </summary>
    protected override void Init()
    {
        base.Init();
    }

    private void AddPanel()
    {
        // The early return stops a second call from re-adding keys, which Dictionary.Add would
        // reject with an ArgumentException.
        if (panelTable.Count > 0 && panelTable != null)
        {
            return;
        }
        #region INGAME		
        // Each key may appear only once, but two keys can share one path: EQUIPINFO_PANEL and
        // EQUIP_INFO_PANEL both point to "UIEquipInfoPanel".
        panelTable.Add(UI_PANEL.BOSSAPPEAR_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIBossAppearPanel");
        panelTable.Add(UI_PANEL.BOSSDIALOG_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIBossDialogPanel");
        panelTable.Add(UI_PANEL.GAME_ENDING_0510_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIGameEnding0510Panel");
        panelTable.Add(UI_PANEL.GAME_ENDING_1010_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIGameEnding1010Panel");
        panelTable.Add(UI_PANEL.DAMAGED_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIDamagedDisplayPanel");
        panelTable.Add(UI_PANEL.MAINGAME_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIMainGamePanel");
						
		panelTable.Add(UI_PANEL.MAINGAME_PAUSE_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIMainGamePausePanel");
		panelTable.Add(UI_PANEL.MAPNAMEEND_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIMapNameEndPanel");
		panelTable.Add(UI_PANEL.MAPNAME_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIMapNamePanel");
        panelTable.Add(UI_PANEL.SUPERATTACK_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UISCutInPanel");
		panelTable.Add(UI_PANEL.WARNING_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIWarningPanel");
        panelTable.Add(UI_PANEL.WAVE_PANEL, NGUIResourcesPath.NGUIInGamePanelPath + "UIWavePanel");
		panelTable.Add(UI_PANEL.RESULT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIGameResultPanel");
        #endregion INGAME

        #region LOBBY
		panelTable.Add(UI_PANEL.INVENTORY_POPUP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIInventoryPopupPanel");
		panelTable.Add(UI_PANEL.UPGRADE_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIInventoryUpGradePanel");
        panelTable.Add(UI_PANEL.ATTENDANCE_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIAttendancePanel");
        panelTable.Add(UI_PANEL.LOBBY_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UILobbyPanel_New");
		panelTable.Add(UI_PANEL.EQUIPPICK_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipItemPickPanel");
		panelTable.Add (UI_PANEL.CARDPICKRESUTL_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICardPickResultPanel");
		panelTable.Add (UI_PANEL.CARDUPGRADE_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICardUpgradePanel");
		panelTable.Add(UI_PANEL.EQUOPPICKRESULT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipItemPickResultPanel");
        panelTable.Add(UI_PANEL.CHARACTERSHOP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIBuyCharacterPanel");
        panelTable.Add(UI_PANEL.CHARACTERINFO_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIBuyCharacterInfoPanel");
        panelTable.Add(UI_PANEL.CHARACTERLEVELUP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICharacterLevelUpPanel");
		panelTable.Add (UI_PANEL.CARDINFO_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICardInfoPanel");
		panelTable.Add (UI_PANEL.EQUIPINFO_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipInfoPanel");
        panelTable.Add(UI_PANEL.SKILLINFO_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UISkillInfoPanel");
        panelTable.Add(UI_PANEL.OPTION_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIOptionPanel");
        panelTable.Add(UI_PANEL.QUEST_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIQuestPanel");
		panelTable.Add(UI_PANEL.INVENTORY_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIInventoryPanel");
        panelTable.Add(UI_PANEL.POSTBOX_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIPostBoxPanel");
        panelTable.Add(UI_PANEL.CREATE_EQUIP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICreateEquipmentPanel");
		panelTable.Add(UI_PANEL.CREATE_EQUIP_POPUP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICreateEquipmentPopupPanel");
		panelTable.Add(UI_PANEL.CREATE_EQUIP_EVENT_PANLL, NGUIResourcesPath.NGUILobbyPanelPath + "UICreateEquipmentEventPanel");       
		panelTable.Add (UI_PANEL.PICK_RESULT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipItemPickInfoPanel");
        panelTable.Add(UI_PANEL.FRIEND_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIFriendPanel");

        panelTable.Add(UI_PANEL.CASH_SHOP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICashShopPanel");
        panelTable.Add(UI_PANEL.CHARACTER_BOOSTER_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICharacterBoosterPanel");     

        //이펙토리얼 바뀐 스테이지 선택
        panelTable.Add(UI_PANEL.STAGESELECT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectPanel");

        panelTable.Add(UI_PANEL.STAGESELECT_BOOSTER_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectBoosterPanel");
		panelTable.Add(UI_PANEL.STAGESELECT_DISPLAY_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectDisplayPanel");
		panelTable.Add(UI_PANEL.STAGESELECT_INFINITY_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectInfinityPanel");
		panelTable.Add(UI_PANEL.STAGESELECT_NORMAL_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectNormalPanel");
        panelTable.Add(UI_PANEL.STAGESELECT_EVENT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectEventPanel");
		panelTable.Add(UI_PANEL.STAGESELECT_BOSS_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIStageSelectBossPanel");

		panelTable.Add (UI_PANEL.GOODS_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIGoodsPanel");
		panelTable.Add (UI_PANEL.NICK_NAME_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UINickNamePanel");
		panelTable.Add (UI_PANEL.DEVICE_CHANGE_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIPhoneChangePanel");
        panelTable.Add (UI_PANEL.CREDIT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UICreditPanel");

        panelTable.Add(UI_PANEL.FACEBOOK_CONNECT_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIFacebookPanel");
        panelTable.Add(UI_PANEL.TODAY_QUEST_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UITodayQuestPanel");
        panelTable.Add(UI_PANEL.EQUIP_INFO_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipInfoPanel");

        // The name-based lookups match children by substring, so a child named
        // "UIEquipInfoPanel_Ipad" also satisfies a search for "UIEquipInfoPanel".
        panelTable.Add(UI_PANEL.EQUIP_INFO_PANEL_IPAD, NGUIResourcesPath.NGUILobbyPanelPath + "UIEquipInfoPanel_Ipad");

        panelTable.Add(UI_PANEL.BANNER_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIBannerPanel");
        panelTable.Add(UI_PANEL.BANNER_POPUP_PANEL, NGUIResourcesPath.NGUILobbyPanelPath + "UIBannerPopupPanel");

        panelTable.Add(UI_PANEL.PET_SHOP, NGUIResourcesPath.NGUILobbyPanelPath + "UIPetShopPanel");

        #endregion LOBBY
        #region PUBLIC
        panelTable.Add(UI_PANEL.INTRO_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIIntroPanel");
        panelTable.Add(UI_PANEL.TITLE_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UITitlePanel");
        panelTable.Add(UI_PANEL.POPUP_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIPopUpPanel");
        panelTable.Add(UI_PANEL.ASYNC_LOADING_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIAsyncLoadingPanel");
        panelTable.Add(UI_PANEL.CARTOON_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UICartoonPanel");
		panelTable.Add(UI_PANEL.LOADING_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UILoadingPanel");
		panelTable.Add(UI_PANEL.MINIPOPUP_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIMiniPopUpPanel");
        panelTable.Add(UI_PANEL.TUTORIAL_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UITutorial");
        panelTable.Add(UI_PANEL.TUTORIAL_GAME_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UITutorialInGamePanel");

        panelTable.Add(UI_PANEL.POPUP_GACHA_SPECIAL_CARD_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIGachaSpecialCardPopupPanel");
        panelTable.Add(UI_PANEL.POPUP_GACHA_SPECIAL_STUFF_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIGachaSpecialStuffPopupPanel");
		panelTable.Add(UI_PANEL.LITTLE_LOADING_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UILittleLoadingPanel");
		panelTable.Add(UI_PANEL.ASSETBUNDLE_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIAssetBundlePanel");

        panelTable.Add(UI_PANEL.NOTICE_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UINoticePanel");

		panelTable.Add(UI_PANEL.BLACK_BACKGROUND_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIBlackBackGroundPanel");


		panelTable.Add(UI_PANEL.MINIGAME_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIMiniGamePanel");
        panelTable.Add(UI_PANEL.EVENT_DUNGEON_PANEL, NGUIResourcesPath.NGUIPublicPanelPath + "UIEventDungeonPanel");


        #endregion PUBLIC
    }
    
    public string GETPanelName(UI_PANEL panel)
    {
        // Throws KeyNotFoundException when the panel is not registered, and returns the full path
        // rather than only the prefab name.
        return panelTable[panel];
    }
    /// <summary>
    /// 패널 등장.
    /// </summary>
    /// <param name="panel">Panel enum.</param>
    public UIPanelBase ShowPanel(UI_PANEL panel, bool hideAllPanel = true)
    {
        // For an unregistered panel nothing is created or hidden, and the method goes straight to
        // the GetPanel search.
        if (panelTable.ContainsKey(panel))
        {
            // Runs on every show, so a root or camera that was destroyed or replaced is looked up
            // again before the prefab is parented.
            CheckUIRoot();

            if (hideAllPanel)
            {
                // This only prunes activePanel; the GameObjects of dropped panels stay under the
                // camera.
                HideAllPanel();
            }
            switch (panel)
            {
                // The main game panel always has a damaged panel loaded first, and
                // HidePanel(MAINGAME_PANEL) later reads that DAMAGED_PANEL entry.
                case UI_PANEL.MAINGAME_PANEL:
                    LoadPanel(UI_PANEL.DAMAGED_PANEL);     
                    break;
                // Existing little loading panels are removed or hidden before a new one is loaded
                // on top of them.
                case UI_PANEL.LITTLE_LOADING_PANEL:
                    LoadingPanelHide();
                    break;
                default:
                    break;
            }
			
            LoadPanel(panel);

        }

        // GetPanel is called even when the panel is not in the table. It then searches the camera
        // children by name and may load the panel.
        return GetPanel(panel);


    }
    

    /// <summary>
    /// 패널생성
    /// </summary>
    /// <param name="args"></param>
    void LoadPanel(UI_PANEL args)
    {
        GameObject gameObject = null;
        // Every call instantiates a new copy. A second show of the same panel replaces the tracked
        // script, and the old object is destroyed.
        gameObject = UnitySingleton<ResourceManager>.instance.LoadPrefap(panelTable[args]);		
        UtilManager.ObjectCloneDestroy(gameObject);
        // A null prefab skips all setup but still reaches the asset unload and GC.Collect at the
        // end.
        if (gameObject != null)
        {
            UIPanelBase script = gameObject.GetComponent<UIPanelBase>();

            // A prefab without UIPanelBase is never tracked or parented, and this return also
            // skips the unload and GC.Collect below.
            if (script == null)
            {
                return;
            }
            // A destroyed previous instance compares equal to null through Unity's overloaded
            // operator, so the Destroy call is skipped and only the entry is replaced.
            if (activePanel.ContainsKey(args))
            {
                if (activePanel[args] != null) Destroy(activePanel[args].gameObject);
                activePanel[args] = script;         
            }
            else
            {
                activePanel.Add(args, script);
            }        
            

            Transform transform = gameObject.transform;
            // The camera object is switched on before parenting so that a panel placed under it
            // can be seen.
            if (this.UICamera != null && this.UICamera.gameObject != null)
            {
                this.UICamera.gameObject.SetActive(true);
            }                        
            // Setting parent directly keeps the world transform, which is why local scale and
            // position are reset right after.
            transform.parent = GETCaemra.transform;
            transform.localScale = Vector3.one;

            // Only PET_SHOP is offset, giving localPosition (0, -20, 0) from 0·right + (-20)·up;
            // every listed case falls through to default and gets the origin.
            switch (args)
            {
                case UI_PANEL.PET_SHOP:
                    transform.localPosition = Vector3.right * 0 + Vector3.up * -20f;
                    break;
                case UI_PANEL.DAMAGED_PANEL:
                case UI_PANEL.MAINGAME_PANEL:
                case UI_PANEL.MAPNAMEEND_PANEL:
                case UI_PANEL.WARNING_PANEL:
                case UI_PANEL.WAVE_PANEL:
                case UI_PANEL.TITLE_PANEL:
                case UI_PANEL.CARTOON_PANEL:
                case UI_PANEL.LOADING_PANEL:
                case UI_PANEL.INTRO_PANEL:
                case UI_PANEL.RESULT_PANEL:
                case UI_PANEL.STAGESELECT_PANEL:
                case UI_PANEL.OPTION_PANEL:            
                default:
                    transform.localPosition = Vector3.zero;
                    break;
            }
           
        }

        // Runs after every load that does not return early, so each panel shown pays for a full
        // asset unload and a forced garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    /// <summary>
    /// 패널 숨김.
    /// </summary>
    /// <param name="panel">Panel enum.</param>
    public void HidePanel(UI_PANEL panel)
    {
        // Nothing happens for an untracked panel apart from the asset unload.
        if (activePanel.ContainsKey(panel))
        {
            UIPanelBase script = null;
            if (activePanel[panel] != null)
            {
                switch (panel)
                {
                    // Reads the DAMAGED_PANEL entry through the indexer, so this throws
                    // KeyNotFoundException if ShowPanel(MAINGAME_PANEL) did not leave that entry
                    // tracked.
                    case UI_PANEL.MAINGAME_PANEL:
                        script = activePanel[UI_PANEL.DAMAGED_PANEL];
                        script.AnimationEndSuccess();   
                        break;
                    // The goods panel is found by the exact child name "UIGoodsPanel" and ends
                    // together with these two panels whether or not it is tracked.
                    case UI_PANEL.LOBBY_PANEL:
                    case UI_PANEL.STAGESELECT_PANEL:
                        if (UICamera != null)
                        {
                            Transform goods = UICamera.transform.FindChild("UIGoodsPanel");
                            if (goods != null)
                            {
                                UIPanelBase goodsScript = goods.GetComponent<UIPanelBase>();
                                if (goodsScript)
                                {
                                    script = goodsScript;

                                    if (script != null) script.AnimationEndSuccess();
                                }
                            }
                            
                        }
                        break;          
                }
               
                // After any companion panel is handled, the requested panel's own script is always
                // the last one to receive AnimationEndSuccess.
                script = activePanel[panel];       
                script.AnimationEndSuccess();

               
            }
            // The entry is removed even when its value was null or destroyed, so a later GetPanel
            // for this panel falls back to the name search.
            activePanel.Remove(panel);
        }

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// 패널 숨김.
    /// </summary>
    /// <param name="panel">Panel enum.</param>
    public void HidePanel(UIPanelBase panel)
    {				
        // Unlike the enum overload, this one leaves the entry in activePanel, and ContainsValue
        // does a linear scan of the table.
        if (activePanel.ContainsValue(panel) && panel != null)
        {									
            panel.AnimationEndSuccess();
        }

        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 모든 패널 숨김.
    /// </summary>
    public void HideAllPanel()
    {   
        // Entries are collected into a copy because removing keys while enumerating
        // activePanel.Keys would throw InvalidOperationException.
        Dictionary<UI_PANEL, UIPanelBase> unHide = new Dictionary<UI_PANEL, UIPanelBase>();     

        foreach (UI_PANEL panel in activePanel.Keys)
        {
            if (activePanel[panel] == null)
            {
                continue;
            }
            UIPanelBase script = activePanel[panel].GetComponent<UIPanelBase>();    
            // Only panels whose bAllHide is false stay tracked. For example, if A has bAllHide
            // true and B has false, the table goes from {A, B} to {B}, and entries with null or
            // destroyed scripts are dropped too.
            if (script != null && !script.bAllHide)
            {
                unHide.Add(panel, activePanel[panel]);
            }
        }
        activePanel.Clear();

        foreach (UI_PANEL panel in unHide.Keys)
        {
            activePanel.Add(panel, unHide[panel]);
        }
        unHide.Clear();
    }

    /// <summary>
    /// Reverse lookup from a child name: it returns the key whose registered path contains the
    /// whole name, or NONE. The loop does not stop at a match, so when several keys match, the last
    /// one reached in enumeration wins.
    /// </summary>
    UI_PANEL PanelName(string panelName)
    {
        UI_PANEL temp = UI_PANEL.NONE;
        foreach (UI_PANEL panel in panelTable.Keys)
        {
            if (panelTable[panel].Contains(panelName))
            {
                temp = panel;
            }
        }
        return temp;
    }

    /// <summary>
    /// Scans the camera's direct children and closes the first tier of visible panels, returning
    /// true if any qualifying panel was found. It needs UICamera to be set and throws
    /// NullReferenceException otherwise.
    /// </summary>
    public bool HidePanel()
	{
		bool bhide = false;
		for(int i = 0; i < UICamera.transform.childCount; i++)
		{
            Transform t = UICamera.transform.GetChild(i);
            // Any name that merely contains "UINoticePanel" is shortened to exactly that, so that
            // PanelName can match it against the registered path.
            if (t.name.Contains("UINoticePanel"))
            {
                t.name = "UINoticePanel";
            }

            UI_PANEL temp = PanelName(t.name);
            // Children that map to no registered path, are inactive, or belong to the listed
            // exception panels are left untouched and do not set the result.
            if (temp != UI_PANEL.NONE 
                && temp != UI_PANEL.GOODS_PANEL 
				&& temp != UI_PANEL.LOBBY_PANEL
                //특정 패널은 예외처리
                && temp != UI_PANEL.NICK_NAME_PANEL
				&& temp != UI_PANEL.LITTLE_LOADING_PANEL
                && temp != UI_PANEL.TODAY_QUEST_PANEL
                && temp != UI_PANEL.BANNER_PANEL
                && t.gameObject.activeSelf)
			{
                bhide = true;
                switch (temp)
                {                   
                    // These panels are destroyed outright. Destroy is deferred by Unity, so
                    // childCount and the indexes stay valid for the rest of the loop.
                    case UI_PANEL.CARDPICKRESUTL_PANEL:
                    case UI_PANEL.EQUOPPICKRESULT_PANEL:
                    case UI_PANEL.POSTBOX_PANEL:
                    case UI_PANEL.CREATE_EQUIP_POPUP_PANEL:
					case UI_PANEL.INVENTORY_POPUP_PANEL:
					case UI_PANEL.NOTICE_PANEL:
                        {
                            Destroy(t.gameObject);
                        }

						break;
                    // These panels are only deactivated, so they keep their state and can later be
                    // found by GetDisablePanel.
                    case UI_PANEL.EQUIPPICK_PANEL:
                    case UI_PANEL.SKILLINFO_PANEL:
                    case UI_PANEL.OPTION_PANEL:
                    case UI_PANEL.FRIEND_PANEL:
                    case UI_PANEL.CASH_SHOP_PANEL:
                    case UI_PANEL.ATTENDANCE_PANEL:
                        {
                            t.gameObject.SetActive(false);
                        }
                       
                        break;
                    // Any other matching panel is left as it is, and only the active goods panel
                    // is asked to revert its lobby button.
                    default:
                        {
                            Transform goods = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.GOODS_PANEL);
                            if (goods)
                            {
                                UIGoodsPanel script = goods.GetComponent<UIGoodsPanel>();
                                if (script != null)
                                {                                    
                                    script.ExternalCallRevertLobbyButton();
                                }
                            }
                        } break;
                }
			}
		}
		return bhide;
	}

    public bool PanelActiveSelf(UI_PANEL panel)
    {
        bool bActive = false;
        // Only the text after the last '/' is used, e.g. "…/UIWavePanel" gives "UIWavePanel", and
        // the check is a substring match against child names.
        string[] tempString = panelTable[panel].Split('/');

        if (UICamera != null)
        {
            for (int i = 0; i < UICamera.transform.childCount; i++)
            {
                // Stops at the first active child whose name contains that text; inactive copies
                // of the same panel are ignored.
                if (UICamera.transform.GetChild(i).name.Contains(tempString[tempString.Length - 1])
                    && UICamera.transform.GetChild(i).gameObject.activeSelf)
                {
                    bActive = true;
                    break;
                }
            }
        }
        return bActive;
    }

	/// <summary>
	/// 패널활성화체크
	/// </summary>
	public Transform GetActivePanel<T>()
	{
        Transform transform = null;
        if (UICamera != null)
        {
            // GetComponentsInChildren skips inactive objects and also includes components on the
            // camera object itself. The loop keeps overwriting, so the last matching component in
            // hierarchy order decides the result.
            MonoBehaviour[] panels = UICamera.transform.GetComponentsInChildren<MonoBehaviour>();
            for (int i = 0; i < panels.Length; i++)
            {
                if (panels[i] is T)
                {
                    transform = panels[i].transform;
                }
            }
        }

		return transform;
	}   
	
    public Transform GetActivePanel(UI_PANEL panel)
    {
        Transform transform = null;
        string[] tempString = panelTable[panel].Split('/');

        if (UICamera != null)
        {
            for (int i = 0; i < UICamera.transform.childCount; i++)
            {
                // Returns the first active direct child whose name contains the prefab name, or
                // null; deeper descendants are not searched.
                if (UICamera.transform.GetChild(i).name.Contains(tempString[tempString.Length-1])
                    && UICamera.transform.GetChild(i).gameObject.activeSelf)
                 {
                    transform = UICamera.transform.GetChild(i);
                    break;
                 }
            }
        }
        return transform;
    }
    public Transform GetDisablePanel(UI_PANEL panel)
    {
        Transform transform = null;
        string[] tempString = panelTable[panel].Split('/');

        if (UICamera != null)
        {
            for (int i = 0; i < UICamera.transform.childCount; i++)
            {
                // Matches the first child whose name contains the prefab name, whatever its active
                // state.
                if (UICamera.transform.GetChild(i).name.Contains(tempString[tempString.Length - 1]))
                {
                    transform = UICamera.transform.GetChild(i);
                    break;
                }
            }
        }
        return transform;
    }

    /// <summary>
    /// 현재 활성화 되어 있는 패널을 가져온다.
    /// 인자가 존재하지 않을시 null 
    /// </summary>
    /// <returns>The panel.</returns>
    /// <param name="panel">Panel.</param>
    public UIPanelBase GetPanel(UI_PANEL panel)
    {
        UIPanelBase script = null;

        // A tracked panel is returned even if its object has been destroyed, in which case the
        // caller receives a value that compares equal to null.
        if (activePanel.ContainsKey(panel))
        {
            // A live panel that has been moved out from under the camera is re-attached before it
            // is returned.
            if (activePanel[panel] && activePanel[panel].transform.parent != UICamera.transform)
            {
                NGUITools.NotInstantiateAddChild(UICamera.gameObject, activePanel[panel].gameObject);                
            }
            return activePanel[panel];
        }

        // The name search uses the enum text with a panel suffix stripped, e.g. WAVE_PANEL becomes
        // "WAVE", while PET_SHOP has no suffix and stays "PET_SHOP".
        string justPanelName = panel.ToString();
        string[] filterString = { "_PANEL", "_Panel", "_panel" };

        int count = filterString.Length;

        for (int i = 0; i < count; i++)
        {
            if (justPanelName.Contains(filterString[i]))
            {
                string filter = filterString[i];
                justPanelName = justPanelName.Replace(filter, string.Empty);
            }

            // The child scan sits inside the suffix loop, so it runs once per filter string, three
            // times in all. The ordinal, case-sensitive match only finds children whose names
            // contain the enum text in the same case.
            int childCount = UICamera.transform.childCount;

            for (int j = 0; j < childCount; j++)
            {
                Transform child = UICamera.transform.GetChild(j);

                // No break follows a match, so the last matching child that carries UIPanelBase is
                // the one returned.
                if (child != null && child.name.Contains(justPanelName))
                {                    
                    if (child.gameObject.GetComponent<UIPanelBase>())
                    {
                        script = child.gameObject.GetComponent<UIPanelBase>();
                    }                    
                }
            }  
        }

        // If nothing is found, a registered panel is loaded without hiding others, and its
        // script is returned if it has one.
        if (script == null && panelTable.ContainsKey(panel))
        {
            LoadPanel(panel);
            activePanel.TryGetValue(panel, out script);
        }
        return script;
    }
    #region CheckUIRoot
    /// <summary>
    /// 현재 UIRoot 레이어가 설정 되어있지 않을 시 UIRoot 레이어를 추가.
    /// </summary>
    private void CheckUIRoot()
    {
        // GameObject.Find only sees active objects, so an inactive root is missed and a new one is
        // loaded from the prefab.
        GameObject tmpRoot = GameObject.Find("UIRoot");
        
        if (tmpRoot == null)
        {
            UIRootObject = UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUIPath + "UIRoot");
        }
        else
        {
            UIRootObject = tmpRoot;
        }

        UtilManager.ObjectCloneDestroy(UIRootObject);

        // A camera found anywhere in the scene is preferred over the child of the root that was
        // just resolved.
        GameObject tmpCamera = GameObject.Find("UICamera");
       
        if(tmpCamera == null)
        {
            // Transform.Find searches direct children only, so a root without a child named
            // "UICamera" makes the .gameObject access throw.
            UICamera = UIRootObject.transform.Find("UICamera").gameObject;
            UtilManager.ObjectCloneDestroy(UICamera);
        }else
        {
            UICamera = tmpCamera;
            UtilManager.ObjectCloneDestroy(UICamera);
        }        
    }
    #endregion
    
    #region GETUICAMERA
    /// <summary>
    /// UICamera컴포넌트 상태 값을 얻는다.
    /// </summary>
    /// <returns> Camera컴포넌트 Null 리턴</returns>
    public Camera GetUICamera()
    {
        // Unlike GETCaemra, this never calls CheckUIRoot and returns null while the field is
        // unset.
        if (UICamera != null)
        {
            return UICamera.GetComponent<Camera>();
        }

        return null;
    }
	#endregion

	#region LOADINGPANEL

	/// <summary>
	/// Removes any little loading panels before a new one is shown, and does nothing when UICamera
	/// is null.
	/// </summary>
	public void LoadingPanelHide()
    {        
        if (UICamera != null)
		{
           
            // The check needs a direct child named exactly "UILittleLoadingPanel"; when there is
            // none, the tracked entry is still hidden through the else branch.
            Transform LoadingPanel = UICamera.transform.FindChild("UILittleLoadingPanel");
            if (LoadingPanel != null)
            {
                // Passing true includes inactive instances, so deactivated copies of the panel are
                // collected as well.
                UILittleLoadingPanel[] loadingPanels = UICamera.transform
                                                                                                    .GetComponentsInChildren<UILittleLoadingPanel>(true);

                // Every copy is destroyed only while the network manager reports IsConnecting;
                // this path leaves the LITTLE_LOADING_PANEL entry in activePanel.
                if (loadingPanels != null && loadingPanels.Length > 0 && UnitySingleton<NetworkManager>.instance.IsConnecting == true)
                {
                    for (int i = 0; i < loadingPanels.Length; ++i)
                    {
                        Destroy(loadingPanels[i].gameObject);
                    }
                }
                else
                {
                    // Otherwise the tracked script gets AnimationEndSuccess and its entry is
                    // removed, while untracked copies stay under the camera.
                    HidePanel(UI_PANEL.LITTLE_LOADING_PANEL);
                }
            }
            else
            {
                HidePanel(UI_PANEL.LITTLE_LOADING_PANEL);
            }
		}
	}
	#endregion LOADINGPANEL
}
