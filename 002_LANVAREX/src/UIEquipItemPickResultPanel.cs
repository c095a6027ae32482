/*
 * Plays a gacha box-opening sequence that is chained by timers and tween callbacks. SetQuality
 * picks the closed box sprite and schedules SetInfo one second later. SetInfo shakes the box, and
 * ScaleAnimtaionStart then swaps in the open sprite and restarts the light tween. ChangeView reads
 * the booster log chosen by the ads and external flags, fills the icon, amount and grade, and
 * shows the gacha result panel. A click on the BG object fades the screen to black, ShowInfo hides
 * the animations and fades back, and EndEvent destroys the panel, whose OnDestroy clears the
 * lobby's gacha state.
 */
using UnityEngine;
using System;


public class UIEquipItemPickResultPanel : UIPanelBase
{
    public UISprite m_BGSprite;
    public GameObject m_ThreeLight;
    public UISprite m_BoxSprite;			// 실제 박스 상자 이미지
    public TweenScale m_LightObject;			// 박스 열렸을때 빛나는애니
    private TweenColor m_LightColor;			// 박스 클릭시 찬란하게 빛나는애니 + 박스 화면에 빛나면서 트윈(완성되면 호출)
    public GameObject m_AnimationObject;		// 박스 오픈할 때  필요한것들
    public GameObject m_Animation2Object;     // 뽑기 끝나고 시선을 유도할 용도로 사용되는 연출 object.
    public UISprite stuffResultIcon;
    public UILabel stuffResultAmount;
    public UISprite m_GradeText;

    /// <summary>
    /// When true, ChangeView reads the message booster log and the result panel gets a CLOSE button
    /// instead of REPICK.
    /// </summary>
    private bool isExternalCall = false;
    /// <summary>
    /// Makes WaitShowInfo run once, so repeated BG clicks cannot restart the fade; it is reset only
    /// in Awake_Init.
    /// </summary>
    private bool isLightClicked = false;
    /// <summary>
    /// Takes precedence over isExternalCall when ChangeView chooses which booster log to read.
    /// </summary>
    private bool isAdsGacha = false;

    /// <summary>
    /// Passed unchanged to SetGachaResultInfo; it stays NONE unless SetGachaType is called.
    /// </summary>
    private LANVAREX.GachaType gachaType = LANVAREX.GachaType.NONE;

    public override void Awake_Init()
    {
        base.Awake_Init();
        isLightClicked = false;
        isExternalCall = false;
        isAdsGacha = false;
    }

    //====================================================
    // 초기화
    //====================================================
    public override void Init()
    {
        base.Init();
    }

    public void SetExternalCall(bool isexternalCall)
    {
        isExternalCall = isexternalCall;
    }

    /// <summary>
    /// 뽑기의 종류를 알려줍니다. (장비를 뽑았는지 보물을 뽑았는지)
    /// </summary>
    public void SetGachaType(LANVAREX.GachaType type)
    {
        gachaType = type;
    }

    //뽑기등급에 따라 상자 및 이펙트 설정
    public void SetQuality(LANVAREX.GachaType gachaGrade)
    {
        // m_LightColor is only fetched here, so WaitShowInfo and ShowInfo rely on SetQuality
        // having run first.
        m_LightColor = m_LightObject.GetComponent<TweenColor>();
        // Other types keep the scene's sprite name; ScaleAnimtaionStart later needs "close" in the
        // name to swap it for "open".
        switch (gachaGrade)
        {
            case LANVAREX.GachaType.STUFF_BASE:
                {
                    m_BoxSprite.spriteName = "gacha_nomal_close";
                }
                break;
            case LANVAREX.GachaType.STUFF_SPECIAL:
                {
                    m_BoxSprite.spriteName = "gacha_rare_close";
                }
                break;
        }

        // Cancelling the pending call means several SetQuality calls start one shake, one second
        // after the last call.
        if (IsInvoking("SetInfo"))
            CancelInvoke("SetInfo");
        Invoke("SetInfo", 1f);
    }

    public void SetAdsGacha(bool isAds)
    {
        isAdsGacha = isAds;
    }

    protected override void PopupClose(GameObject go)
    {
        //팝업 닫기버튼 누를 시 밑에 타켓으로 되어있는 함수 실행(같은 팝업에 해당함수가 여러개 있을 때 구별하기 위함)
    }

    public void SetInfo()
    {
        //상자가 열릴 때 필요한 정보
        UnitySingleton<AudioManager>.instance.PlaySound("TakeCardSoundEffects", false, 0f);
        // The shake runs on a RollingShake added to the box; with the defaults it ticks every 0.1
        // s and AllStopShake fires after 3 s.
        RollingShake rolling = m_BoxSprite.gameObject.AddComponent<RollingShake>();

        rolling.revertShakeScaling = 0.3f;
        rolling.isRevertBasePos = true;

        rolling.SETShakeDelay = m_fShakeIntervalTime;
        rolling.StartShake(rolling, true);
        rolling.Invoke("AllStopShake", m_fShakeFullTime);

        // The open step follows the stop 0.1 s later: 3.1 s after SetInfo, or 4.1 s after
        // SetQuality with the defaults.
        Invoke("ScaleAnimtaionStart", m_fShakeFullTime + 0.1f);
    }

    /// <summary>
    /// Hidden from the inspector, so these defaults apply unless code changes them before SetInfo
    /// runs.
    /// </summary>
    [HideInInspector]
    public float m_fShakeIntervalTime = 0.1f;
    [HideInInspector]
    public float m_fShakeFullTime = 3f;

