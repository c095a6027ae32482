using UnityEngine;

/// <summary>
/// 카드 강화 후 카드 충돌이 일어났을 시 카드를 재부팅 하기 위한 커맨드 클래스.
/// </summary>
public class UICardUpgradeShowCompleteCommand : Command
{
    UICardUpgradePanel cardUpgradePanel;

    /// <summary>
    /// Adapter between the command keys and the upgrade panel. Excute() ends the move, and
    /// Excute(action) handles the collision.
    /// </summary>
    public UICardUpgradeShowCompleteCommand(UICardUpgradePanel upgradeCardPanel)
    {
        if (upgradeCardPanel != null)
        {
            cardUpgradePanel = upgradeCardPanel;
        }
    }

    public override bool Excute()
    {
        if (cardUpgradePanel != null)
        {
            //카드 iTween move Event.
            cardUpgradePanel.CardITweenMoveComplete();
        }
        else
        {
            Debug.LogError("cardUpgradePanel instance is null");
        }
        return base.Excute();
    }

    /// <summary>
    /// Runs the collision effects first and then the caller's callback. The callback is set to null
    /// before calling base, so base receives null and does not run it again.
    /// </summary>
    public override bool Excute(System.Action action)
    {
        if (cardUpgradePanel != null)
        {
            cardUpgradePanel.CardCollisionEvent();
        }
        else
        {
            Debug.LogError("cardUpgradePanel instance is null");
        }

        if (action != null)
        {
            action();
            action = null;
        }
        return base.Excute(action);
    }
}


/// <summary>
/// 카드 강화 연출 후 결과 패널.
/// </summary>
public class UICardUpgradePanel : UIPanelBase
{
    public UITexture cardFirst;                 //:강화 재료 카드 이미지.
    public UITexture cardSecond;                //:강화 완료 카드 이미지.
    public UILabel cardFirstName;               //:강화 재료 카드 이름.
    public UILabel cardSecondName;              //:강화 완료 카드 이름.
    public GameObject whiteScreen;              //:카드 충돌 시점에서 보여질 이펙트.
    public GameObject lightRotation;            //:카드 연출 이펙트.
    public GameObject spark;                    //:카드 충돌 이펙트.
    public UIPanel leftMaskPanel;               //:왼쪽 연출 카드 패널.    카드 충돌 이펙트를 하지 않기 위해서는 이 둘을 분리해야하는데 그럴 경우 카드 이미지의 깊이 조정을 해주어야함.
    public UIPanel rightMaskPanel;              //:오른쪽 연출 카드 패널.  카드 충돌 이펙트를 하지 않기 위해서는 이 둘을 분리해야하는데 그럴 경우 카드 이미지의 깊이 조정을 해주어야함.
    public UICardUpgradeController resultController;    //:카드 강화 완료 카드 정보.

    string srcCardId;
    public static string upgradePanelAlphaComplete = "upgradePanelAlphaComplete";
    public UILabel firstCardLevel;

    protected override void PopupClose(GameObject go)
    {
    }
    public override void Awake_Init()
    {
        base.Awake_Init();
        Singleton<CommandManager>.instance.Add(upgradePanelAlphaComplete,
            new UICardUpgradeShowCompleteCommand(this));
    }
    public override void Init()
    {
        base.Init();
    }
    public override void OnDestroy()
    {
        Singleton<CommandManager>.instance.Remove(upgradePanelAlphaComplete);
        base.OnDestroy();
    }

