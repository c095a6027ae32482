/*
 * Drives the lobby friend panel's four tabs: mutual friends, users to add (a pushed list or an ID
 * search), social sharing, and received invitations. Each tab handler records the active tab,
 * highlights it through FriendSelectorActivate and sends a list request to NetworkTableController.
 * The matching callback reads the results from NetworkTableHelper into friendActionList or
 * friendActionListSecond. It then fills the pooled rows in friendItemList by position and hides
 * the remainder. OnEnable rebuilds that row pool and opens the friend list tab, which relies on
 * Init having already filled the parallel selector lists. The social buttons go through a confirm
 * popup, then a social popup whose OK acts on the stored socialClickedButtonState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;


public class UIFriendPanel : UIPanelBase {
    /// <summary>
    /// Name of the highlight child under each tab button; Init collects these transforms, and
    /// FriendSelectorActivate compares against them by reference.
    /// </summary>
    private const string friendSelect = "Friend_Select";
    /// <summary>
    /// Name of the caption label child under each tab button, used both for tab captions and for
    /// the selected/unselected colouring.
    /// </summary>
    private const string friendLabel = "Friend_Label";
    /// <summary>
    /// Number of friend rows instantiated in OnEnable, read from the stored friendMaxSize value;
    /// the result callbacks fill rows by index within this pool.
    /// </summary>
    private int friendShowMax = 0;

    public GameObject closeButton;

    public GameObject friendList;
    public GameObject friendListAction;
    public UILabel friendListLabel;
    public UILabel friendListNotice;

    public GameObject friendAdd;
    public GameObject friendAddAction;
    public UILabel friendAddLabel;

    public GameObject friendSocial;
    public GameObject friendSocialAction;
    public UILabel friendSocialLabel;
    public UILabel friendSocialInfoNotice;
    public UILabel friendSocialNotice;

    public GameObject socialFacebookButton;
    public GameObject socialTwitterButton;
    public GameObject socialLineButton;

    public GameObject friendAccept;
    public GameObject friendAcceptAction;
    public UILabel friendAcceptLabel;
    public UILabel friendAcceptNotice;
    /// <summary>
    /// Parent grid of the pooled friend rows; its children are destroyed and recreated on every
    /// enable.
    /// </summary>
    public UIGrid friendGrid = null;

    /// <summary>
    /// On the add tab this button switches between two handlers: FriendListFlushClick (reload the
    /// pushed list) and, after an ID search, FriendAddRevertClick.
    /// </summary>
    public UIButton friendAddListFlushButton = null;
    public UILabel friendAddListFlushButtonLabel = null;
    public UIButton friendIDSearchButton = null;
    public UILabel friendIDLabel = null;
    public UILabel friendIDSearchLabel = null;

    public GameObject socialPopupRoot = null;
    public GameObject socialPopupOkButton = null;
    public GameObject socialPopupCancelButton = null;
    public UILabel socialPopupTitle = null;
    public UILabel socialPopupPostInfo = null;


    public GameObject socialEventPopupRoot;
    public GameObject socialCancel;
    public GameObject socialOk;
    public UISprite socialIcon;
    public UILabel socialInfoMessage;
    public UILabel socialInviteInfoMessage;

    public UISprite friendPanelNewMark = null;


    /// <summary>
    /// Which social network the social popup's OK button should act on; OpenSocialPopupRoot sets
    /// it, and SocialRootPopupOk and OnEnable reset it to NONE.
    /// </summary>
    private SocialClickedButton socialClickedButtonState = SocialClickedButton.NONE;

    // 1개의 tap에 여러부분이 들어있음 스킬 ui가 그런 형식을 갖고있기에 list로 관리함
    private List<Transform> friendSelectList = new List<Transform>();
    /// <summary>
    /// This list and friendSelectActionList are parallel to friendSelectList, in the order list,
    /// add, social, accept, so one index addresses all three parts of a tab.
    /// </summary>
    private List<UILabel> friendLabelList = new List<UILabel>();
    private List<Transform> friendSelectActionList = new List<Transform>();

    /// <summary>
    /// Row pool: row i shows result i of whichever list the current tab loaded, and rows past the
    /// result count are hidden.
    /// </summary>
    private List<UIFriendItemController> friendItemList = new List<UIFriendItemController>();
    /// <summary>
    /// CFriendInfo results for the mutual friend tab and the received invitation tab; it is cleared
    /// before each request and filled by AddRange in the callback.
    /// </summary>
    private List<NetworkPacketProtocol.CFriendInfo> friendActionList = new List<NetworkPacketProtocol.CFriendInfo>();
    /// <summary>
    /// CFriend results for the pushed add list and for ID search results, handled the same way as
    /// friendActionList.
    /// </summary>
    private List<NetworkPacketProtocol.CFriend> friendActionListSecond = new List<NetworkPacketProtocol.CFriend>();

    /// <summary>
    /// Active tab; each click handler returns early when it equals its own tab, so re-clicking a
    /// tab sends no request. OnEnable resets it to NONE so its own FriendListClick goes through.
    /// </summary>
    private LANVAREX.FriendTapType friendTapType = FriendTapType.NONE;
    /// <summary>
    /// Key under which Init registers a FriendItemCloseCommand for this panel; OnDestroy removes
    /// it.
    /// </summary>
    public static string friendItemCloseCommandKey = "friendItemCloseCommandKey";

    protected override void PopupClose(GameObject go)
    {
        
    }

    void OnEnable()
    {
        // 재세팅해줌

        friendTapType = FriendTapType.NONE;

        // Labels are reassigned from the text table by ID each time the panel is enabled.
        UnitySingleton<DataManager>.instance.SetText(friendListLabel, 13001317);
        UnitySingleton<DataManager>.instance.SetText(friendListNotice, 13001333);
        UnitySingleton<DataManager>.instance.SetText(friendAddLabel, 13001318);
        UnitySingleton<DataManager>.instance.SetText(friendSocialLabel, 13001319);
        UnitySingleton<DataManager>.instance.SetText(friendSocialNotice, 13001334);
        UnitySingleton<DataManager>.instance.SetText(friendAcceptLabel, 13001320);
        UnitySingleton<DataManager>.instance.SetText(friendAcceptNotice, 13001335);
        UnitySingleton<DataManager>.instance.SetText(friendSocialInfoNotice, 13001336);
        UnitySingleton<DataManager>.instance.SetText(friendIDSearchLabel, 13001337);

        UnitySingleton<DataManager>.instance.SetText(socialInfoMessage, 13001374);
        // The invite message inserts the stored user_idx into text 15000036; FacebookOK and
        // SocialRootPopupOk rebuild it the same way.
        socialInviteInfoMessage.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));

        // 그리드 셋팅
        for (int i = 0; i < friendGrid.transform.childCount; ++i)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink while
            // this loop runs and every old row is visited.
            Destroy(friendGrid.transform.GetChild(i).gameObject);
        }

        // The pool size comes from a stored value; if it is zero, no rows are created and every
        // callback finds an empty pool.
        friendShowMax = CustomPlayerPrefs.GetIntData(DataKey.friendMaxSize);

        // Drops references to the rows destroyed above before the new pool is built.
        friendItemList.Clear();
        for (int i = 0; i < friendShowMax; ++i)
        {
            // Each new row is created from the LobbyFriend_Item prefab, with the grid object
            // passed in.
            GameObject frList = UnitySingleton<ResourceManager>.instance.LoadPrefap(NGUIResourcesPath.NGUILobbyPanelPath + "LobbyFriend_Item", friendGrid.gameObject);
            if (frList)
            {
                UIFriendItemController friendListItem = frList.GetComponent<UIFriendItemController>();
                if (friendListItem)
                {
                    friendItemList.Add(friendListItem);
                    // New rows start hidden; SetFriendInfo activates only as many rows as there
                    // are results.
                    friendItemList[i].gameObject.SetActive(false);
                }
            }
        }

        // Asks the grid to lay out its children on its next update rather than immediately.
        friendGrid.repositionNow = true;
        // Frees assets that are no longer referenced after the old rows were destroyed.
        Resources.UnloadUnusedAssets();

        // Tab buttons, search/refresh and social buttons are bound on every enable.
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendList.gameObject, FriendListClick, true);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendAddListFlushButton.gameObject, FriendListFlushClick);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendIDSearchButton.gameObject, FriendIDSearchClick);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendAdd.gameObject, FriendAddClick);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendSocial.gameObject, FriendSocialClick);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(friendAccept.gameObject, FriendAcceptClick);

        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(socialFacebookButton, this.FacebookSocialOk);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(socialTwitterButton, this.TwitterSocialOk);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(socialLineButton, this.LineSocialOk);

        UnitySingleton<DataManager>.instance.SetText(friendAddListFlushButtonLabel, 13000294);
        // Rebinds the refresh button to FriendListFlushClick, undoing a FriendAddRevertClick
        // binding left over from a search made before the panel was last closed.
        Singleton<NGUIHelper>.instance.UIEventListenerChange(friendAddListFlushButton.gameObject, FriendListFlushClick);

        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(socialCancel, this.SocialRootPopupCancel);
        Singleton<NGUIHelper>.instance.UIEventListenerConfirm(socialOk, this.SocialRootPopupOk);


        // 페널 셋팅

        FriendListClick(friendList.gameObject);
        // The friend list action root is forced on, in addition to the activation done by
        // FriendListClick.
        friendListAction.SetActive(true);
        socialClickedButtonState = SocialClickedButton.NONE;
        // Any social popup left open from a previous session is hidden.
        socialEventPopupRoot.SetActive(false);

        // The new mark reflects the stored friendRequestNew flag once; the flag is then cleared,
        // so the mark does not reappear on the next enable unless the flag is set again elsewhere.
        if (CustomPlayerPrefs.GetBoolData(DataKey.friendRequestNew) == true)
        {
            FriendInviteNewMarkFlush(true);
        }
        else
        {
            FriendInviteNewMarkFlush(false);
        }

        CustomPlayerPrefs.SetBool(DataKey.friendRequestNew, false);
    }

    public override void Awake_Init()
    {
        base.Awake_Init();
        // FindChild looks up a direct child by name, so each tab button must have a child named
        // Friend_Label.
        UnitySingleton<DataManager>.instance.SetText(friendList.transform.FindChild(friendLabel).GetComponent<UILabel>(), 13000274);
        UnitySingleton<DataManager>.instance.SetText(friendAdd.transform.FindChild(friendLabel).GetComponent<UILabel>(), 13000275);
        UnitySingleton<DataManager>.instance.SetText(friendSocial.transform.FindChild(friendLabel).GetComponent<UILabel>(), 13000276);
        UnitySingleton<DataManager>.instance.SetText(friendAccept.transform.FindChild(friendLabel).GetComponent<UILabel>(), 13001276);
    }
    public override void Init()
    {
        base.Init();

        // Clearing first keeps repeated Init calls from adding duplicate entries to the parallel
        // lists.
        friendSelectList.Clear();
        friendLabelList.Clear();
        friendSelectActionList.Clear();

        // The order of these Add calls defines the shared tab index used by all three lists.
        friendSelectList.Add(friendList.transform.FindChild(friendSelect));
        friendSelectList.Add(friendAdd.transform.FindChild(friendSelect));
        friendSelectList.Add(friendSocial.transform.FindChild(friendSelect));
        friendSelectList.Add(friendAccept.transform.FindChild(friendSelect));

        friendLabelList.Add(friendList.transform.FindChild(friendLabel).GetComponent<UILabel>());
        friendLabelList.Add(friendAdd.transform.FindChild(friendLabel).GetComponent<UILabel>());
        friendLabelList.Add(friendSocial.transform.FindChild(friendLabel).GetComponent<UILabel>());
        friendLabelList.Add(friendAccept.transform.FindChild(friendLabel).GetComponent<UILabel>());

        friendSelectActionList.Add(friendListAction.transform);
        friendSelectActionList.Add(friendAddAction.transform);
        friendSelectActionList.Add(friendSocialAction.transform);
        friendSelectActionList.Add(friendAcceptAction.transform);

        // Assigning onClick directly replaces any delegate set earlier on the close button.
        UIEventListener.Get(closeButton).onClick = CloseEvent;

        // The command holds this panel; it is registered under the static key until OnDestroy
        // removes it.
        Singleton<CommandManager>.instance.Add(friendItemCloseCommandKey, new FriendItemCloseCommand(this));


        // 여기에서 트위터 초기화 진행
        UnitySingleton<TwitterManager>.instance.RequestInit();
    }

    // FB페이지 페이스북 소셜 - 초대하기
    private void FacebookSocialOk(GameObject go)
    {
        // Two-button confirm popup; FacebookOK runs on confirm, and nothing is passed for the
        // other button.
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, FacebookOK, null, 0, 15000082);
    }

    private void FacebookOK(GameObject go)
    {
        // The invite text is refreshed before the Facebook flow starts, and the social state is
        // reset afterwards.
        socialInviteInfoMessage.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));

        FacebookRequest();

        socialClickedButtonState = SocialClickedButton.NONE;
    }

    /// <summary>
    /// Shows the loading panel, then takes one of three paths. If initialized and logged in, it
    /// requests a feed post. If initialized but not logged in, it logs out and requests login. If
    /// not initialized, it starts init, and init success runs the same log-out-then-login step.
    /// </summary>
    private void FacebookRequest()
    {
        UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL);

        if (UnitySingleton<FacebookManager>.instance.IsInitilized == true)
        {
            if (UnitySingleton<FacebookManager>.instance.IsLoginState)
            {
                UnitySingleton<FacebookManager>.instance.FacebookFeedRequest();
            }
            else
            {
                UnitySingleton<FacebookManager>.instance.FacebookLogOut();
                UnitySingleton<FacebookManager>.instance.FaceBookLoginRequest(FacebookLoginSuccess, FacebookLoginFail);
            }
        }
        else
        {
            UnitySingleton<FacebookManager>.instance.FaceBookInit(FacebookInitSuccess, FacebookInitFail);
        }
    }

    /// <summary>
    /// Init succeeded: runs the same log-out-then-login sequence as FacebookRequest's not-logged-in
    /// path.
    /// </summary>
    private void FacebookInitSuccess()
    {
        UnitySingleton<FacebookManager>.instance.FacebookLogOut();
        UnitySingleton<FacebookManager>.instance.FaceBookLoginRequest(FacebookLoginSuccess, FacebookLoginFail);
    }

    /// <summary>
    /// Init failed: hides the loading panel shown by FacebookRequest.
    /// </summary>
    private void FacebookInitFail()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        UnitySingleton<FacebookManager>.instance.RevertOriginalPos();
    }

    /// <summary>
    /// Login succeeded: hides the loading panel and then requests the feed post.
    /// </summary>
    private void FacebookLoginSuccess()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        UnitySingleton<FacebookManager>.instance.FacebookFeedRequest();
    }

    /// <summary>
    /// Login failed: hides the loading panel, the same as the init failure path.
    /// </summary>
    private void FacebookLoginFail()
    {
        UnitySingleton<UIManager>.instance.LoadingPanelHide();
        UnitySingleton<FacebookManager>.instance.RevertOriginalPos();
    }

    private void TwitterSocialOk(GameObject go)
    {
        // Confirm popup; on confirm, TwitterOK opens the social popup with the Twitter icon.
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, TwitterOK, null, 0, 15000082);
    }

    private void TwitterOK(GameObject go)
    {
        OpenSocialPopupRoot(SocialClickedButton.TWITTER, "sns_twitter");
    }

    /// <summary>
    /// Handles an app-availability result: true opens the Twitter social popup, false shows a
    /// single-button notice.
    /// </summary>
    private void FoundTwitterResult(bool isResult)
    {
        // result 앱인식 가능한가?
        if (isResult == true)
        {
            OpenSocialPopupRoot(SocialClickedButton.TWITTER, "sns_twitter");
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, 0, 13001441);
        }
    }

    /// <summary>
    /// Run from SocialRootPopupOk: posts when TwitterManager reports it is authenticated, otherwise
    /// asks it to log in.
    /// </summary>
    void TwitterRequest()
    {
        if (UnitySingleton<TwitterManager>.instance.IsAuntifivated)
        {
            // 트위터 포스트 작성
            UnitySingleton<TwitterManager>.instance.RequestPost();
        }
        else
        {
            // 트윗 요청
            UnitySingleton<TwitterManager>.instance.RequestLogin();
        }
    }

    private void LineSocialOk(GameObject go)
    {
        UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.DOUBLE, LineOK, null, 0, 15000082);
    }

    /// <summary>
    /// Rebinds the social popup's buttons through UIEventListenerChange before the LINE check, then
    /// asks the Android helper whether the LINE app is available.
    /// </summary>
    void LineOK(GameObject go)
    {
        Singleton<NGUIHelper>.instance.UIEventListenerChange(socialCancel, SocialRootPopupCancel);
        Singleton<NGUIHelper>.instance.UIEventListenerChange(socialOk, SocialRootPopupOk);

        HeroesRushAndroid.instance.FindAndroidApp("LINE", FoundLineResult);
    }

    /// <summary>
    /// App-availability callback for LINE: true opens the social popup with the LINE icon and
    /// state, false shows a single-button notice.
    /// </summary>
    private void FoundLineResult(bool isResult)
    {
        // result 앱인식 가능한가?
        if (isResult == true)
        {
            OpenSocialPopupRoot(SocialClickedButton.LINE, "sns_line");
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, 0, 13001440);
        }
    }


    void FeedComplete(string ret_code, string data)
    {
        // Only the exact string RET_OK counts as success; any other code shows the generic text
        // 13000110 instead.
        if (ret_code == "RET_OK")
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 13001372, 13001373);
        }
        else
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, RewardGetYes, null, 0, 13000110);
        }
    }

    /// <summary>
    /// Empty callback for the single popup button; closing the popup needs no further action here.
    /// </summary>
    void RewardGetYes(GameObject go)
    {
    }

    /// <summary>
    /// Stores which network the popup is for, so SocialRootPopupOk can dispatch on it, then shows
    /// the popup.
    /// </summary>
    void OpenSocialPopupRoot(SocialClickedButton socialClickedButton, string socialIconName)
    {
        socialClickedButtonState = socialClickedButton;

        socialEventPopupRoot.SetActive(true);

        // An empty icon name leaves the sprite from the previous opening in place.
        if (socialIconName != string.Empty)
        {
            socialIcon.spriteName = socialIconName;
        }
    }

    /// <summary>
    /// Dispatches on the stored network: Facebook and Twitter refresh the invite text and start
    /// their request, LINE calls LineManager, and NONE does nothing. In every case the state is
    /// reset and the popup is hidden.
    /// </summary>
    private void SocialRootPopupOk(GameObject go)
    {
        switch (socialClickedButtonState)
        {
            case SocialClickedButton.FACEBOOK:
                socialInviteInfoMessage.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));

                FacebookRequest();
                break;
            case SocialClickedButton.TWITTER:
                socialInviteInfoMessage.text = string.Format(UnitySingleton<DataManager>.instance.GetText(15000036), CustomPlayerPrefs.GetStringData(LANVAREX.NetworkDataKey.user_idx));

                TwitterRequest();
                break;
            case SocialClickedButton.LINE:
                UnitySingleton<LineManager>.instance.LineRequestAndroid();
                break;
        }

        socialClickedButtonState = SocialClickedButton.NONE;
        socialEventPopupRoot.SetActive(false);
    }

    private void SocialRootPopupCancel(GameObject go)
    {
        // Cancel only hides the popup; the stored state stays until the next OpenSocialPopupRoot
        // or OK overwrites it.
        socialEventPopupRoot.SetActive(false);
    }


    /// <summary>
    /// Reloads the pushed add list while the button is in its normal refresh mode.
    /// </summary>
    void FriendListFlushClick(GameObject go)
    {
        ExternalCallFriendAddList();
    }

    /// <summary>
    /// Leaves search mode: clears the search input, restores the refresh caption and rebinds the
    /// same button (go) to FriendListFlushClick, then reloads the pushed list.
    /// </summary>
    void FriendAddRevertClick(GameObject go)
    {
        friendIDLabel.text = string.Empty;
        UnitySingleton<DataManager>.instance.SetText(friendAddListFlushButtonLabel, 13000294);
        Singleton<NGUIHelper>.instance.UIEventListenerChange(go, FriendListFlushClick);

        ExternalCallFriendAddList();
    }

    void FriendIDSearchClick(GameObject go)
    {
        // Input is checked before any request. Empty text shows one notice, and more than 10
        // characters shows another. For example, "abc" (3 characters) is sent, while an
        // 11-character ID is rejected.
        if (UtilManager.StringNullCheck(friendIDLabel.text) == true)
        {
            // 공백
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, FriendSearchOK, null, 13000293, 13000292);
        }
        else if (friendIDLabel.text.Length > 10)
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, FriendSearchOK, null, 13000293, 13000297);
        }
        else
        {
            // Cleared here because the callback appends results with AddRange.
            friendActionListSecond.Clear();

            Singleton<NetworkTableController>.instance.UserFriendSearch(friendIDLabel.text, FriendIDSearchCallBack);
        }
    }

    /// <summary>
    /// Search result handler: puts the refresh button into revert mode and shows the searched value
    /// inside text 13000296 in the input label. It then fills rows with the found users, each with
    /// only a right-hand INVITE_SEND action.
    /// </summary>
    void FriendIDSearchCallBack(string ret_code, string data)
    {
        UnitySingleton<DataManager>.instance.SetText(friendAddListFlushButtonLabel, 13000295);
        Singleton<NGUIHelper>.instance.UIEventListenerChange(friendAddListFlushButton.gameObject, FriendAddRevertClick);

        string searchValue = friendIDLabel.text;
        friendIDLabel.text = string.Format(string.Format(UnitySingleton<DataManager>.instance.GetText(13000296), searchValue));

        NetworkPacketProtocol.CFriend[] friendArray = UnitySingleton<NetworkTableHelper>.instance.GetSearchFriends();

        if (friendArray != null)
        {
            if (friendArray.Length > 0)
            {
                // The result array is fetched from NetworkTableHelper again here rather than
                // reusing friendArray.
                friendActionListSecond.AddRange(UnitySingleton<NetworkTableHelper>.instance.GetSearchFriends());

                if (friendActionListSecond != null && friendActionListSecond.Count > 0)
                {
                    UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL);

                    // Row count to keep. For example, 2 results fill rows 0 and 1, and
                    // DisableFriendItem(2) hides rows from index 2 on.
                    int dataMaxSize = friendActionListSecond.Count;
                    for (int i = 0; i < friendActionListSecond.Count; ++i)
                    {
                        // Exceptions from a single row are swallowed, so one bad entry does not
                        // stop the remaining rows from being filled.
                        try
                        {
                            SetFriendInfo(i, friendActionListSecond[i].use_char, friendActionListSecond[i].nick_name, friendActionListSecond[i].last_login_date, friendActionListSecond[i].user_idx);
                            SetFriendAction(i, FriendButtonActionType.NONE, FriendButtonActionType.INVITE_SEND);
                        }
                        catch
                        {
                        }
                    }

                    DisableFriendItem(dataMaxSize);

                    UnitySingleton<UIManager>.instance.LoadingPanelHide();
                }
                else
                {
                    DisableFriendItem(0);
                }
            }
            else
            {
                // Null or empty results clear the list and hide every row.
                friendActionListSecond.Clear();
                DisableFriendItem(0);
            }
        }
        else
        {
            friendActionListSecond.Clear();
            DisableFriendItem(0);
        }

        // Lays out the grid immediately instead of waiting for repositionNow.
        friendGrid.Reposition();
        NGUIHelper.SetTableReposition(false, friendGrid.gameObject, Vector3.up * 3f);
    }

    public void FriendSearchOK(GameObject go)
    {
    }


    /// <summary>
    /// Hides every active row whose stored friend index equals index; rows are not reordered, and
    /// the grid is flagged to lay out again.
    /// </summary>
    public void CloseFriendItem(int index)
    {
        for (int i = 0; i < friendItemList.Count; i++)
        {
            if (friendItemList[i] != null && friendItemList[i].gameObject.activeSelf == true)
            {
                if (friendItemList[i].GETFriendIndex == index)
                {
                    friendItemList[i].gameObject.SetActive(false);
                }
            }
        }

        friendGrid.repositionNow = true;
    }

    /// <summary>
    /// index is the first row to hide, so 0 hides the whole pool and the result count hides only
    /// the unused tail.
    /// </summary>
    private void DisableFriendItem(int index)
    {
        for (int i = index; i < friendItemList.Count; i++)
        {
            friendItemList[i].gameObject.SetActive(false);
        }
    }

    // Friend List Tap 부분
    public void FriendListClick(GameObject go)
    {
        // Re-clicking the tab that is already active does nothing.
        if (friendTapType == LANVAREX.FriendTapType.FRIEND_LIST)
        {
            return;
        }

        friendTapType = LANVAREX.FriendTapType.FRIEND_LIST;
        // Uses child 0 of the tab button as its selector. This only highlights the tab if that
        // child is the Friend_Select transform that Init stored, because FriendSelectorActivate
        // compares by reference.
        FriendSelectorActivate(go.transform.GetChild(0));

        // 통신을 위한 과정
        ExternalCallFriendList();
    }

    /// <summary>
    /// Clears the list and requests list type "2"; FriendListClickCallBack appends the results into
    /// the emptied list.
    /// </summary>
    public void ExternalCallFriendList()
    {
        friendActionList.Clear();

        // 2:상호친구
        Singleton<NetworkTableController>.instance.UserFriendList("2", FriendListClickCallBack);
    }


    /// <summary>
    /// Activates the row and fills its icon, name and third text. That third text is a login date
    /// for the friend and invite tabs, but "Lv. n" for the add list. The friend index is parsed
    /// only when non-empty: for example, "42" becomes 42, while a non-numeric string makes
    /// Convert.ToInt32 throw. An empty index keeps the row's previous value.
    /// </summary>
    public void SetFriendInfo(int friendItemListIndex, string friendCharacterID, string friendNickName, string friendLoginTime = "", string friendIndex = "")
    {
        friendItemList[friendItemListIndex].gameObject.SetActive(true);

        if (friendIndex != string.Empty)
        {
            friendItemList[friendItemListIndex].SetFriendIndex(Convert.ToInt32(friendIndex));
        }

        friendItemList[friendItemListIndex].SetFriendIcon(friendCharacterID);
        friendItemList[friendItemListIndex].SetFriendName(friendNickName);
        friendItemList[friendItemListIndex].SetFriendLatestLoginTime(friendLoginTime);
    }

    /// <summary>
    /// Sets both row buttons, then flags the grid for relayout on its next update.
    /// </summary>
    public void SetFriendAction(int friendItemListIndex, FriendButtonActionType leftButtonAction, FriendButtonActionType rightButtonAction)
    {
        friendItemList[friendItemListIndex].SetFriendButtonAction(FriendButtonDirection.LEFT, leftButtonAction);
        friendItemList[friendItemListIndex].SetFriendButtonAction(FriendButtonDirection.RIGHT, rightButtonAction);

        friendGrid.repositionNow = true;
    }

    // 통신을 거친 FriendList Tap
    void FriendListClickCallBack(string ret_code, string data)
    {
        // Mutual friends get MANDOO on the left and DELETE on the right. Delete state "2" matches
        // the list type that was requested.
        friendActionList.AddRange(UnitySingleton<NetworkTableHelper>.instance.GetHoldFriendList());

        if (friendActionList != null && friendActionList.Count > 0)
        {
            int dataMaxSize = friendActionList.Count;
            for (int i = 0; i < friendActionList.Count; ++i)
            {
                SetFriendInfo(i, friendActionList[i].use_char, friendActionList[i].nick_name, friendActionList[i].last_login_date, friendActionList[i].friend_idx);
                SetFriendAction(i, FriendButtonActionType.MANDOO, FriendButtonActionType.DELETE);
                friendItemList[i].SetFriendDeleteState("2");
            }

            DisableFriendItem(dataMaxSize);
        }
        else
        {
            DisableFriendItem(0);
        }

        FriendItemScroll();
    }

    /// <summary>
    /// Turns drag-scrolling on for every pooled row only when the grid's child list has more than 3
    /// entries. For example, 4 entries enable it and 3 disable it. The grid is then laid out
    /// immediately.
    /// </summary>
    private void FriendItemScroll()
    {
        bool isActivate = false;

        if (friendGrid.GetChildList().Count > 3)
        {
            isActivate = true;
        }
        else
        {
            isActivate = false;
        }

        for (int i = 0; i < friendItemList.Count; i++)
        {
            UIDragScrollView member = friendItemList[i].GetComponent<UIDragScrollView>();

            if (member != null)
            {
                member.enabled = isActivate;
            }
        }

        friendGrid.Reposition();
        NGUIHelper.SetTableReposition(false, friendGrid.gameObject, Vector3.up * 3f);
    }

    /// <summary>
    /// Add tab: ignored when already active; otherwise it highlights the tab and loads the pushed
    /// list.
    /// </summary>
    public void FriendAddClick(GameObject go)
    {
        if (friendTapType == LANVAREX.FriendTapType.FRIEND_ADD)
        {
            return;
        }

        friendTapType = LANVAREX.FriendTapType.FRIEND_ADD;
        FriendSelectorActivate(go.transform.GetChild(0));

        ExternalCallFriendAddList();
    }

    public void ExternalCallFriendAddList()
    {
        friendActionListSecond.Clear();

        // 0:가입은 했지만 untact_cnt가 0인 유저(친구추천)
        Singleton<NetworkTableController>.instance.UserFriendPushList(FriendAddClickCallBack);
    }

    void FriendAddClickCallBack(string ret_code, string data)
    {
        // Pushed-list rows show "Lv. " plus char_level in the login-time slot; for example, level
        // 12 shows "Lv. 12".
        friendActionListSecond.AddRange(UnitySingleton<NetworkTableHelper>.instance.GetPushFriendList());

        if (friendActionListSecond != null && friendActionListSecond.Count > 0)
        {
            UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.LITTLE_LOADING_PANEL);

            int dataMaxSize = friendActionListSecond.Count;
            for (int i = 0; i < friendActionListSecond.Count; ++i)
            {
                // As in the search callback, exceptions from a single row are swallowed so the
                // remaining rows are still filled.
                try
                {
                    SetFriendInfo(i, friendActionListSecond[i].use_char, friendActionListSecond[i].nick_name, "Lv. " + friendActionListSecond[i].char_level, friendActionListSecond[i].user_idx);
                    SetFriendAction(i, FriendButtonActionType.NONE, FriendButtonActionType.INVITE_SEND);
                }
                catch
                {
                }
            }

            DisableFriendItem(dataMaxSize);

            UnitySingleton<UIManager>.instance.LoadingPanelHide();
        }
        else
        {
            DisableFriendItem(0);
        }

        FriendItemScroll();
    }

    /// <summary>
    /// The social tab sends no request; it only highlights the tab and hides every friend row.
    /// </summary>
    public void FriendSocialClick(GameObject go)
    {
        if (friendTapType == LANVAREX.FriendTapType.FRIEND_SOCIAL)
        {
            return;
        }

        friendTapType = LANVAREX.FriendTapType.FRIEND_SOCIAL;
        FriendSelectorActivate(go.transform.GetChild(0));

        DisableFriendItem(0);
    }

    /// <summary>
    /// Invitation tab: clears the new mark, finds its selector by name rather than by child
    /// position, and requests list type "1".
    /// </summary>
    public void FriendAcceptClick(GameObject go)
    {
        if (friendTapType == LANVAREX.FriendTapType.FRIEND_INVITE)
        {
            return;
        }

        friendTapType = LANVAREX.FriendTapType.FRIEND_INVITE;
        FriendInviteNewMarkFlush(false);

        FriendSelectorActivate(go.transform.FindChild(friendSelect));

        friendActionList.Clear();

        // 1:본인 초대리스트
        Singleton<NetworkTableController>.instance.UserFriendList("1", FriendAcceptListClickCallBack);
    }

    void FriendAcceptListClickCallBack(string ret_code, string data)
    {
        // Received invitations get INVITE_ACCEPT on the left and DELETE on the right, with delete
        // state "1" to match the request type.
        friendActionList.AddRange(UnitySingleton<NetworkTableHelper>.instance.GetGainInviteFriendList());

        if (friendActionList != null && friendActionList.Count > 0)
        {
            int dataMaxSize = friendActionList.Count;
            for (int i = 0; i < friendActionList.Count; ++i)
            {
                SetFriendInfo(i, friendActionList[i].use_char, friendActionList[i].nick_name, friendActionList[i].last_login_date, friendActionList[i].friend_idx);
                SetFriendAction(i, FriendButtonActionType.INVITE_ACCEPT, FriendButtonActionType.DELETE);
                // 본인초대 이니까 구분지어서 보내자
                friendItemList[i].SetFriendDeleteState("1");
            }

            DisableFriendItem(dataMaxSize);
        }
        else
        {
            DisableFriendItem(0);
        }

        FriendItemScroll();
    }

    void FriendInviteNewMarkFlush(bool isActivate)
    {
        friendPanelNewMark.gameObject.SetActive(isActivate);
    }

    /// <summary>
    /// Relies on the three parallel lists sharing an index. The matching tab gets its highlight, a
    /// white caption and its action root; every other tab is dimmed to light yellow with its action
    /// root hidden. If nothing matches, all tabs are deselected.
    /// </summary>
    void FriendSelectorActivate(Transform activeSelector)
    {
        NGUIHelper.SetTableReposition(false, friendGrid.gameObject, Vector3.up * 3f);
        for (int i = 0; i < friendSelectList.Count; ++i)
        {
            if (friendSelectList[i] == activeSelector)
            {
                friendSelectList[i].gameObject.SetActive(true);
                friendLabelList[i].color = Color.white;
                friendSelectActionList[i].gameObject.SetActive(true);
            }
            else
            {
                friendSelectList[i].gameObject.SetActive(false);
                friendLabelList[i].color = CustomColor.NguiLightYellow;
                friendSelectActionList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deactivating the panel means the next activation runs OnEnable again, which rebuilds the
    /// rows; the new mark and its stored flag are also cleared.
    /// </summary>
    private void CloseEvent(GameObject go)
    {
        gameObject.SetActive(false);
        FriendInviteNewMarkFlush(false);
        CustomPlayerPrefs.SetBool(DataKey.friendRequestNew, false);
    }

    public override void OnDestroy()
    {
        // Unregisters the command first, so the command manager no longer holds a command for this
        // destroyed panel.
        Singleton<CommandManager>.instance.Remove(friendItemCloseCommandKey);
        base.OnDestroy();
    }
}
