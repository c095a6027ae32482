/*
 * Plays the card-draw reveal. Reset restores the card, its fragments, the effects and the clip
 * region, then loads the drawn card through SetCardInfo and schedules StartShakeEvent one second
 * later. StartShakeEvent shakes the card and raises the splinter flag. Update then grows the
 * splinter panel's clip region each frame until the set time has passed, and Explode scatters the
 * fragment rigidbodies and shows the grade. ShowInfo arms a click on the blur texture whose
 * handler opens the pick result panel. For multi picks, the shared multiGachaCount indexes the
 * booster log and is decremented there, so a later Reset reads the entry one index lower.
 */
using UnityEngine;

public class UICardResultPanel : UIPanelBase {

    
    public GameObject m_AniParent;
    public UITexture m_CardTexture;

    public UISprite m_CardBackSprite;
    /// <summary>
    /// Card back sprite size, captured in Reset; SetPanelSize grows the clip region toward it.
    /// </summary>
    float m_fSpriteWidth;
    float m_fSpritelHeight;
    
    /// <summary>
    /// Assigned only when StartShakeEvent adds the RollingShake component; Update stops the shake
    /// through it after the explosion.
    /// </summary>
    RollingShake m_shake;

    public UILabel mCardLevel;

    public UIPanel m_splinterPanel;
    public GameObject m_m_splinterSprite;

    /// <summary>
    /// Clip size at factor zero, fixed by Reset at 100 by 120.
    /// </summary>
    float m_PanelBaseWidth;
    float m_PanelBaseHight;
    /// <summary>
    /// Seconds over which Update grows the clip region; once the timer reaches it, Explode runs.
    /// </summary>
    public float m_splinterAnimtionTime;
    /// <summary>
    /// Handed to the shake as its delay each time StartShakeEvent runs.
    /// </summary>
    public float m_shakePeriod = 0.02f;

    float m_splinterTimer;
    /// <summary>
    /// Raised by StartShakeEvent and cleared by Update once the explosion fires; while it is set,
    /// Update drives the clip growth.
    /// </summary>
    bool m_isSplinterAnimation;
    
    public GameObject m_LightObject;
    public GameObject m_LightRotateObject;
    public GameObject m_PieceParnet;

    public UILabel cardImageName;

    LANVAREX.GachaType gachaType = LANVAREX.GachaType.NONE;

    public GameObject gradeTextParent;
    public UISprite m_GradeText;

    public UISubPanelController subPanelController;

    /// <summary>
    /// Filled by Explode before any force is applied, so Reset can put each piece back; null until
    /// the first explosion.
    /// </summary>
    private Vector3[] cardFragmentLocalPositions;

    /// <summary>
    /// 조각 날아가는 힘 
    /// </summary>
    public float m_PriceForce = 10;
    /// <summary>
    /// Index into the booster log for multi picks; CloseEvent decrements it after each result panel
    /// opens.
    /// </summary>
    int multiGachaCount = 0;
    bool isMessageBoxItem = false;
    /// <summary>
    /// Command key registered in Awake_Init and removed in OnDestroy.
    /// </summary>
    public static readonly string MultipleRepickCommand = "MultipleRepickCommand";

    /// <summary>
    /// 뽑기 패널 State.\n
    /// 공용캐릭터 화면에서 왔는지 구분하기 위해서.
    /// </summary>
    LANVAREX.GachaButtonType gachaButtonType = LANVAREX.GachaButtonType.NONE;
    public int GETMultiGachaCount
    {
        get
        {
            return multiGachaCount;
        }
    }

    protected override void PopupClose(GameObject go)
    {

    }
    public override void Awake_Init()
    {
        base.Awake_Init();
        isMessageBoxItem = false;
        if(mCardLevel != null)
            mCardLevel.text = "Lv 1";
        gachaButtonType = LANVAREX.GachaButtonType.NONE;
        // The command stays bound to this instance until OnDestroy removes the key.
        Singleton<CommandManager>.instance.Add(MultipleRepickCommand, new UICardResultPanelMultipleRepickCommand(this));
    }

