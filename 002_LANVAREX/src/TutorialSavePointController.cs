using UnityEngine;
using LANVAREX;

/// <summary>
/// The tutorial's save points, kept through CustomPlayerPrefs and written out at once, so they
/// survive a restart.
/// </summary>
public class TutorialSavePointController : UnitySingleton<TutorialSavePointController>
{
	public void SetSavePoint(string key, bool value)
	{
		CustomPlayerPrefs.SetBool(key, value);
		PlayerPrefs.Save();
	}

	public void SetSavePoint(string key, int value)
	{
		CustomPlayerPrefs.SetIntData(key, value);
		PlayerPrefs.Save();
	}

	public bool GetSavePointBool(string key)
	{
		return CustomPlayerPrefs.GetBoolData(key);
	}

	public int GetSavePointInt(string key)
	{
		return CustomPlayerPrefs.GetIntData(key);
	}

	/// <summary>
	/// At the title, for a player whose tutorial is not all clear: once its last step (the notice)
	/// is saved the tutorial is marked all clear; the lobby then goes on from the saved point.
	/// </summary>
	public void TutorialCompleteComnfirm()
	{
		if (GetSavePointBool(TutorialKey.Act06_NoticeComplete))
		{
			SetSavePoint(TutorialKey.TutorialAllClear, 1);
		}
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT_LOBBY);
	}
}
