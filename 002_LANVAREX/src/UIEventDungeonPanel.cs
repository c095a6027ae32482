/*
 * Popup that shows an event-dungeon image for the current language, with a checkbox toggled by
 * tapping the image and a close button. The panel stays transparent from OnEnable until
 * ShowEventDungeonTexture picks the image and sets alpha to 1. On destruction the checkbox state
 * is saved, and when it is set, the date seven days after the local timestamp is stored as year,
 * month and day keys.
 */
using UnityEngine;
using LANVAREX;

public class UIEventDungeonPanel : UIPanelBase {

	public GameObject eventDungeonEn;
	public GameObject eventDungeonKr;
	public GameObject checker;
	public GameObject closeButton;

	/// <summary>
	/// Listeners are re-assigned on each enable; either language image toggles the same checker.
	/// </summary>
	void OnEnable(){
		GetComponent<UIPanel> ().alpha = 0.0f;
		UIEventListener.Get (eventDungeonKr).onClick = Clicked7DaysAgo;
		UIEventListener.Get (eventDungeonEn).onClick = Clicked7DaysAgo;
		UIEventListener.Get (closeButton).onClick = ClickedClose;
    }

	protected override void PopupClose (GameObject go)
	{
	}

	public override void Awake_Init ()
	{
		base.Awake_Init ();
	}

	public override void Init ()
	{
		base.Init ();
	}

	void ClickedClose(GameObject go){
		AnimationEndSuccess ();
	}

	void Clicked7DaysAgo(GameObject go){
		checker.SetActive(!checker.activeSelf);
	}

	/// <summary>
	/// Languages other than English and Korean leave both images as they were, but the panel still
	/// becomes visible.
	/// </summary>
	public void ShowEventDungeonTexture(){
		switch(UnitySingleton<CountryController>.instance.Language){
			case CountryController.LanguageType.ENGLISH:
			eventDungeonEn.gameObject.SetActive(true);
			eventDungeonKr.gameObject.SetActive(false);
			break;

		case CountryController.LanguageType.KOREAN:
			eventDungeonEn.gameObject.SetActive(false);
			eventDungeonKr.gameObject.SetActive(true);
			break;
		}	
		GetComponent<UIPanel> ().alpha = 1.0f;
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		// Saved from checker's active state, so it must run before the checker object is
		// destroyed.
		CustomPlayerPrefs.SetBool (DataKey.EventDungeon7DaysAgo, checker.activeSelf);
		if (checker.activeSelf) {
						System.DateTime now = UtilManager.ReturnLocalTimeStamp ();
						System.DateTime sevenDaysAgo = now.AddDays (7.0);
						CustomPlayerPrefs.SetIntData (DataKey.EventDungeon7DaysYear, sevenDaysAgo.Year);
						CustomPlayerPrefs.SetIntData (DataKey.EventDungeon7DaysMonth, sevenDaysAgo.Month);
						CustomPlayerPrefs.SetIntData (DataKey.EventDungeon7DaysDay, sevenDaysAgo.Day);
				}
	}
}
