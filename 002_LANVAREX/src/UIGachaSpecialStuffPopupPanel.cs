 /*
  * Confirmation popup for a special item gacha draw, which registers itself with LobbyController
  * on enable. SetData fills the title, three explanation labels and the cost icon and amount, and
  * stores OK and cancel callbacks, each of which runs before the popup closes.
  */
 using UnityEngine;

public class UIGachaSpecialStuffPopupPanel : UIPanelBase {

	public UIButton OKButton;
	public UIButton CancelButton;
	public UILabel TitleLabel;
	public UILabel ExplanationTop;
	public UILabel ExplanationLeft;
	public UILabel ExplanationRight;
	public UISprite iconGoods;
	public UILabel  goodsValue;
	UIEventListener.VoidDelegate mEvent;
	UIEventListener.VoidDelegate mCancelEvent;
	void OnEnable(){
		Singleton<LobbyController>.instance.SetGachaStuffPopupPanelCache (this);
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
	/// info must hold at least three strings; label positions are left as laid out in the scene.
	/// </summary>
	public void SetData(string titleLabel,string[] info,string goodsName,string goodsNumber,UIEventListener.VoidDelegate _event, UIEventListener.VoidDelegate _cancelEvnet,params object[] popupInfo)
	{
		TitleLabel.text=titleLabel;

		ExplanationTop.text=info[0];

		ExplanationLeft.text=info[1];

		ExplanationRight.text=info[2];

		iconGoods.spriteName=goodsName;
		goodsValue.text = string.Format("{0}",goodsNumber);
		
		mEvent = _event;
		mCancelEvent = _cancelEvnet;
		
	}

	void ClickEvent(GameObject go)
	{
		if (mEvent!=null) 
		{
			mEvent(go);
		}
		AnimationEndSuccess();
	}
	
	void CancelClickEvent(GameObject go)
	{
		if (mCancelEvent!=null) 
		{
			mCancelEvent(go);
		}
		AnimationEndSuccess();
	}
}