    /// <summary>
    /// UICardForgeInfoPanel 에서 upgrade 신호를 받으면 실행한다.
    /// </summary>
    /// <param name="srcCardID"></param>
    /// <param name="srcCardLoadName"></param>
    /// <param name="srcCardName"></param>
    /// <param name="desCardLoadName"></param>
    /// <param name="desCardName"></param>
    public void SetCardEvent(string srcCardID, string srcCardLoadName, string srcCardName,
        string desCardLoadName, string desCardName)
    {
        // Kept for WhiteScreenComplete, which looks up the upgrade result from this id.
        srcCardId = srcCardID;

        Texture2D tex = Singleton<LobbyController>.instance.GetCardFromPath(srcCardLoadName);
        Texture2D tex2 = Singleton<LobbyController>.instance.GetCardFromPath(desCardLoadName);
        cardFirst.mainTexture = tex;
        cardFirst.width = 460;
        cardFirst.height = 600;
        cardFirst.depth = 2;

        cardSecond.mainTexture = tex2;
        cardSecond.width = 460;
        cardSecond.height = 600;
        cardSecond.depth = 2;

        cardFirstName.text = srcCardName;
        cardSecondName.text = desCardName;
        //연출로 바로 가도록.
        PlayCardUpgrade();
    }
    public void PlayCardUpgrade()
    {   //연출.
        cardFirst.gameObject.SetActive(true);
    }

    /// <summary>
    /// 카드 충돌 애니메이션이 끝나기 전에 알파를 넣은 부분.
    /// </summary>
    public void CardFirstAlphaComplete()
    {
        // The helper components are added only if missing, so replaying the animation on the same
        // cards does not duplicate them.
        if (cardFirst.GetComponent<UICardUpgradeITweenEvent>() == null)
        {
            cardFirst.gameObject.AddComponent<UICardUpgradeITweenEvent>();
        }
        if (cardSecond.GetComponent<UICardUpgradeITweenEvent>() == null)
        {
            cardSecond.gameObject.AddComponent<UICardUpgradeITweenEvent>();
        }
        if (cardSecond.GetComponent<UIFinalCardController>() == null)
        {
            cardSecond.gameObject.AddComponent<UIFinalCardController>();
        }
        cardSecond.gameObject.SetActive(true);
    }

    /// <summary>
    /// TweenAlpha 는 각 카드의 시작이다.
    /// </summary>
    public void CardSecondAlphaComplete()
    {
        // The TweenPosition components are removed so they do not fight the iTween path move that
        // starts below.
        Destroy(cardFirst.GetComponent<TweenPosition>());
        Destroy(cardSecond.GetComponent<TweenPosition>());
        //연출 이후 카드 충돌 여부 체크.
        cardSecond.GetComponent<UIFinalCardController>().GETIsCollision = true;


        cardFirst.GetComponent<UICardUpgradeITweenEvent>().TweenEventStart();
        cardSecond.GetComponent<UICardUpgradeITweenEvent>().TweenEventStart();
    }

    /// <summary>
    /// 카드 충돌시 발동하는 이벤트 스타트.
    /// </summary>
    public void CardCollisionEvent()
    {
        //카드 충돌함과 동시에 마스크 해제해서 이펙트에 안맞게.
        UnitySingleton<AudioManager>.instance.PlaySound("No17", false, 0f);
        spark.SetActive(true);
        // Toggling each card off and on after reparenting makes NGUI pick up the new panel for
        // clipping.
        cardFirst.transform.parent = leftMaskPanel.transform;
        cardFirst.gameObject.SetActive(false);
        cardFirst.gameObject.SetActive(true);
        cardSecond.transform.parent = rightMaskPanel.transform;
        cardSecond.gameObject.SetActive(false);
        cardSecond.gameObject.SetActive(true);
    }

    /// <summary>
    /// 카드 iTweeen 이벤트 끝나기 직전.
    /// </summary>
    public void CardITweenMoveComplete()
    {
        UnitySingleton<AudioManager>.instance.StopSound("No17");
        whiteScreen.SetActive(true);
        spark.SetActive(false);
    }

