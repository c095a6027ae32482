using UnityEngine;

/// <summary>
/// Lobby, Skirmish Select 경험치/골드 부스터 컨트롤러
/// </summary>
public class CharacterBoosterController : MonoBehaviour {
	/// <summary>
	/// 부스터 에니메이션
	/// </summary>
	public UICustomSpriteAnimation buffAnimation;

	/// <summary>
	/// 공격력 아이콘
	/// </summary>
	public UISprite iconAttack;

	/// <summary>
	/// 체력 아이콘
	/// </summary>
	public UISprite iconHp;

	/// <summary>
	/// 스킬 아이콘
	/// </summary>
	public UISprite iconSp;

	/// <summary>
	/// 어둠무기 구슬 아이콘
	/// </summary>
	public UISprite iconGold;

	/// <summary>
	/// 결정 아이콘
	/// </summary>
	public UISprite iconExp;
	
	/// <summary>
	///  버프 타입에 따른 버프 UI 설정
	/// </summary>
	/// <param name="isActive">버프 활성 여부</param>
	public void SetBoosterActivate(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	/// <summary>
	/// 타입에 따른 색상, 구슬, 결정 아이콘 표출 여부 설정
	/// </summary>
	/// <param name="buffType">버프 종류</param>
	public void SetBuff(string buffType)
	{
		// The frame rate is set on every call, before the switch.
		buffAnimation.SetFramesPerSecond(8);
		// Any type other than buff_00, buff_01 or buff_02 keeps the previous prefix, color and
		// icons. Only the animation restarts.
		switch(buffType)
		{
		// HP, DMG 부스터
		case "buff_00":
			iconGold.gameObject.SetActive(false);
			iconExp.gameObject.SetActive(false);
			buffAnimation.SetNamePrefix("Aura_yellow");
			// buff_00 hides the gold and exp icons and tints the aura green, about (0, 255, 128).
			// The other two types reset the tint to white.
			buffAnimation.GetComponent<UISprite>().color = new Color(0, 1, 0.5019608f, 1);
			break;
		// EXP, GOLD 부스터
		case "buff_01":
			iconGold.gameObject.SetActive(true);
			iconExp.gameObject.SetActive(true);
			buffAnimation.SetNamePrefix("Aura_blue");
			buffAnimation.GetComponent<UISprite>().color = Color.white;
			break;
		// DMG_SPEED 부스터
		case "buff_02":
			iconGold.gameObject.SetActive(true);
			iconExp.gameObject.SetActive(true);
			buffAnimation.SetNamePrefix("Aura_red");
			buffAnimation.GetComponent<UISprite>().color = Color.white;
			break;
		}
		// Restarting here makes the new prefix show from its first frame.
		buffAnimation.ResetToBeginning();
	}
}
