/*
 * Keeps one instance alive across scene loads and reads the chosen language and country flag from
 * stored preferences.
 */
using UnityEngine;

public class CountryController : UnitySingleton<CountryController> {

	public enum LanguageType{
		KOREAN, ENGLISH, NONE
	};

	private LanguageType language = LanguageType.ENGLISH;
	public LanguageType Language{
		get{
			// Each read parses the stored text again; any value other than "KOREAN" or "ENGLISH",
			// including none, returns the last value held, ENGLISH at first. The setter stores
			// nothing.
			switch(CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.SelectedLanguage)){
                case "KOREAN" :
				language = LanguageType.KOREAN;
				break;
                case "ENGLISH" :
				language = LanguageType.ENGLISH;
				break;
			}
			return language;
		} 
		set {
			language = value;
		}
	}

    public string CountryFlag
    {
        get { return CustomPlayerPrefs.GetStringData(LANVAREX.DataKey.SelectedContryFlag); }
    }

    protected override void AwakeInit()
    {
        base.AwakeInit();
        DontDestroyOnLoad(gameObject);
    }
}
