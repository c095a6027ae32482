/*
 * Handles the back key, Escape or Backspace, each frame on Android and in the Windows editor. One
 * press does at most one thing: it closes the first open panel found in a fixed order, and
 * otherwise, by UI state, shows an exit prompt in the lobby or pauses the main game. isShowState
 * marks that the exit prompt or a back-key pause is in effect, and ExitOk and ExitCancel clear it.
 * Until the tutorial is cleared, only the event dungeon panel, an open pause and main-game pause
 * toggling respond.
 */
using UnityEngine;

public class GameExitController : MonoBehaviour
{
    bool isShowState = false;

    /// <summary>
    /// Unity also calls a public method named Reset when the component is reset in the editor; here
    /// it only clears the flag.
    /// </summary>
    public void Reset()
    {
        isShowState = false;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.WindowsEditor)
        {
			// GetKeyDown is true only in the frame the key goes down, so holding the key triggers
			// a single action.
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
            {
                // This is checked before the tutorial test, so the event dungeon panel closes by
                // back key at any stage.
                Transform eventPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.EVENT_DUNGEON_PANEL);

                if ( eventPanel )
                {
                    UIEventDungeonPanel scEvent = eventPanel.GetComponent<UIEventDungeonPanel>();
                    if ( scEvent )
                    {
                        Destroy( scEvent.gameObject );
                        return;
                    }
                }

                // When the pause panel reports a pause, the press only resumes play and ends
                // there.
                Transform pausePanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.MAINGAME_PAUSE_PANEL);
                if (pausePanel)
                {
                    UIGamePausePanel gamePausePanel = pausePanel.GetComponent<UIGamePausePanel>();
                    if (gamePausePanel)
                    {
                        if (gamePausePanel.IsPaused)
                        {
                            UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.ResumeExternCall();
                            return;
                        }
                    }
                }

