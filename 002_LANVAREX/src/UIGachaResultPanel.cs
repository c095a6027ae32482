/*
 * Shows the result of one gacha draw and lets the player draw again or close. SetGachaResultInfo
 * stores the draw type and fills either the card layout or the stuff layout, and SetButtonState
 * then chooses the buttons; both price a repeat draw through GetGachaPrice, which also writes that
 * type's CustomPlayerPrefs key. A repick writes the type's key, asks the command manager to repeat
 * the draw and then closes. Closing clears all six keys, may hide the card result panel and
 * destroys this GameObject. Clicking the card toggles an enlarge tween.
 */
using UnityEngine;
using LANVAREX;

public class UIGachaResultPanel : UIPanelBase
{
	public GameObject repickButton; // 재뽑기 버튼
    public GameObject closeButton; // 닫기버튼
    public GameObject remainderButton;// 남은 횟수 버튼
    public GameObject scaleButton; // 큰 카드 보기 버튼


	public UISprite resultItemIcon; // 아이템 아이콘
    public UISprite resultItemIconGrade; // 아이템 등급
    public UISprite resultItemIconStar; // 아이템 성급

    public UILabel resultItemName; // 아이템 이름

    public UILabel resultItemSmallPlaceInfoKey1; // 보너스 슬롯
    public UILabel resultItemSmallPlaceInfoValue1; // 보너스 슬롯 value

    public UILabel resultItemSmallPlaceInfoKey2; // 강화레벨
    public UILabel resultItemSmallPlaceInfoValue2; // 강화 value

    public UILabel resultItemLevel; // 카드 레벨
    public UILabel remainderLabel; // 남은 카드 횟수

    public UILabel resultItemSmallStuffInfo; // 강화 재료 갯수 + 나 보유량
    public UILabel resultItemAmount; // 아이템 획득량 레이블
    public UILabel resultItemBigPlaceInfo; // 카드 정보

    public UITexture cardImage; // 획득 카드
    public UILabel cardIamageName; // 카드 이름


    public GameObject blackImage; // 검은 바탕
    /// <summary>
    /// Duration handed to each card tween when CardClick replays it.
    /// </summary>
    public float cardMoveTime;
    /// <summary>
    /// All UITweener components on cardImage, cached in OnEnable and replayed together by
    /// CardClick.
    /// </summary>
    private UITweener[] cardImageTweens;
    /// <summary>
    /// True while the card is shown enlarged with the black backdrop; it starts false, so the first
    /// click enlarges.
    /// </summary>
    bool cardTweenForward;

    /// <summary>
    /// Type of the last draw, set by SetGachaResultInfo; while it is still NONE, RePickButtonClick
    /// shows a popup instead of repicking.
    /// </summary>
    LANVAREX.GachaType finalGachaType = LANVAREX.GachaType.NONE; // 타입

    public UILabel labelRetry;
    public UILabel labelClose;
    public UISprite chanceSprite; // 서브 배경
    public UILabel chanceLabel; // 찬스 라벨
    public UISprite gachaSailSprite; // 캐쉬 or 게임머니


    /// <summary>
    /// Registers this panel with the lobby controller, wires every button (assignment replaces any
    /// earlier handler, so re-enabling does not stack them), sets the close label text and caches
    /// the card tweens.
    /// </summary>
    private void OnEnable()
    {
        Singleton<LobbyController>.instance.SetCardResultPanelCache(this);
        UIEventListener.Get(repickButton).onClick = RePickButtonClick;
        UIEventListener.Get(closeButton).onClick = CloseButtonClick;
        UIEventListener.Get(scaleButton).onClick = CardScaleButtonClick;
        UIEventListener.Get(remainderButton).onClick = RemainderButtonClick;
        UIEventListener.Get(cardImage.gameObject).onClick = CardClick;
        UnitySingleton<DataManager>.instance.SetText(labelClose, 13000237);
        cardImageTweens = cardImage.GetComponents<UITweener>();
    }