    private void ScaleAnimtaionStart()
    {
        // For example, "gacha_rare_close" becomes "gacha_rare_open".
        m_BoxSprite.spriteName = m_BoxSprite.spriteName.Replace("close", "open");
        NGUIHelper.ResetUITween(m_LightObject, true, false, 0, true);
    }

    public void ChangeView()
    {
        m_Animation2Object.SetActive(true);

        LANVAREX.TableStuff stuff = new LANVAREX.TableStuff();

        // Ads log first, then the message log, then entry 0 of the regular booster log, which must
        // hold at least one entry.
        if (isAdsGacha)
        {
            stuff = UnitySingleton<DataManager>.instance.GetStuffInfo(UnitySingleton<NetworkTableHelper>.instance.GetFreeBoosterLog().item_id);
            stuffResultAmount.text = UnitySingleton<NetworkTableHelper>.instance.GetFreeBoosterLog().amount;
        }
        else if (isExternalCall)
        {
            stuff = UnitySingleton<DataManager>.instance.GetStuffInfo(UnitySingleton<NetworkTableHelper>.instance.GetMsgBoosterLog().item_id);
            stuffResultAmount.text = UnitySingleton<NetworkTableHelper>.instance.GetMsgBoosterLog().amount;
        }
        else
        {
            stuff = UnitySingleton<DataManager>.instance.GetStuffInfo(UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog()[0].item_id);
            stuffResultAmount.text = UnitySingleton<NetworkTableHelper>.instance.GetBoosterLog()[0].amount;
        }

        stuffResultIcon.spriteName = stuff.iconName;

        // The grade sprite is only set up for a nonzero stuff id; a grade of "3" gives "grade_3",
        // while an empty, null or "0" grade hides the sprite.
        if (stuff.id != 0)
            if (stuff.itemGrade != string.Empty || stuff.itemGrade != "0" || stuff.itemGrade != null)
            {
                var grade = stuff.itemGrade;
                if (!string.IsNullOrEmpty(grade) && grade != "0")
                {
                    m_GradeText.spriteName = string.Format("grade_{0}", grade);
                    m_GradeText.MakePixelPerfect();
                }
                else
                    m_GradeText.gameObject.SetActive(false);
            }


        // A result panel that is already visible is hidden before ShowPanel opens it again.
        if (UnitySingleton<UIManager>.instance.PanelActiveSelf(UI_PANEL.PICK_RESULT_PANEL))
            UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.PICK_RESULT_PANEL);

        // The as-cast gives null if the panel is not a UIGachaResultPanel, and then the result
        // setup is skipped.
        UIGachaResultPanel pickResult = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.PICK_RESULT_PANEL, false) as UIGachaResultPanel;

        if (pickResult)
        {
            if (isExternalCall)
            {
                pickResult.SetButtonState(LANVAREX.GachaButtonType.CLOSE);
            }
            else
            {
                pickResult.SetButtonState(LANVAREX.GachaButtonType.REPICK);
            }

            pickResult.SetPanelDepth(1005);

            // If building the result info throws, for example in a text lookup, the panel falls
            // back to the "icon_upgradestone" icon and fixed text ids.
            try
            {
                pickResult.SetGachaResultInfo(gachaType, stuff.iconName, string.Empty, string.Empty, string.Empty,
                                                UnitySingleton<DataManager>.instance.GetStuffTxtName(stuff.text1),
                                                UnitySingleton<DataManager>.instance.GetStuffTxtInfo(stuff.text2),
                                                UnitySingleton<DataManager>.instance.GetStuffTxtInfo(stuff.text1),
                                                string.Empty, string.Empty, string.Empty, 0);
            }
            catch
            {
                pickResult.SetGachaResultInfo(gachaType, "icon_upgradestone", string.Empty, string.Empty, string.Empty,
                                                UnitySingleton<DataManager>.instance.GetStuffTxtName(27000029),
                                                UnitySingleton<DataManager>.instance.GetStuffTxtInfo(27000030),
                                                UnitySingleton<DataManager>.instance.GetStuffTxtInfo(27000029),
                                                string.Empty, string.Empty, string.Empty, 0);
            }
        }

        // The BG child of the box's parent is the only click target; without it, no click ever
        // reaches ShowInfo or EndEvent.
        Transform Light = m_BoxSprite.transform.parent.FindChild("BG");

        if (Light)
        {
            UIEventListener.SetOnClickEvent(Light.gameObject, WaitShowInfo);
        }
    }

    private void WaitShowInfo(GameObject go)
    {
        if (isLightClicked)
            return;
        isLightClicked = true;

        // NGUI calls callWhenFinished by name on eventReceiver, so ShowInfo runs after the 0.5 s
        // fade from clear to black.
        m_LightColor.eventReceiver = gameObject;
        m_LightColor.callWhenFinished = "ShowInfo";
        NGUIHelper.SetTweenColor(m_LightColor, Color.clear, Color.black, 0.5f);
    }

    public void ShowInfo()
    {
        // While the screen is black, the animation objects are hidden; then the screen fades back
        // to clear and EndEvent runs.
        m_AnimationObject.SetActive(false);
        m_Animation2Object.SetActive(false);
        m_LightColor.eventReceiver = gameObject;
        m_LightColor.callWhenFinished = "EndEvent";
        NGUIHelper.SetTweenColor(m_LightColor, Color.black, Color.clear, 0.5f);
    }

    public void EndEvent()
    {
        // Destroying the object triggers OnDestroy, which resets the lobby gacha flag.
        Destroy(gameObject);
    }

    //====================================================
    // 파괴자
    //====================================================
    public override void OnDestroy()
    {
        // The flag is cleared on every destruction, whatever path led here.
        Singleton<LobbyController>.instance.GETIsGachaState = false;
        base.OnDestroy();

    }

}