    public override void Init()
    {
        base.Init();
    }
    /// <summary>
    /// 뽑기 갯수를 저장한다. 갯수를 가지고 n회 뽑기 처리를 함.
    /// </summary>
    /// <param name="count"></param>
    public void SetMultipleGachaCount(int count)
    {
        // The count must be a valid index into the booster log array, because SetCardInfo and
        // CloseEvent both read logData[count] directly.
        multiGachaCount = count;
    }

    public void SetExternalCall(LANVAREX.GachaButtonType buttonType)
    {
        // Later decides which button OpenGachaResultPanel shows on the result panel.
        gachaButtonType = buttonType;
    }
    /// <summary>
    /// 뽑기 패널에서 어떤 뽑기 인지 저장해둠.
    /// </summary>
    /// <param name="type"></param>
    public void SetGachaType(LANVAREX.GachaType type)
    {
        gachaType = type;
    }
    /// <summary>
    /// 메세지함에서 넘어왔는지 체크. 테이블을 다르게 참조시키기 위함.
    /// </summary>
    /// <param name="isUse"></param>
    public void SetMessageBoxItem(bool isUse)
    {
        isMessageBoxItem = isUse;
    }
    /// <summary>
    /// 갖고있던 정보를 리셋.
    /// </summary>
    public void Reset()
    {
        m_AniParent.transform.localPosition = Vector3.zero;
        m_m_splinterSprite.transform.localPosition = Vector3.zero;
        m_splinterTimer = 0;
        m_isSplinterAnimation = false;
        //2014-11-27. 카드 뒷면 하얗게 변하는 거
        m_CardBackSprite.GetComponent<UISprite>().spriteName = "card";
        m_CardBackSprite.GetComponent<UISprite>().color = Color.white;
        // The white-out tween is parked at 1 to 0 and disabled; Explode restarts it.
        TweenAlpha alpha = m_CardBackSprite.GetComponent<TweenAlpha>();
        alpha.from = 1;
        alpha.to = 0;
        alpha.enabled = false;
        Transform blur = transform.FindChild("BlurTexture");
		if (blur) {
			blur.gameObject.SetActive(true);
			// Drops any click handler ShowInfo attached, so a tap during the next reveal does not
			// open the result panel early.
			UIEventListener.ReleaseListener (blur.gameObject);
		}

        //2014-11-20. 카드가 조각나는 애니메이션이 재생될 때, 원래 있던 카드의 위치로 돌아가게 하기 위함.
        if (cardFragmentLocalPositions != null && cardFragmentLocalPositions.Length > 0)
        {
            // Child i goes back to the position Explode recorded at index i, with its velocity and
            // rotation cleared.
            for (int i = 0; i < m_PieceParnet.transform.childCount; i++)
			{
				Transform pieces = m_PieceParnet.transform.GetChild(i);
				if(pieces){
					pieces.GetComponent<Rigidbody>().velocity = Vector3.zero;
					pieces.localEulerAngles = Vector3.zero;
					pieces.localPosition = cardFragmentLocalPositions[i];
				}
			}	
        }
        m_PieceParnet.SetActive(false);
        m_m_splinterSprite.SetActive(true);
        m_LightRotateObject.SetActive(false);
        gradeTextParent.SetActive(false);
        m_LightObject.SetActive(false);
        m_GradeText.GetComponent<UISprite>().color = Color.white;
        m_GradeText.transform.localScale = Vector3.one * 3f;
        m_fSpriteWidth = m_CardBackSprite.width;
        m_fSpritelHeight = m_CardBackSprite.height;
        Vector4 rect = m_splinterPanel.baseClipRegion;
        rect.z = 100;
        // In the clip vector, z and w are the width and height; the reveal starts from a 100 by
        // 120 window.
        rect.w = 120;

        m_PanelBaseWidth = rect.z;
        m_PanelBaseHight = rect.w;

        m_splinterPanel.baseClipRegion = rect;
        // Reads gachaType, isMessageBoxItem and multiGachaCount, so these setters must be called
        // before Reset.
        SetCardInfo();
        m_splinterPanel.gameObject.SetActive(false);
        subPanelController.ExternalSetPanel(null);
        // Cancelling a pending call first keeps two quick Resets from starting the shake twice.
        if (IsInvoking("StartShakeEvent"))
        {
            CancelInvoke("StartShakeEvent");
        }
        Invoke("StartShakeEvent", 1f);
    }
    private void StartShakeEvent()
    {
        m_splinterPanel.gameObject.SetActive(true);
        m_isSplinterAnimation = true;
        // The shake component is added only once; later Resets reuse it.
        if (m_AniParent.GetComponent<RollingShake>() == null)
        {
            m_shake = m_AniParent.AddComponent<RollingShake>();
        }
        // 쉐이크 완성 후 원위치
        m_shake.revertShakeScaling = 0.3f;
        m_shake.isRevertBasePos = true;
        m_shake.SETShakeDelay = m_shakePeriod;
        m_shake.enabled = true;
        // Turning on the flag lets Update begin widening the clip region on the next frame.
        m_shake.StartShake(m_shake,true);
        
        //다다다다다다다카드
        UnitySingleton<AudioManager>.instance.PlaySound("TakeCardSoundEffects", false, 0f);
    }
    void SetPanelSize( float factor )
    {
        // Blends linearly from the base size to the sprite size. For example, with a base width of
        // 100, a sprite width of 300 and factor 0.5, the width is 100*0.5 + 300*0.5 = 200.
        float fInvert = 1 - factor;
        Vector4 rect = m_splinterPanel.baseClipRegion;
        rect.z = m_PanelBaseWidth * fInvert  +  m_fSpriteWidth * factor   ;
        rect.w = m_PanelBaseHight * fInvert + m_fSpritelHeight * factor;
        m_splinterPanel.baseClipRegion = rect;
    }