    protected override void PopupClose(GameObject go)
    {
    }

    public override void Init()
    {
        base.Init();
      
    }
    void RePickButtonClick(GameObject go)
    {
        // Without a recorded draw type there is nothing to repeat, so only a popup is shown; the
        // panel still closes below.
        if (finalGachaType == GachaType.NONE)
        {
            UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, NetworkOk, null, 0, 13000112);
        }
        else
        {
            // Writes the value for the type's own key before the repick command runs: stuff types
            // store 2400 or 8000, card types store 1. CloseButtonClick below then sets all six
            // keys back to 0.
            switch (finalGachaType)
            {
                case GachaType.STUFF_BASE:
                    CustomPlayerPrefs.SetIntData(DataKey.GachaNormalStuff, 2400);
                    break;
                case GachaType.STUFF_SPECIAL:
                    CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialStuff, 8000);
                    break;
                case GachaType.CARD_BASE:
                    CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCard, 1);
                    break;
				case GachaType.CARD_BASE_MULTIPLEPICK:
					CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCardSet, 1);
					break;
                case GachaType.CARD_SPECIAL:
                    CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCard, 1);
                    break;
				case GachaType.CARD_SPECIAL_MULTIPLEPICK:
					CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCardSet, 1);
					break;
            }
            // The command receives the type's name as a string, produced by
            // UtilManager.EnumToString.
            string s = UtilManager.EnumToString(finalGachaType);
            Singleton<CommandManager>.instance.Excute(UIEquipItemPickPanel.RepickCommand, s);
            // 실제 재구매
        }
        CloseButtonClick(null);
    }
    void RemainderButtonClick(GameObject go)
    {
        // Runs the card result panel's multiple-repick command to continue the series, then closes
        // this result panel.
        Singleton<CommandManager>.instance.Excute(UICardResultPanel.MultipleRepickCommand);
        CloseButtonClick(null);
    }

    void NetworkOk(GameObject go)
    {
    }
    void CardScaleButtonClick(GameObject go)
    {
        CardClick(null);
    }
    void CardClick(GameObject go)
    {
        // Flips direction on each click: false to true shows the backdrop and plays every tween
        // forward over cardMoveTime, and true to false hides it and plays them back.
        cardTweenForward = !cardTweenForward;
        blackImage.SetActive(cardTweenForward);
        for (int i = cardImageTweens.Length, idx = 0; idx < i; ++idx)
        {
            NGUIHelper.ResetUITween(cardImageTweens[idx], cardTweenForward, false, cardMoveTime);
        }
    }
    /// <summary>
    /// Clears all six gacha keys, hides or keeps the card result panel, advances the tutorial if it
    /// is unfinished, unloads the card texture and destroys this panel's GameObject.
    /// </summary>
    void CloseButtonClick(GameObject go)
    {   
        // 리셋
        CustomPlayerPrefs.SetIntData(DataKey.GachaNormalStuff, 0);
        CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialStuff, 0);
        CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCard, 0);
        CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCard, 0);
        CustomPlayerPrefs.SetIntData(DataKey.GachaNormalCardSet, 0);
        CustomPlayerPrefs.SetIntData(DataKey.GachaSpecialCardSet, 0);
		// Single draws always hide the card result panel. For the two multiple-pick types it is
		// hidden only when that panel's GETMultiGachaCount is below zero, so a series that is
		// still counting keeps it open.
		if(finalGachaType != GachaType.CARD_BASE_MULTIPLEPICK && finalGachaType != GachaType.CARD_SPECIAL_MULTIPLEPICK)
		{
			UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CARDPICKRESUTL_PANEL);
		}
		else
		{
			UICardResultPanel cardGacha = UnitySingleton<UIManager>.instance.GetActivePanel(UI_PANEL.CARDPICKRESUTL_PANEL).GetComponent<UICardResultPanel>();
			if(cardGacha && cardGacha.GETMultiGachaCount < 0)
			{
				UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.CARDPICKRESUTL_PANEL);
			}
		}
        // While TutorialAllClear is still 0, the tutorial panel's finger pointer is advanced as if
        // it had been clicked.
        if (CustomPlayerPrefs.GetIntData(TutorialKey.TutorialAllClear) == 0)
        {
            Singleton<LobbyController>.instance.GETTutorialPanel.ClickedFingerPoint();
        }
        if (cardImage != null && cardImage.mainTexture != null)
        {
            // 메모리 릭 때문에 추가함.
            Resources.UnloadAsset(cardImage.mainTexture);
            cardImage = null;
            Destroy(cardImage);
        }
        // On every close path, including after a repick, the panel's own GameObject is destroyed
        // rather than hidden.
        Destroy(gameObject);
    }

	/// <summary>
	/// Sets the draw order of this panel's UIPanel; a higher depth draws on top.
	/// </summary>
	public void SetPanelDepth(int depth)
	{
		GetComponent<UIPanel>().depth = depth;
	}

    /// <summary>
    /// Chooses the buttons for the result. REMAINDER_REPICK shows only the remainder button; REPICK
    /// shows the chance banner, the priced repick button and a close button; CLOSE shows only a
    /// centred close button. Any other value changes nothing.
    /// </summary>
    public void SetButtonState(GachaButtonType gachaButtonType)
    {
        switch (gachaButtonType)
        {
            case GachaButtonType.REMAINDER_REPICK:
                chanceLabel.gameObject.SetActive(false);
                chanceSprite.gameObject.SetActive(false);
                repickButton.SetActive(false);
                closeButton.SetActive(false);
                remainderButton.SetActive(true);
                break;
            case GachaButtonType.REPICK:
                chanceLabel.gameObject.SetActive(true);
                chanceLabel.text = UnitySingleton<DataManager>.instance.GetText(13000035);
                chanceSprite.gameObject.SetActive(true);

				// Prices depend on finalGachaType, so SetGachaResultInfo must run first. Stuff
				// types show a comma-grouped gold price, while card types put the price into
				// localized text 13000036 with the jewel sprite. GetGachaPrice also rewrites the
				// type's CustomPlayerPrefs key here.
				switch (finalGachaType)
				{
					case GachaType.STUFF_BASE:
						labelRetry.text = NGUIHelper.ReturnNumberAddComma(GetGachaPrice(DataKey.GachaNormalStuff));
						gachaSailSprite.spriteName = "image_gold";
						break;
					case GachaType.STUFF_SPECIAL:
						labelRetry.text = NGUIHelper.ReturnNumberAddComma(GetGachaPrice(DataKey.GachaSpecialStuff));
						gachaSailSprite.spriteName = "image_gold";
						break;
					case GachaType.CARD_BASE:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036),GetGachaPrice(DataKey.GachaNormalCard));
						gachaSailSprite.spriteName = "image_jewel";
						break;
					case GachaType.CARD_BASE_MULTIPLEPICK:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036),GetGachaPrice(DataKey.GachaNormalCardSet));
						gachaSailSprite.spriteName = "image_jewel";
						break;
					case GachaType.CARD_SPECIAL:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036),GetGachaPrice(DataKey.GachaSpecialCard));
						gachaSailSprite.spriteName = "image_jewel";
						break;
					case GachaType.CARD_SPECIAL_MULTIPLEPICK:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036), GetGachaPrice(DataKey.GachaSpecialCardSet));
						gachaSailSprite.spriteName = "image_jewel";
						break;
				}

                repickButton.SetActive(true);
                closeButton.SetActive(true);
                remainderButton.SetActive(false);
                // Close sits at x 136 beside the repick button, and the CLOSE case moves it back
                // to x 0; both use y -216 in local units.
                closeButton.transform.localPosition = Vector2.right * 136 + Vector2.up * -216;
                break;
            case GachaButtonType.CLOSE:
                chanceLabel.gameObject.SetActive(false);
                chanceSprite.gameObject.SetActive(false);
                repickButton.SetActive(false);
                closeButton.SetActive(true);
                remainderButton.SetActive(false);
                closeButton.transform.localPosition = Vector2.right * 0 + Vector2.up * -216;
                break;
        }
    }
    /// <summary>
    /// Maps finalGachaType to its booster table name and returns that row's price2. As a side
    /// effect it writes 2400, 8000 or 1 under boosterKey, the same numbers RePickButtonClick
    /// stores. Example: CARD_SPECIAL looks up booster_04 and stores 1 under the key it was given.
    /// </summary>
    int GetGachaPrice(string boosterKey)
    {
        string boosterName = string.Empty;
        switch (finalGachaType)
        {
            case GachaType.STUFF_BASE:
                boosterName = "booster_01";
                CustomPlayerPrefs.SetIntData(boosterKey, 2400);
                break;
            case GachaType.STUFF_SPECIAL:
                boosterName = "booster_02";
                CustomPlayerPrefs.SetIntData(boosterKey, 8000);
                break;
            case GachaType.CARD_BASE:
                boosterName = "booster_03";
                CustomPlayerPrefs.SetIntData(boosterKey, 1);
                break;
            case GachaType.CARD_SPECIAL:
                boosterName = "booster_04";
                CustomPlayerPrefs.SetIntData(boosterKey, 1);
                break;
			case GachaType.CARD_BASE_MULTIPLEPICK:
				boosterName = "booster_05";
				CustomPlayerPrefs.SetIntData(boosterKey, 1);
				break;
			case GachaType.CARD_SPECIAL_MULTIPLEPICK:
				boosterName = "booster_06";
				CustomPlayerPrefs.SetIntData(boosterKey, 1);
				break;
        }
        TableGacha gachaInfo = UnitySingleton<DataManager>.instance.GetGachaTableInfo(boosterName);
        return gachaInfo.price2;
    }

    /// <summary>
    /// 무기 획득창 셋팅
    /// </summary>
    /// <param name="type"></param>
    /// <param name="itemIconName">무기 / 아바타 / 강화재료</param>
    /// <param name="level">무기 / 아바타 - 레벨 / 강화재료 - 획득 개수</param>
    /// <param name="grade">무기 / 아바타 - 등급</param>
    /// <param name="name">무기 / 아바타 / 강화재료 - 이름</param>
    /// <param name="info">무기 / 아바타 / 강화재료 - 설명</param>
    /// <param name="smallInfo1">무기 / 아바타- 홀드 슬롯 beko 정보 키값/ 강화재료 - 내가 보유한 강화재료 개수</param>
    /// <param name="smallInfo1Value">무기 / 아바타- 홀드 슬롯 beko 정보 밸류</param>
    /// <param name="smallInfo2">무기 / 아바가 - 강화 레벨</param>
    public void SetGachaResultInfo(GachaType type, string itemIconName, string level, string grade, string starGrade, string name, string info, string smallInfo1, string smallInfo1Value = "", string smallInfo2 = "", string smallInfo2Value = "", int remainderCount = 0)
    {
		// Stored first because GetGachaPrice below, SetButtonState and RePickButtonClick all read
		// it.
		finalGachaType = type;
        switch (type)
        {
			case GachaType.CARD_BASE:
			case GachaType.CARD_SPECIAL:
			case GachaType.CARD_BASE_MULTIPLEPICK:
			case GachaType.CARD_SPECIAL_MULTIPLEPICK:
                gachaSailSprite.spriteName = "image_jewel";
                cardIamageName.text = name;
                scaleButton.SetActive(true);
                // The card art is loaded from the card path plus itemIconName; if nothing loads,
                // cardImage keeps its previous texture and active state.
                Texture2D cardTexture = Singleton<LobbyController>.instance.GetCardFromPath(string.Format("{0}{1}",NGUIResourcesPath.NGUICardPath,itemIconName));
                if(cardTexture)
                {
                    cardImage.mainTexture = cardTexture;
                    cardImage.gameObject.SetActive(true);
                }
                
                resultItemAmount.gameObject.SetActive(false);
                resultItemLevel.gameObject.SetActive(true);
                // For cards, level is the card level and is shown as, for example, "Lv 5"; the
                // stuff branch reuses the same argument as the obtained amount.
                resultItemLevel.text = string.Format("Lv {0}", level);
                resultItemSmallStuffInfo.gameObject.SetActive(false);
                resultItemSmallPlaceInfoKey1.gameObject.SetActive(true);
                resultItemSmallPlaceInfoKey1.text = smallInfo1;
                resultItemSmallPlaceInfoValue1.gameObject.SetActive(true);
                resultItemSmallPlaceInfoValue1.text = smallInfo1Value;
                resultItemSmallPlaceInfoKey2.gameObject.SetActive(true);
                resultItemSmallPlaceInfoKey2.text = smallInfo2;
                resultItemSmallPlaceInfoValue2.gameObject.SetActive(true);
                resultItemSmallPlaceInfoValue2.text = smallInfo2Value;

				// A zero count leaves remainderLabel untouched, so it keeps any text set earlier.
				if (remainderCount != 0)
				{
                    remainderLabel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001506), remainderCount);
				}

                switch (finalGachaType)
                {
                    case GachaType.CARD_BASE:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036),GetGachaPrice(DataKey.GachaNormalCard));
                        break;
					case GachaType.CARD_BASE_MULTIPLEPICK:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036), GetGachaPrice(DataKey.GachaNormalCardSet));
						break;
                    case GachaType.CARD_SPECIAL:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036), GetGachaPrice(DataKey.GachaSpecialCard));
                        break;
					case GachaType.CARD_SPECIAL_MULTIPLEPICK:
						labelRetry.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13000036), GetGachaPrice(DataKey.GachaSpecialCardSet));
                        break;
                }

                break;
            // Stuff results hide the card-only parts and show the amount and the owned-count text
            // passed in smallInfo1.
            case GachaType.STUFF_BASE:
            case GachaType.STUFF_SPECIAL:
                gachaSailSprite.spriteName = "image_gold";

                switch (finalGachaType)
                {
                    case GachaType.STUFF_BASE:
						labelRetry.text = NGUIHelper.ReturnNumberAddComma(GetGachaPrice(DataKey.GachaNormalStuff));
                        break;
                    case GachaType.STUFF_SPECIAL:
						labelRetry.text = NGUIHelper.ReturnNumberAddComma(GetGachaPrice(DataKey.GachaSpecialStuff));
                        break;
                }

                scaleButton.SetActive(false);
                resultItemLevel.gameObject.SetActive(false);
                resultItemAmount.gameObject.SetActive(true);
                resultItemAmount.text = string.Format("{0}", level);
                resultItemSmallStuffInfo.gameObject.SetActive(true);
                resultItemSmallPlaceInfoKey1.gameObject.SetActive(false);
                resultItemSmallPlaceInfoValue1.gameObject.SetActive(false);
                resultItemSmallPlaceInfoKey2.gameObject.SetActive(false);
                resultItemSmallPlaceInfoValue2.gameObject.SetActive(false);
                resultItemSmallStuffInfo.text = smallInfo1;
                break;
        }

        // Runs for every type, NONE included: grade "2" becomes sprite grade_2, and starGrade "4"
        // becomes star_4.
        resultItemIcon.spriteName = itemIconName;
        resultItemIconGrade.spriteName = string.Format("grade_{0}", grade);
        resultItemIconStar.spriteName = string.Format("star_{0}", starGrade);
        resultItemName.text = name;
        resultItemBigPlaceInfo.text = info;
    }

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
