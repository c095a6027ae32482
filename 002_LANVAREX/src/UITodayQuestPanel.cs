/*
 * Shows today's quest: one star per completed quest, the current quest's text and progress, its
 * reward, and a claim button. SetQuest loads the quest list and TodayQuestConfirm redraws from the
 * server's count of completed quests plus progress kept in CustomPlayerPrefs. Claiming sends the
 * current quest id to the server, and on success the reward box opens with a handler that can show
 * the all-clear bonus. Init registers commands so other code can show, hide or refresh the panel
 * by key.
 */
using UnityEngine;
using System.Collections.Generic;
using LANVAREX;

/// <summary>
/// Menu에 있는 TodayQuest UI 정보를 보여주는데 사용됨
/// </summary>
public class UITodayQuestPanel : UIPanelBase {
	public static readonly string todayQuestFlush = "todayQuestFlush";
	public static readonly string todayQuestActive = "todayQuestActive";
	public static readonly string todayQuestDeActive = "todayQuestDeActive";
	
	/// <summary>
	/// Reaching this many completed quests switches the panel to its all-clear state.
	/// </summary>
	public static readonly int MaxTodayQuestNumber = 3;
	
	public enum GetButtonColor {
		Gray,
		Red
	}

	public UILabel questArchiveStateLabel;
	public UILabel questInfoLabel;
	public UISprite[] stars;

	public GameObject getButton;
	public UISprite getButtonSprite;
	public UISpriteAnimation getButtonSpriteAnimation;

	/// <summary>
	/// Filled by SetQuest. TodayQuestConfirm indexes it, so SetQuest must run before the first
	/// confirm or flush command.
	/// </summary>
	LANVAREX.TodayQuestInfo[] todayQuests;

	public GameObject rewardBoxRoot;

	public UISprite rewardIcon;
	public UILabel rewardAmount;

	public UILabel rewardTopText;

	protected override void PopupClose (GameObject go) {
	}

	public override void Awake_Init () {
		base.Awake_Init ();
	}
	
	public override void Init () {
		base.Init ();
		
		UnitySingleton<DataManager>.instance.SetText (questArchiveStateLabel, 13001446);
		UnitySingleton<DataManager>.instance.SetText (rewardTopText, 13001447);
		
		Singleton<CommandManager>.instance.Add(UITodayQuestPanel.todayQuestFlush, new TodayQuestFlushCommand(this));
		Singleton<CommandManager>.instance.Add(UITodayQuestPanel.todayQuestActive, new TodayQuestActiveCommand(this));
		Singleton<CommandManager>.instance.Add(UITodayQuestPanel.todayQuestDeActive, new TodayQuestDeActiveCommand(this));
	}

	public override void OnDestroy() {
		base.OnDestroy ();
		
		Singleton<CommandManager>.instance.Remove(UITodayQuestPanel.todayQuestFlush);
	}

	/// <summary>
	/// 받아온 퀘스트 정보로 UI 로 보여준다.
	/// </summary>
	public void SetQuest() {
		todayQuests = UnitySingleton<DataManager>.instance.GetTodayQuests();

		TodayQuestConfirm();
	}

	/// <summary>
	/// Leaves {0}/{1} in the text for SetQuestArchive to fill, so the order of the two calls
	/// matters. For example, info "Hunt" and unit "x" give "Hunt {0}/{1}x", which becomes "Hunt
	/// 2/5x". A unit containing "0" is dropped.
	/// </summary>
	private void SetQuestInfoLabel(bool isTodayQuestAllClear, string questInfo, string questUnit = "") {
		if (isTodayQuestAllClear) {
			questInfoLabel.text = questInfo;
			questInfoLabel.color = Color.green;
		} else {
			if(questUnit.Contains("0")) {
				questInfoLabel.text = questInfo + " {0}/{1}";
				return;
			}
			questInfoLabel.text = questInfo + " {0}/{1}" + questUnit;
		}
	}

	private void SetQuestArchive(int currentArchive, int maxArchive) {
		questInfoLabel.text = string.Format (questInfoLabel.text, currentArchive, maxArchive);
	}

	public void SetStar(int starNumber) {
		// Only turns stars on, from index 0 upward, and stars from starNumber on keep their
		// current state.
		for (int starCnt = 0; starCnt < starNumber; ++starCnt) {
			stars [starCnt].gameObject.SetActive(true);
		}
	}

	private void SetRewardInfo(string iconName, int amount) {
		// While the reward box is showing, the icon and amount stay as they are.
		if (rewardBoxRoot.activeSelf)	return;

		rewardIcon.spriteName = iconName;
		rewardAmount.text = amount.ToString();
	}

	private void SetButtonColor(GetButtonColor getButtonColor) {
		switch (getButtonColor) {
		case GetButtonColor.Gray:
			getButtonSprite.spriteName = "button_get_off";
			getButtonSpriteAnimation.gameObject.SetActive(false);
			break;
		case GetButtonColor.Red:
			getButtonSprite.spriteName = "button_get_on";
			getButtonSpriteAnimation.gameObject.SetActive(true);
			break;
		}
		// Switching the sprite object off and on makes Unity run its OnDisable and OnEnable again
		// after the sprite change.
		getButtonSprite.gameObject.SetActive (false);
		getButtonSprite.gameObject.SetActive (true);
	}

	public void Active(bool isActivate) {
		gameObject.SetActive (isActivate);
	}
	