    public void SetCardInfo()
    {
        LANVAREX.TableSkillCard tableCardInfo = new LANVAREX.TableSkillCard();
        // Any other gacha type, including NONE, keeps the empty TableSkillCard created above.
        switch (gachaType)
        {
            case LANVAREX.GachaType.CARD_BASE:
            case LANVAREX.GachaType.CARD_SPECIAL:
                {   //2014-10-15 : 카드 정보 참조 관련 처리.(보유X, 보유O)
                    NetworkPacketProtocol.CBoosterLog logData = null;
                    if (isMessageBoxItem == true)
                    {   //메세지함에서 넘어왔을 경우.
                        logData = UnitySingleton<NetworkTableHelper>.instance.GetMsgBoosterLog();
                    }
                    else
                    {
                        // A single pick not coming from the message box uses the first log entry.
                        logData = UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog()[0];
                    }
                    tableCardInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(logData.item_id, "0");
                }
                break;
                //multi
            case LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK:
            case LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK:
                {   //2014-10-2 : 카드 정보 참조 관련 처리.(보유X, 보유O)
                    NetworkPacketProtocol.CBoosterLog[] logData = UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog();
                    // Uses the current count as the index, so the card shown matches the entry
                    // CloseEvent will report next.
                    tableCardInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(logData[multiGachaCount].item_id, "0");
                }
                break;
        }

        //2014-10-15 : 카드 등급에 따른 그래픽.
        Texture2D tex2 = Singleton<LobbyController>.instance.GetCardFromPath(
            string.Format("{0}{1}", LANVAREX.NGUIResourcesPath.NGUICardPath, tableCardInfo.iconName));
        m_CardTexture.mainTexture = tex2;
        //카드 등급.
        int tempStar = tableCardInfo.gradeStar;
        string fileName = string.Empty;
        // Stars 1 and 2 share the same sprite but report different achievement keys. Any star
        // value outside 1 to 5 leaves fileName empty.
        if (tempStar == 1 || tempStar == 2)
        {
            fileName = "c";
            if (tempStar == 1)
            {
                UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Card_D, true);
            }
            else if (tempStar == 2)
            {
                UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Card_C, true);
            }
        }
        else if (tempStar == 3)
        {
            fileName = "b";
            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Card_B, true);
        }
        else if (tempStar == 4)
        {
            fileName = "a";
            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Card_A, true);
        }
        else if (tempStar == 5)
        {
            fileName = "s";
            UnitySingleton<SocialPlayController>.instance.QuestCheck(LANVAREX.GoogleAchievementKey.Achievement_Card_S, true);
        }
        // For example, gradeStar 4 gives fileName "a" and the sprite name grade_a.
        m_GradeText.spriteName = string.Format("grade_{0}", fileName);
        m_GradeText.MakePixelPerfect();
        // Restarts the grade text's fade and scale tweens so they replay for each card.
        NGUIHelper.ResetUITween(m_GradeText.GetComponent<TweenAlpha>(), true, false, 0.0f, true);
        NGUIHelper.ResetUITween(m_GradeText.GetComponent<TweenScale>(), true, false, 0.0f, true);

        //카드 이름.
        cardImageName.text = UnitySingleton<DataManager>.instance.GetSkillCardTxtName(tableCardInfo.text1);
    }
    /// <summary>
    /// 획득 카드 결과 패널 오픈.
    /// </summary>
    /// <param name="skillCardInfo"></param>
    private void OpenGachaResultPanel(LANVAREX.TableSkillCard skillCardInfo)
    {
        // An open result panel is hidden first, so the ShowPanel below always works on a fresh
        // show.
        if (UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.PICK_RESULT_PANEL))
        {   //: 기존에 패널이 있으면, 닫아주고
            UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.PICK_RESULT_PANEL);
        }
        UIGachaResultPanel panel = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.PICK_RESULT_PANEL, false) as UIGachaResultPanel;
        if (panel)
        {
            //캐릭터화면에서 왓는지 구분해서 로비에서 온거면 다시뽑기 버튼을 활성화 한다.
            if (multiGachaCount == 0)
            {
                // CloseEvent calls this before decrementing, so zero means the last card of a
                // multi pick. A CLOSE button type from outside is kept; otherwise the re-pick
                // button is offered.
                if(gachaButtonType == LANVAREX.GachaButtonType.CLOSE)
                {
                    panel.SetButtonState(gachaButtonType);
                }
                else
                {
                    panel.SetButtonState(LANVAREX.GachaButtonType.REPICK);
                }
            }
            else
            {
                panel.SetButtonState(gachaButtonType);
            }
            // A fixed depth of 1021 keeps the result panel drawn over this reveal.
            panel.SetPanelDepth(1021);
            //2014-10-15 : 스킬 카드 정보 text ID.
            string tempBattleInfo = Singleton<InventoryController>.instance.SetSkillCardStatInfo(skillCardInfo);
            // Passes the current count so the result panel knows how many multi-pick cards remain.
            panel.SetGachaResultInfo(gachaType, skillCardInfo.iconName, "1", skillCardInfo.grade, skillCardInfo.gradeStar.ToString(),
                cardImageName.text, tempBattleInfo,
                UnitySingleton<DataManager>.instance.GetSkillCardTxtInfo(skillCardInfo.text2), skillCardInfo.max_Tresure_Value.ToString(), UnitySingleton<DataManager>.instance.GetSkillCardTxtInfo(skillCardInfo.text3), skillCardInfo.use_SP.ToString(), multiGachaCount);
        }
    }

    // Update is called once per frame
    void Update () {
        if (m_isSplinterAnimation )
        {
            m_m_splinterSprite.transform.localPosition = Vector3.zero;
            m_splinterTimer += Time.deltaTime;
            // The factor climbs from 0 toward 1 as the timer approaches the set time. With a zero
            // time, the check below fires on the first frame.
            SetPanelSize(m_splinterTimer / m_splinterAnimtionTime);
            if (m_splinterAnimtionTime <= m_splinterTimer)
            {

                m_PieceParnet.SetActive(true);
                m_isSplinterAnimation = false;
                Explode();
                Vector4 rect = m_splinterPanel.baseClipRegion;
                // After the explosion, the clip region is widened to 1136 by 640.
                rect.z = 1136f;
                rect.w = 640f;

                m_splinterPanel.baseClipRegion = rect;
                m_m_splinterSprite.SetActive(false);
                // The shake is stopped and its object returned to the origin before the component
                // is disabled.
                m_shake.StopShake(0);
                m_shake.transform.localPosition = Vector3.zero;
                m_shake.enabled = false;
            }
        }
    }

    void Explode()
    {

        Rigidbody[] rigidbody = m_PieceParnet.GetComponentsInChildren<Rigidbody>();
        // Positions are saved before any force is applied, so Reset gets the resting layout.
        cardFragmentLocalPositions = new Vector3[rigidbody.Length];
        int ArrCount = rigidbody.Length;
        Vector3 explosionPos = transform.position;
        for (int i = 0; i < ArrCount; i++)
        {
            cardFragmentLocalPositions[i] = rigidbody[i].gameObject.transform.localPosition;
            // With a radius of 0, each piece receives the full force no matter how far it is from
            // the panel's position.
            rigidbody[i].AddExplosionForce(m_PriceForce, explosionPos, 0);
        }
        m_CardBackSprite.spriteName = "card_white";

        // Restarts the card back's tween on the white sprite, producing the white-out.
        NGUIHelper.ResetUITween(m_CardBackSprite.GetComponent<UITweener>(), true, false, 0.0f, true);
        m_LightRotateObject.SetActive(true);
        gradeTextParent.SetActive(true);
        m_LightObject.SetActive(false);
    }

    /// <summary>
    /// 카드 획득시 활성화된 화면에 대해서 z축이 고정.
    /// 해당 함수 호출됬다는 것은 카드을 획득했다는 얘기임.
    /// </summary>
    public void ShowInfo()
    {
        Transform blur = transform.FindChild("BlurTexture");

        if (blur)
        {
            blur.gameObject.SetActive(true);
            // From here on, a tap on the blur texture runs CloseEvent; Reset removes this handler
            // again.
            UIEventListener.SetOnClickEvent(blur.gameObject, CloseEvent);
        }
    }
    private void CloseEvent(GameObject go)
    {
        ///<< : 카드 화면에서 유지하기 위한 재료
        Transform blur = transform.FindChild("BlurTexture");
        if (blur)
        {
            blur.gameObject.SetActive(false);
        }
        //일반 뽑기와 다회 뽑기는 별도 처리.
        LANVAREX.TableSkillCard tableInfo = new LANVAREX.TableSkillCard();
        // Multi picks index the log by the shared count; single picks use the message-box log or
        // the first entry, as in SetCardInfo.
        if (gachaType == LANVAREX.GachaType.CARD_BASE_MULTIPLEPICK ||
            gachaType == LANVAREX.GachaType.CARD_SPECIAL_MULTIPLEPICK)
        {   //n회 뽑기면.
            NetworkPacketProtocol.CBoosterLog[] logData = UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog();
            tableInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(logData[multiGachaCount].item_id, "0");
            OpenGachaResultPanel(tableInfo);
            // The decrement follows the panel opening, so the panel receives the index of the card
            // just shown.
            multiGachaCount--;
        }
        else
        {   //일반 뽑기면.
            NetworkPacketProtocol.CBoosterLog logData = null;
            if (isMessageBoxItem == true)
            {   //메세지함에서 넘어왔을 경우.
                logData = UnitySingleton<NetworkTableHelper>.instance.GetMsgBoosterLog();
            }
            else
            {
                logData = UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog()[0];
            }
            tableInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(logData.item_id, "0");
            OpenGachaResultPanel(tableInfo);
        }

        // While the tutorial is not cleared, the tutorial panel is shown again after each result.
        if (CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear) == 0) 
        {
            Singleton<LobbyController>.instance.GETTutorialPanel.gameObject.SetActive(true);
            Singleton<LobbyController>.instance.GETTutorialPanel.ExternalCall();
        }
    }
    public override void OnDestroy()
    {
        // Pairs with the registration in Awake_Init.
        Singleton<CommandManager>.instance.Remove(MultipleRepickCommand);
        Singleton<LobbyController>.instance.GETIsGachaState = false;
        if (m_CardTexture != null && m_CardTexture.mainTexture != null)
        {
            m_CardTexture = null;
            Destroy(m_CardTexture);
        }
        // Frees textures left unreferenced after this panel is torn down.
        Resources.UnloadUnusedAssets();
        Destroy(this.gameObject);
        base.OnDestroy();
    }
}
