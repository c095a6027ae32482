/*
 * Small loading overlay that shows the text for id 45 each time it is enabled, with switches for
 * its dark background and for showing the label.
 */
using UnityEngine;

public class UILittleLoadingPanel : UIPanelBase {
	public UILabel label;
	public GameObject deepBlack;
	void OnEnable(){
		UnitySingleton<DataManager>.instance.SetText(label,45);

	}

	public override void Awake_Init()
	{
		base.Awake_Init ();
	}

	public override void Init()
	{
		base.Init ();
	}

	public void SetDeepBlackActive(bool isActive){
		deepBlack.SetActive (isActive);
	}

	public void SetLabelActivate(bool isActive){
		label.gameObject.SetActive(isActive);
	}

	protected override void PopupClose(GameObject go){		
	}
	void Update(){
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
