using UnityEngine;

/// <summary>
/// 2주년 이벤트용(캔디)
/// </summary>
public class HalloweenRewardBoxController : UIPanelBase {
	/// <summary>
	/// 보상 정보 라벨
	/// </summary>
	public UILabel rewardInfoLabel;

	/// <summary>
	/// 보상 수령량 라벨
	/// </summary>
	public UILabel rewardAmountLabel;

	/// <summary>
	/// 보상 아이콘
	/// </summary>
	public UISprite rewardIcon;

	/// <summary>
	/// Overriding with an empty body means the base close handler does nothing for this popup. It
	/// closes only through the timer.
	/// </summary>
	protected override void PopupClose(GameObject go) {}

	/// <summary>
	/// Enable이벤트 일정 시간뒤 강제 Close명령
	/// </summary>
	private void OnEnable()
	{
		// Cancelling first means enabling the popup again restarts the full 3 seconds instead of
		// adding a second timer.
		if(IsInvoking("AutoClosedRewardPanel"))
			CancelInvoke("AutoClosedRewardPanel");

		Invoke("AutoClosedRewardPanel", 3);
	}

	/// <summary>
	/// Awake초기화
	/// </summary>
	public override void Awake_Init()
	{
		// This must be set before base.Awake_Init so the base setup already treats the panel as a
		// popup.
		isPopUpPanel = true;
		
		base.Awake_Init();
	}

	/// <summary>
	/// UIPanelBase Init
	/// </summary>
	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// 표출될 정보 결정
	/// </summary>
	/// <param name="rewardInfo">보상 정보(텍스트)</param>
	/// <param name="rewardIconName">보상 아이콘 이름</param>
	/// <param name="rewardAmount">보상 수량</param>
	public void SetRewardInfo(string rewardInfo, string rewardIconName, string rewardAmount)
	{
		rewardInfoLabel.text = rewardInfo;
		rewardIcon.spriteName = rewardIconName;
		rewardAmountLabel.text = rewardAmount;
	}

	/// <summary>
	/// 자동 닫기
	/// </summary>
	private void AutoClosedRewardPanel()
	{
		// Deactivating the object is the whole close. Being disabled and then enabled again starts
		// a new timer.
		gameObject.SetActive(false);
	}
}
