/*
 * Confirmation popup for a special card gacha draw: SetData fills the title, three explanation
 * labels, the cost icon and amount, and the remaining jewel line, and stores OK and cancel
 * callbacks. OnEnable registers the panel with LobbyController. Either button runs its stored
 * callback, if any, and then closes the popup.
 */
using UnityEngine;
using LANVAREX;
public class UIGachaSpecialCardPopupPanel : UIPanelBase {

	public enum PopUpType
	{
		None=0,
		Message,
	}
	public UIButton OKButton;
	public UIButton CancelButton;
	public UILabel TitleLabel;
	public UILabel ExplanationTop;
	public UILabel ExplanationLeft;
	public UILabel ExplanationRight;
	public UISprite iconGoods;
	public UILabel  goodsValue;
	public UILabel  remainderJewel;
	/// <summary>
	/// Sprite names for goods icons, meant for the goodsName argument of SetData.
	/// </summary>
	public const string money = "image_gold";
	public const string jewel = "image_jewel";
	public const string mandu = "image_mandu";
	public const string upstone = "image_upstone";
	public const string yen = "icon_yen";
	UIEventListener.VoidDelegate mEvent;
	UIEventListener.VoidDelegate mCancelEvent;

	void OnEnable(){
		Singleton<LobbyController>.instance.SetGachaCardPopupPanelCache (this);
	}

	public override void Awake_Init ()
	{
		base.Awake_Init ();
		UIEventListener.Get(OKButton.gameObject).onClick=ClickEvent;
		UIEventListener.Get(CancelButton.gameObject).onClick=CancelClickEvent;
	}

	protected override void PopupClose (GameObject go)
	{
	}

	/// <summary>
	/// info needs at least three entries, for the top, left and right labels; the left and right
	/// labels are moved to fixed x offsets of -105 and 52.
	/// </summary>
	public void SetData(string titleLabel,string[] info,string goodsName,string goodsNumber,UIEventListener.VoidDelegate _event, UIEventListener.VoidDelegate _cancelEvnet,params object[] popupInfo)
	{
		TitleLabel.text = titleLabel;

		ExplanationTop.text = info[0];

		ExplanationLeft.text = info[1];
		ExplanationLeft.transform.localPosition=Vector3.right*-105;

		ExplanationRight.text = info[2];
		ExplanationRight.transform.localPosition=Vector3.right*52;

		iconGoods.spriteName = goodsName;
		goodsValue.text = string.Format("{0}",goodsNumber);
		// Before TutorialAllClear is set, the remaining jewel line shows a fixed 5 rather than the
		// cash value from the network goods data.
		if(CustomPlayerPrefs.GetIntData(LANVAREX.TutorialKey.TutorialAllClear)==0)
			remainderJewel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001350),5);
		else
			remainderJewel.text = string.Format(UnitySingleton<DataManager>.instance.GetText(13001350),UnitySingleton<NetworkTableHelper>.instance.GetGoods().cash);
		mEvent = _event;
		mCancelEvent = _cancelEvnet;
		
	}

	/// <summary>
	/// The callback runs before the popup closes, so it can still read this panel's state.
	/// </summary>
	void ClickEvent(GameObject go)
	{
		if (mEvent != null) 
		{
			mEvent(go);
		}
		AnimationEndSuccess();
	}
	
	void CancelClickEvent(GameObject go)
	{
		if (mCancelEvent != null) 
		{
			mCancelEvent(go);
		}
		AnimationEndSuccess();
	}
}
