/*
 * Fills the menu's skill list each time the panel is enabled, using the selected character's
 * skills from DataManager. Each skill's index picks the matching entry of every UI array, so those
 * arrays need at least as many entries as the list. A first pass handles new-unlock marks and a
 * second writes localized text and lock state. The close button only deactivates the object, so
 * reopening runs OnEnable again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu에 있는 SkillInfoPanel UI 정보를 보여주는데 사용됨
/// </summary>
public class UISkillInfoPanel : UIPanelBase {
	public UILabel[]	skillSealOffLevel;
	public UILabel[]	skillName;
	public UILabel[]	skillInfo;
	public UISprite[]	skillCenterImage;
	public UISprite[]	skillImage;
	public GameObject	closeButton;
	public UILabel		skillTitle;

	public UISprite[]	skillNewMarkSprites;

	protected override void PopupClose (GameObject go) {
	}

	void OnEnable() {
		List<LANVAREX.SkillInfo> skillListInfo = UnitySingleton<DataManager>.instance.GetSkillInfoList (Singleton<PlayerAccountManager>.instance.selectChar);

		for (int i = 0; i < skillListInfo.Count; ++i) {
			string characterId = Singleton<PlayerAccountManager>.instance.GETCharacterID;
			int level = skillListInfo [i].CharacterLevel;

			// With its seal-off flag set, a skill shows the mark on the first enable only, because
			// the confirm flag is written then and later enables hide the mark; skills without the
			// flag leave their mark as it was.
			if (CustomPlayerPrefs.GetBoolData (string.Format (NewMarkController.NewMarkSkillInfo.SkillSealOffKey, characterId, level))) {
				string confirmKey = string.Format (NewMarkController.NewMarkSkillInfo.SkillSealOffConfirmKey, characterId, level);
				if (!CustomPlayerPrefs.GetBoolData (confirmKey)) {
						CustomPlayerPrefs.SetBool (confirmKey, true);
						skillNewMarkSprites [i].gameObject.SetActive (true);
				} else {
					skillNewMarkSprites [i].gameObject.SetActive (false);
				}
			}
		}

		UnitySingleton<DataManager>.instance.SetText (skillTitle, 13000119);

		for (int i = 0; i < skillListInfo.Count; ++i) {
			// Languages other than Korean and English leave the labels unchanged; stored text
			// holds literal backslash-n pairs, turned into real line breaks here.
			switch (UnitySingleton<CountryController>.instance.Language) {
			case CountryController.LanguageType.KOREAN:
				skillName [i].text = skillListInfo [i].SkillNameKr;
				string textBuilderKr = skillListInfo [i].InfoTextKr.Replace ("\\n", "\n");

				skillInfo [i].text = textBuilderKr;
				break;
			case CountryController.LanguageType.ENGLISH:
				skillName [i].text = skillListInfo [i].SkillNameEn;
				string textBuilderEn = skillListInfo [i].InfoTextEn.Replace ("\\n", "\n");
				skillInfo [i].text = textBuilderEn;
				break;
			}

			skillImage [i].spriteName = skillListInfo [i].SpriteName;

			// For example, player level 5 against a skill level of 10 shows the lock image and
			// text 13000118 formatted with 10.
			if (Singleton<PlayerAccountManager>.instance.CharacterLevel >= skillListInfo [i].CharacterLevel) {
				skillCenterImage [i].gameObject.SetActive (false);
				skillSealOffLevel [i].gameObject.SetActive (false);
			}
			else {
				skillCenterImage [i].gameObject.SetActive (true);
				skillSealOffLevel [i].text = string.Format (UnitySingleton<DataManager>.instance.GetText (13000118), skillListInfo [i].CharacterLevel);
				skillSealOffLevel [i].gameObject.SetActive (true);
			}
		}
	}

	public override void Awake_Init () {
		base.Awake_Init ();
	}

	public override void Init () {
		base.Init ();

		UIEventListener.Get (closeButton).onClick = CloseEvent;
	}

	private void CloseEvent(GameObject go) {
		gameObject.SetActive (false);
	}
}
