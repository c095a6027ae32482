/*
 * Holds shared read-only Color constants for labels, gradients, greyed-out items, rankings, ads
 * and event screens. It also holds bracketed hex color strings for booster buff and debuff text.
 * Color components run from 0 to 1, and several are written as a byte value over 255.
 */
using UnityEngine;

/// <summary>
/// 배틀크루 모바일 게임을 위한 컬러명 정리.
/// </summary>
public class CustomColor
{
    /// <summary>
    /// White with zero alpha, so tinting with it hides a sprite while keeping its RGB; HalfAlpha is
    /// the same white at 0.5 alpha.
    /// </summary>
    public static readonly Color ZeroAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public static readonly Color Red = Color.red;
    public static readonly Color Yellow = Color.yellow;
    public static readonly Color BrightBlue = new Color(0.18039216f, 0.5411765f, 0.9764706f, 1.0f);
    public static readonly Color LightRed = new Color(1.0f, 0.7f, 0.7f, 1.0f);
    public static readonly Color HalfAlpha = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    /// <summary>
    /// Uses the three-argument Color constructor, which sets alpha to 1.
    /// </summary>
    public static readonly Color LightBlue = new Color(0.47843137f, 0.93333334f, 1);
    public static readonly Color NguiLightYellow = new Color(0.8627451f, 0.6509804f, 0.24313726f, 1.0f);

	// 캐릭터 최대 시너지효과를 달성한 아이템의 색상
	public static readonly Color NguiCharacterEquipingItem = new Color(0.77254903f, 0.6784314f, 0.48235294f, 1.0f);
	/// <summary>
	/// 0.5019608 is 128/255, a mid grey; NguiCharacterBuyingIllust and NguiDeActive hold the same
	/// value.
	/// </summary>
	public static readonly Color NguiItemNoEquip = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1.0f); // 캐릭터의 오브젝트 아이템 중 장비하지않은 아템의 색상[회색]

    /// <summary>
    /// Each Top and Bottom (or Low) pair gives the two ends of a vertical gradient. Success uses
    /// gold tones and failure uses two greys.
    /// </summary>
    public static readonly Color NguiUpgradeSuccessTop = new Color(0.9254902f, 0.76862746f, 0.21568628f, 1.0f);
    public static readonly Color NguiUpgradeSuccessBottom = new Color(1.0f, 0.9529412f, 0.79607844f, 1.0f);
    public static readonly Color NguiUpgradeFailTop = new Color(0.7490196f, 0.7490196f, 0.7490196f, 1.0f);
    public static readonly Color NguiUpgradeFailBottom = new Color(0.3764706f, 0.3764706f, 0.3764706f, 1.0f);

    // 캐릭터 구매 - 캐릭터 일러스트 빌보드 색상(어두운회색)
    public static readonly Color NguiCharacterBuyingIllust = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1.0f);

    /// <summary>
    /// The damage, SP and health pairs follow the same top-and-low pattern, in red-orange, blue and
    /// green.
    /// </summary>
    public static readonly Color NguiDamageGradiantTop = new Color(0.9882353f, 0.011764706f, 0.011764706f, 1.0f);
    public static readonly Color NguiDamageGradiantLow = new Color(0.9882353f, 0.35686275f, 0.011764706f, 1.0f);

    public static readonly Color NguiSpGradiantTop = new Color(0.043137256f, 0.16862746f, 0.91764706f, 1.0f);
    public static readonly Color NguiSpGradiantLow = new Color(0.23921569f, 0.5254902f, 1.0f, 1.0f);

    public static readonly Color NguiHealthGradiantTop = new Color(0.24705882f, 0.91764706f, 0.043137256f, 1.0f);
    public static readonly Color NguiHealthGradiantLow = new Color(0.78431374f, 1.0f, 0.40392157f, 1.0f);

    // 미니 게임 관련
    public static readonly Color NguiMiniGameFail = new Color(1.0f, 0.47058824f, 0.0f, 1.0f);
    public static readonly Color NguiMiniGameReset = new Color(1.0f, 0.8627451f, 0.1764706f, 1.0f);

    // 랭킹 보상 제목
    public static readonly Color NguiRankingLabelOn = new Color(1.0f, 0.72156864f, 0.07450981f, 1.0f);
    public static readonly Color NguiRankingLabelOff = new Color(0.6745098f, 0.627451f, 0.5647059f, 1.0f);

    // 출석광고
    public static readonly Color NguiAdsActiveTopColor = new Color(1.0f, 0.9529412f, 0.79607844f, 1.0f);
    public static readonly Color NguiAdsActiveBottomColor = new Color(0.9254902f, 0.6627451f, 0.21568628f, 1.0f);

    /// <summary>
    /// The deactivated ad pair uses muted tones, in contrast to the brighter active pair above.
    /// </summary>
    public static readonly Color NguiAdsDeActiveTopColor = new Color(0.91764706f, 0.85490197f, 0.89411765f, 1.0f);
    public static readonly Color NguiAdsDeActiveBottomColor = new Color(0.6862745f, 0.5921569f, 0.49803922f, 1.0f);

    public static readonly Color NguiAdsActiveGachaBaseColor = new Color(1.0f, 0.9098039f, 0.2784314f, 1.0f);
    public static readonly Color NguiDeActive = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1.0f);

    /// <summary>
    /// Written as bytes over 255: 148f / 255f is about 0.58 and 44f / 255f about 0.17, which gives
    /// an orange.
    /// </summary>
    public static readonly Color NguiOrange = new Color(1f, 148f / 255f, 44f / 255f, 1.0f);

    // 할로윈 이벤트 하루치하 획득하는 토큰이미지
    public static readonly Color NguiHalloweenGetPossibleTopColor = new Color(1f, 243f / 255f, 203f / 255f, 1.0f);
    public static readonly Color NguiHalloweenGetPossibleBottomColor = new Color(236f / 255f, 169f / 255f, 55f / 255f, 1.0f);
    //  캐릭터부스터 Buff, Debuff 색상 코드 string.
    public static readonly string CharacterBoosterColorYellow = "[FFFF00]";
    public static readonly string CharacterBoosterColorRed = "[FF0000]";
    public static readonly string CharacterBoosterColorBlue = "[0000FF]";
}