	/// <summary>
	/// 퀘스트 완료 여부를 확인하여 UI를 갱신한다.
	/// </summary>
	public void TodayQuestConfirm() {
		// Completed quests come from the server data, and their count is both the star count and
		// the 0-based index of the current quest.
		NetworkPacketProtocol.CTodayQuest[] completeQuests = UnitySingleton<NetworkTableHelper>.instance.GetTodayQuest();

		int questNumber = 0;
		if (completeQuests.Length > 0) {
			questNumber = completeQuests.Length;
		}
		
		SetStar (questNumber);
		if (questNumber == MaxTodayQuestNumber) {
			SetQuestInfoLabel (true, UnitySingleton<DataManager>.instance.GetText(13001445));
			SetButtonColor(GetButtonColor.Gray);

			UIEventListener.ReleaseListener(getButton);
		}
		else {
			// For example, one completed quest makes todayQuests[1] current. Its id is saved so
			// GetButtonClicked can send it later.
			int questIndex = todayQuests[questNumber].questID;
			CustomPlayerPrefs.SetIntData (TodayQuestKey.todayPlayingQuestID, questIndex);
			SetQuestInfoLabel (false, UnitySingleton<DataManager>.instance.GetTodayQuestText (todayQuests, questNumber), todayQuests[questNumber].questUnit);
			
			int currentArchive = CustomPlayerPrefs.GetIntData (string.Format(TodayQuestKey.todayQuestCurrentArchive, questIndex));
			int maxArchive = CustomPlayerPrefs.GetIntData (string.Format(TodayQuestKey.todayQuestMaxArchive, questIndex));
			SetQuestArchive (currentArchive, maxArchive);
			
			int rewardType = todayQuests[questNumber].questRewardType;
			int rewardAmount = todayQuests[questNumber].questRewardAmount;
			SetRewardInfo (rewardType, rewardAmount);
			
			// Only a quest whose stored progress equals its target gets the red button with a
			// click handler; otherwise the listener is removed.
			if (currentArchive == maxArchive) {
				SetButtonColor(GetButtonColor.Red);

				Singleton<NGUIHelper>.instance.UIEventListenerConfirm(getButton, GetButtonClicked, false);
			}
			else {
				SetButtonColor(GetButtonColor.Gray);

				UIEventListener.ReleaseListener(getButton);
			}
		}
	}

	private void SetRewardInfo(int rewardType, int rewardAmount) {
		// Types 1 to 4 map to sprite names, and any other type leaves the reward display
		// unchanged.
		switch(rewardType) {
		case 1:		// goods
			SetRewardInfo("Money", rewardAmount);
			break;
		case 2:		// jewel
			SetRewardInfo("Jewel", rewardAmount);
			break;
		case 3:		// mandoo
			SetRewardInfo("Mandoo", rewardAmount);
			break;
		case 4:		// skillstone
			SetRewardInfo("icon_upgradestone", rewardAmount);
			break;
		}
	}

	private void GetButtonClicked(GameObject go) {
		Singleton<NetworkTableController>.instance.UserTodayQuestClear(CustomPlayerPrefs.GetIntData(TodayQuestKey.todayPlayingQuestID).ToString(), TodayQuestCallBack);
	}

	private void TodayQuestCallBack(string ret_code, string data) {
		// After a successful claim, the button turns gray and its listener is removed, so the same
		// quest cannot be sent twice from this screen.
		if (ret_code == "RET_OK") {
			rewardBoxRoot.SetActive (true);
			rewardBoxRoot.GetComponent<TodayRewardBoxController> ().SetShowText (false);
			rewardBoxRoot.GetComponent<TodayRewardBoxController> ().SetTodayQuestAllClearAction (TodayQuestAllClearAction);
			SetButtonColor(GetButtonColor.Gray);

			UIEventListener.ReleaseListener(getButton);
		}
		else {
			// Errors are matched by substring in data. An invalid session shows a popup whose OK
			// quits the application, while the other known codes show a message with a do-nothing
			// OK. Unmatched errors show nothing.
			if (data.Contains("E_INVALID_SESSION")) {
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, InvalideSessionErrorOk, null, id1:13100022, id2:13100024);
			}
			else if (data.Contains("E_END_QUEST")) {
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, id2:13000110);
			}
			else if (data.Contains("E_QUEST_CLEAR_OVER")) {
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, id2:13000110);
			}
			else if (data.Contains("E_NOT_QUEST")) {
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, id2:13001448);
			}
			else if (data.Contains("E_REWARD_TYPE")) {
				UnitySingleton<PopupController>.instance.ShowPopup(POPUP_BUTTON_TYPE.SINGLE, Ok, null, id2:13001448);
			}
		}
	}

	private void TodayQuestAllClearAction() {
		// Any exception, such as int.Parse failing on the bonus fields, is caught and ignored, so
		// no bonus is shown.
		try {
			NetworkPacketProtocol.CTodayQuestCompleteBonus eventCompleteBonus = UnitySingleton<NetworkTableHelper>.instance.GetTodayQuestCompleteBonus();

			if(eventCompleteBonus != null) {
				rewardBoxRoot.GetComponent<TodayRewardBoxController> ().SetShowText (true);
				SetRewardInfo(int.Parse(eventCompleteBonus.reward_type), int.Parse(eventCompleteBonus.amount));
				
				// Invoke uses the method name as a string, so renaming RewardBoxActivate breaks
				// this. Cancelling first keeps a single pending call, 0.5 seconds out.
				if(IsInvoking("RewardBoxActivate"))	CancelInvoke("RewardBoxActivate");
				Invoke ("RewardBoxActivate", 0.5f);
			}
		}
		catch {
		}
	}

	private void RewardBoxActivate() {
		rewardBoxRoot.SetActive (true);

	}

	private void InvalideSessionErrorOk(GameObject go) {
		// 강제 종료
		Application.Quit();
	}

	private void Ok(GameObject go) {
	}
}