    /// <summary>
    /// WhiteScreen 끝났을 시 이벤트.
    /// 다음 뽑기 결과창 이벤트 처리.
    /// </summary>
    public void WhiteScreenComplete()
    {
        whiteScreen.SetActive(false);
        TweenAlpha whiteAlpha = whiteScreen.GetComponent<TweenAlpha>();
        if (whiteAlpha)
        {
            whiteAlpha.enabled = true;
        }
        lightRotation.SetActive(true);
        //iTween 처리.
        if (cardFirst.GetComponent<iTween>())
        {
            Destroy(cardFirst.GetComponent<iTween>());
        }
        //스킬 카드 강화 정보 DB.
        LANVAREX.TableSkillCardUpgrade upgradeCardInfo = UnitySingleton<DataManager>.instance.GetSkillCardUpgradeInfo(srcCardId);
        //강화 결과 스킬 카드 DB.
        LANVAREX.TableSkillCard resultSkillInfo = UnitySingleton<DataManager>.instance.GetSkillCardInfo(upgradeCardInfo.afterID, "1");
        //결과카드 설정.
        Texture2D tex = Singleton<LobbyController>.instance.GetCardFromPath(
            string.Format("{0}{1}",LANVAREX.NGUIResourcesPath.NGUICardPath, resultSkillInfo.iconName));
        cardFirst.mainTexture = tex;
        cardFirst.width = 460;
        cardFirst.height = 600;
        cardFirst.depth = 2;
        cardFirstName.text = UnitySingleton<DataManager>.instance.GetSkillCardTxtName(resultSkillInfo.text1);
        firstCardLevel.text = "LV  1";
        //결과 카드 스케일 처리.
        cardFirst.transform.parent = transform;
        cardFirst.transform.localPosition = Vector3.zero;
        // Starts at half size; TweenScale grows it to full size after a 0.15 s delay over 0.35 s,
        // then calls ResultCardTweenScaleComplete.
        cardFirst.transform.localScale = Vector3.one * 0.5f;
        cardFirst.gameObject.SetActive(false);
        cardFirst.gameObject.SetActive(true);
        TweenScale scaleResult = cardFirst.GetComponent<TweenScale>();
        scaleResult.eventReceiver = this.gameObject;
        scaleResult.callWhenFinished = "ResultCardTweenScaleComplete";
        scaleResult.delay = 0.15f;
        scaleResult.from = Vector3.one * 0.5f;
        scaleResult.to = Vector3.one * 1f;
        scaleResult.duration = 0.35f;
        NGUIHelper.ResetUITween(scaleResult, true, false, 0.0f, true);
        //왼쪽과 오른쪽 분리. : 이펙트와 카드가 뒤섞여 이상하게 보였다
        leftMaskPanel.gameObject.SetActive(false);
        rightMaskPanel.gameObject.SetActive(false);

    }

    public void ResultCardTweenScaleComplete()
    {
        // The backdrop only becomes clickable after the result info is filled in, through
        // ResultScaleComplete.
        resultController.SetAction(ResultScaleComplete);
        resultController.gameObject.SetActive(true);
    }

    /// <summary>
    /// 카드 정보 입력이 완료됬을 시 발동하는 이벤트이다.
    /// 이 부분을 지나면 인벤토리 리스트를 다시 갱신하기 위한 과정.
    /// </summary>
    public void ResultScaleComplete()
    {
        Transform blur = transform.FindChild("BlurTexture");
        if (blur)
        {
            UIEventListener.SetOnClickEvent(blur.gameObject, CloseEvent);
        }
    }

    /// <summary>
    /// Three chained commands, each run as the previous one's callback: refresh the lobby inventory
    /// list, sort it, restore the character panel, and then destroy this panel.
    /// </summary>
    private void CloseEvent(GameObject go)
    {
        Singleton<CommandManager>.instance.Excute(UILobbyPanelNew.lobbyPanelInventoryListFlush, InventoryItemSort);
    }
    private void InventoryItemSort()
    {
        Singleton<CommandManager>.instance.Excute(UIInventoryPanel.inventorySortFlush, InventoryItemSortComplete);
    }
    private void InventoryItemSortComplete()
    {
        Singleton<CommandManager>.instance.Excute(UIInventoryPanel.revertCharacterInfoPanel);
        Resources.UnloadUnusedAssets();
        Destroy(this.gameObject);
    }

}
