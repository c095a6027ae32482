/*
 * Shows a row of banner sprites that scrolls sideways one 300-unit slot at a time, either on a
 * timer or from the left and right arrow buttons. Awake_Init collects the banners, adds a language
 * suffix to their sprite names, moves them under bannersRoot, lays them out and starts the rolling
 * coroutine. The timer and the arrows only set scrollTargetPos and raise isBannerMoving. Update
 * then eases bannersRoot toward that target until it is within one unit. While isBannerMoving is
 * set, new requests are ignored, so each scroll finishes before the next one starts.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// 배너 광고 판넬
public class UIBannerPanel : UIPanelBase
{
	public GameObject clippingPanel;
	public GameObject bannersRoot;

	public GameObject leftArrowButton;
	public GameObject rightArrowButton;

	/// <summary>
	/// Index of the banner in view; the scroll target for index n is x = -300 * n, so index 2 means
	/// x = -600.
	/// </summary>
	int currentBannerCount = 0;

	List<UISprite> bannerImageList = new List<UISprite>();
	List<string> bannerImageNameList = new List<string>();

	// 배너 롤링 시간
	public float rollingTime = 0.0f;

	// 스크롤 보정 시간
	private float correctionAddTime = 0.0f;

	// 스크롤 스피드
	public float scrollSpeed = 0.0f;

	private Vector3 scrollTargetPos = Vector3.zero;

	private bool isBannerMoving = false;

	public GameObject bannerIamgeRoot;

	protected override void PopupClose(GameObject go)
	{
	}

	public override void Awake_Init()
	{
		base.Awake_Init();

		// 시작 초기 투명으로 초기화
		this.gameObject.GetComponent<UIPanel>().alpha = 0f;
		currentBannerCount = 0;
		correctionAddTime = 0.0f;

		bannerImageList.Clear();
		bannerImageNameList.Clear();

		UIEventListener.Get(leftArrowButton).onClick = LeftArrowClicked;
		UIEventListener.Get(rightArrowButton).onClick = RightArrowClicked;

		// Only Korean and English set a suffix; it is added both to each sprite name and to the
		// names later handed to the popup.
		string langName = string.Empty;
		switch(UnitySingleton<CountryController>.instance.Language)
		{
			case CountryController.LanguageType.KOREAN: langName = "kr"; break;
			case CountryController.LanguageType.ENGLISH: langName = "en"; break;
		}

		// Searches for children named banner1 through bannerN, N being the child count, so list
		// order follows that number; a name that is not found is skipped.
		for (int i = 0; i < bannerIamgeRoot.transform.childCount; i++)
		{
			Transform targetObj = bannerIamgeRoot.transform.FindChild(string.Format("banner{0}", i + 1));
			if (targetObj)
			{
				UISprite uiSpr = targetObj.GetComponent<UISprite>();
				uiSpr.spriteName = targetObj.name + "_" + langName;
				bannerImageList.Add(uiSpr);
			}
		}

		for (int i = 0; i < bannerImageList.Count; i++)
		{
			// 부모 설정
			bannerImageList[i].transform.parent = bannersRoot.transform;

			// 가로 세로 길이값 통일
			bannerImageList[i].width = 300;
			bannerImageList[i].height = 80;

			// 포지션 초기화
			bannerImageList[i].transform.localPosition = Vector3.right * 380.0f + Vector3.up * 203;

			// 콜라이더 적용 (정확한 포인트 잡기 위함)
			BoxCollider bc = bannerImageList[i].gameObject.AddComponent<BoxCollider>();
			bc.size = Vector3.right * bannerImageList[i].width + Vector3.up * bannerImageList[i].height;

			bannerImageNameList.Add(bannerImageList[i].name + "_" + langName);
			UIEventListener.Get(bannerImageList[i].gameObject).onClick = ClickedBanner;
		}

		SortedBanners();

		// Made visible only after the banners are reparented and laid out, so the rearranging is
		// never seen.
		this.gameObject.GetComponent<UIPanel>().alpha = 1f;

		StartCoroutine("BannerRolling");
	}

	public override void Init()
	{
		base.Init();
	}

	private void ClickedBannerToggle(GameObject go)
	{
		if (isBannerMoving == false)
		{
			currentBannerCount = int.Parse(go.name);
			scrollTargetPos = Vector3.right * (currentBannerCount * -300.0f);
			isBannerMoving = true;
		}
	}

	#region 배너 클릭 이벤트
	private void ClickedBanner(GameObject go)
	{
		// 팝업 팝업 켜기
		UIBannerPopupPanel popup = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BANNER_POPUP_PANEL, false) as UIBannerPopupPanel;
		popup.SetBanner(bannerImageNameList.ToArray());
	}
	#endregion

	#region 배너 롤링
	IEnumerator BannerRolling()
	{
		float currentTime = Time.time;
		while(true)
		{
			// Every rollingTime seconds it advances one slot and wraps after the last one. With
			// three banners, index 1 targets -300, index 2 targets -600, then index 3 is out of
			// range, so the target and the index reset to 0. A tick that lands during a scroll is
			// dropped, but the timer still restarts.
			if (Time.time - currentTime >= rollingTime)
			{
				currentTime = Time.time;
				if (isBannerMoving == false)
				{
					currentBannerCount++;
					if (currentBannerCount < bannerImageList.Count)
					{
						scrollTargetPos += Vector3.right * -300.0f;
					}
					else
					{
						scrollTargetPos = Vector3.zero;
						currentBannerCount = 0;
					}
					isBannerMoving = true;
				}
			}
			yield return null;
		}
	}
	#endregion

	/// <summary>
	/// 배너 좌우 위치 보정
	/// </summary>
	public void SortedBanners()
	{
		// Banner i sits at x = 380 + 300 * i, y = 203; for example, the third banner is at 980.
		float addpos = 380f;
		for(int i = 0; i < bannerImageList.Count; ++i)
		{
			bannerImageList[i].transform.localPosition = Vector3.right * addpos + Vector3.up * 203;
			addpos += 300.0f;
		}
	}

	#region 좌우 버튼 클릭
	/// <summary>
	/// 좌측 버튼 클릭
	/// </summary>
	private void LeftArrowClicked(GameObject go)
	{
		if (isBannerMoving) return;
		
		if (currentBannerCount > 0)
		{
			currentBannerCount--;
			ArrowButtonEvent(LANVAREX.ArrowSelectDirection.LEFT_ARROW_CLK);
		}
		else
		{
			// Wraps from the first banner to the last; with four banners the target becomes -900.
			currentBannerCount = bannerImageList.Count - 1;

			scrollTargetPos = Vector3.right * (currentBannerCount * -300.0f);
			isBannerMoving = true;
		}
	}

	/// <summary>
	/// 우측 버튼 클릭
	/// </summary>
	private void RightArrowClicked(GameObject go)
	{
		if (isBannerMoving) return;

		currentBannerCount++;
		if (currentBannerCount < bannerImageList.Count)
		{
			ArrowButtonEvent(LANVAREX.ArrowSelectDirection.RIGHT_ARROW_CLK);
		}
		else
		{
			currentBannerCount = 0;

			scrollTargetPos = Vector3.zero;
			currentBannerCount = 0;
			isBannerMoving = true;
		}
	}

	/// <summary>
	/// 좌우 버튼 클릭
	/// </summary>
	/// <param name="arrowClickDir">클릭한 방향</param>
	private void ArrowButtonEvent(LANVAREX.ArrowSelectDirection arrowClickDir)
	{
		float moveValue = 0f;
		switch (arrowClickDir)
		{
			case LANVAREX.ArrowSelectDirection.LEFT_ARROW_CLK: moveValue = 300f; break;
			case LANVAREX.ArrowSelectDirection.RIGHT_ARROW_CLK: moveValue = -300f; break;
		}

		// The shift is relative to the current target, which stays equal to -300 * index because
		// targets only change while no scroll is running.
		scrollTargetPos += Vector3.right * moveValue;
		isBannerMoving = true;
	}
	#endregion

	private void Update()
	{
		if(isBannerMoving)
		{
			MoveScroll(ref isBannerMoving, scrollTargetPos);
		}
	}

	/// <summary>
	/// 이동 구현
	/// </summary>
	private void MoveScroll(ref bool isMove, Vector3 targetPos)
	{
		// The Lerp fraction is the time since the scroll began multiplied by scrollSpeed, and Lerp
		// clamps it at 1. With scrollSpeed 2, the row reaches the target within 0.5 seconds.
		correctionAddTime += Time.deltaTime;

		// 이동
		bannersRoot.transform.localPosition = Vector3.Lerp(bannersRoot.transform.localPosition, targetPos, correctionAddTime * scrollSpeed);

		// 목표 방향에 가까우면 멈추기
		if (Mathf.Abs(bannersRoot.transform.localPosition.x - targetPos.x) < 1f)
		{
			// Resetting the time makes the next scroll start slowly again. Clearing the flag stops
			// Update from calling this method and lets the timer and arrows start the next move.
			correctionAddTime = 0f;
			
			isBannerMoving = false;
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