                // A stored value of exactly 1 turns on the full panel-closing chain; any other
                // value leads to the shorter handling below.
                if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 1)
                {
                    // Outside the main game an open popup panel is closed first. Clearing
                    // isShowState with it lets a later lobby press show the exit prompt again
                    // instead of counting as a cancel.
                    if (UnitySingleton<UIStateManager>.instance.GETCurrentState() != UIStateManager.UI_STATE.STATE_MAINGAME)
                    {
                        Transform exitCancelPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.POPUP_PANEL);
                        if (exitCancelPanel)
                        {
                            isShowState = false;
                            Destroy(exitCancelPanel.gameObject);
                            return;
                        }
                    }

					// These panels close in the order written, in every UI state, and each press
					// closes only one of them.
					Transform createEquipPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CREATE_EQUIP_POPUP_PANEL);
					if(createEquipPanel)
					{
						Destroy(createEquipPanel.gameObject);
						return;
					}

					Transform gachaSpecialCardPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.POPUP_GACHA_SPECIAL_CARD_PANEL);
					if(gachaSpecialCardPopUpPanel)
					{
						Destroy(gachaSpecialCardPopUpPanel.gameObject);
						return;
					}

					Transform gachaSpecialStuffPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.POPUP_GACHA_SPECIAL_STUFF_PANEL);
					if (gachaSpecialStuffPopUpPanel)
					{
						Destroy(gachaSpecialStuffPopUpPanel.gameObject);
						return;
					}

                    Transform facebookPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.FACEBOOK_CONNECT_PANEL);
                    if ( facebookPanel )
						{
							Destroy(facebookPanel.gameObject);
							return;
						}

					Transform noticePanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.NOTICE_PANEL);
					if(noticePanel)
						{
							Destroy(noticePanel.gameObject);
							return;
						}

                    Transform creditPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CREDIT_PANEL);
                    if ( creditPanel )
                    {
                        Destroy( creditPanel.gameObject );
                        return;
                    }

                    Transform deviceChangePanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.DEVICE_CHANGE_PANEL);
                    if ( deviceChangePanel )
                    {
                        Destroy( deviceChangePanel.gameObject );
                        return;
                    }

                    
                    Transform optionPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.OPTION_PANEL);
                    if ( optionPanel )
                    {
                        Destroy( optionPanel.gameObject );
                        return;
                    }

                    // State-specific handling runs only when none of the panels above was open.
                    switch ( UnitySingleton<UIStateManager>.instance.GETCurrentState() )
                    {
                        case UIStateManager.UI_STATE.STATE_LOBBY:
                        // While the lobby is in equipment creation, upgrade or gacha mode, the key
                        // does nothing.
                        if (Singleton<LobbyController>.instance.GETIsCreateEquipState || Singleton<LobbyController>.instance.GETIsUpgradeState || Singleton<LobbyController>.instance.GETIsGachaState)
                        {
                            return;
                        }

						// With the exit prompt marked as shown, the press is handled as a cancel,
						// which clears the flag.
						if (isShowState)
						{
							ExitCancel(null);
							return;
						}

						// The lobby-only panels that follow close one per press in the order
						// listed.
						Transform characterBoosterPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CHARACTER_BOOSTER_PANEL);
						if(characterBoosterPopUpPanel)
						{
							Destroy(characterBoosterPopUpPanel.gameObject);
							return;
						}

						Transform gachaPickCardPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.PICK_RESULT_PANEL);
						if (gachaPickCardPopUpPanel)
						{
							Destroy(gachaPickCardPopUpPanel.gameObject);
							return;
						}

						Transform equipPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.EQUIPINFO_PANEL);
						if (equipPanel)
						{
							Destroy(equipPanel.gameObject);
							return;
						}

						Transform cashShopPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CASH_SHOP_PANEL);
						if (cashShopPanel)
						{
							Destroy(cashShopPanel.gameObject);
							return;
						}

						Transform characterPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CHARACTERINFO_PANEL);
						if (characterPanel)
						{
							Destroy(characterPanel.gameObject);
							return;
						}
							
                    	Transform inventoryPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.INVENTORY_POPUP_PANEL);
						if(inventoryPopUpPanel)
						{
							Destroy(inventoryPopUpPanel.gameObject);
							return;
						}

                        Transform petShop = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.PET_SHOP);
						if(petShop)
						{
							Destroy(petShop.gameObject);
							return;
						}

						Transform bannerPopUpPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.BANNER_POPUP_PANEL);
						if (bannerPopUpPanel)
						{
							UIBannerPopupPanel eventBanner = bannerPopUpPanel.GetComponent<UIBannerPopupPanel>();
							
							if (eventBanner)
							{
								// Each press hides only the first active banner root not named
								// Set1, and the whole popup is destroyed only once none of those
								// remains active. With two such banners active, the third press
								// destroys the popup.
								for (int i = 0; i < eventBanner.bannerRoots.Length; ++i)
								{
                                    if (eventBanner.bannerRoots[i].name != "Set1") // Set1은 이벤트 배너와 관련한 Panel이 아니다.
                                    {
                                        if (eventBanner.bannerRoots[i].activeSelf)
                                        {
                                            eventBanner.bannerRoots[i].SetActive(false);
                                            return;
                                        }
                                    }
								}
							}
							Destroy(bannerPopUpPanel.gameObject);
							return;
						}


                        // If HidePanel reports that it hid nothing, the exit prompt appears with
                        // ExitOk and ExitCancel as its two button callbacks.
                        if(!UnitySingleton<UIManager>.instance.HidePanel())
						{
							isShowState = true;
							UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE, ExitOk, ExitCancel, 13001367, 13001368 );
						}

                        break;

                        // At stage select the cash shop closes first; otherwise an open goods
                        // panel is asked to revert its lobby button.
                        case UIStateManager.UI_STATE.STATE_STAGESELECT:
						Transform cashShopPopupPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CASH_SHOP_PANEL);
						if (cashShopPopupPanel)
						{
							Destroy(cashShopPopupPanel.gameObject);
							return;
						}

						Transform goodsPanel = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.GOODS_PANEL);
						if( goodsPanel )
						{
							var scGoods = goodsPanel.GetComponent<UIGoodsPanel>();

							if( scGoods != null )
							{
								scGoods.ExternalCallRevertLobbyButton();
							}
						}
						break;

                        case UIStateManager.UI_STATE.STATE_MAINGAME:
						// A press while the flag is set is ignored here.
						if ( isShowState ) 
						{
							return;
						}

						isShowState = true;

						// The flag is set before this test. It is cleared again, with no pause, if
						// a result or map name panel is open or a player flag event is running;
						// otherwise it stays set after pausing.
						if ( UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.RESULT_PANEL) != null ||
							UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.MAPNAME_PANEL) != null ||
                                UnitySingleton<InGamePlayManager>.instance.GETIsPlayerFlagEvent)
                        {
                            isShowState = false;
                        }
                        else 
						{
	                        UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.PauseExternCall();
						}
                        break;
                    }
                }
                else
                {
                    // Before the tutorial is cleared, only the main game reacts, toggling between
                    // pause and resume under the same guards as above.
                    switch (UnitySingleton<UIStateManager>.instance.GETCurrentState())
                    {
                        case UIStateManager.UI_STATE.STATE_MAINGAME:

						if ( isShowState ) 
						{
							return;
						}

						isShowState = true;

                        if ( UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.RESULT_PANEL) != null ||
							UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.MAPNAME_PANEL) != null ||
                                UnitySingleton<InGamePlayManager>.instance.GETIsPlayerFlagEvent)
                        {
                            isShowState = false;
                        }
                        else
                        {
							if( UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.IsPaused == true ) 
							{
	                            UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.ResumeExternCall();
							}
							else
							{
	                            UnitySingleton<InGamePlayManager>.instance.GETMainGamePanel.GETPausePanel.PauseExternCall();
							}
                        }

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the flag, then Application.Quit ends the app; in the editor Application.Quit has no
    /// effect.
    /// </summary>
    void ExitOk( GameObject go )
    {
        isShowState = false;
        Application.Quit();
    }

    void ExitCancel( GameObject go )
    {
        isShowState = false;
    }

    void OnApplicationQuit()
    {
    }
}
