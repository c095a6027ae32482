/*
 * Tracks a skill button's cooldown: the slot number comes from the GameObject's name,
 * CoolDownEventStart marks the button unavailable for that skill's CoolTime, and an overlay fill
 * drains from 1 to 0 over the same time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISkillAttackButton : MonoBehaviour 
{
	public bool mIsAvailable = true;
	public UISprite m_InActiveSprite;
	private float mfCoolDownTime;
	private List<LANVAREX.SkillInfo> skillInfo = new List<LANVAREX.SkillInfo>();

	void Awake()
	{

		LANVAREX.PlayerCharacterType character = LANVAREX.PlayerCharacterType.None;
		if(UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience)
		{
			character = Singleton<PlayerAccountManager>.instance.ExperienceSelectChar;
		}
		else
		{
			character = Singleton<PlayerAccountManager>.instance.selectChar;
		}


		skillInfo.Clear();
		skillInfo = UnitySingleton<DataManager>.instance.GetSkillInfoList(character);
		
		string[] arrayName = gameObject.name.Split('_');
		// The part after the last '_' is the 1-based slot, e.g. "Skill_2" uses skillInfo[1]; a
		// non-numeric suffix throws, and a slot past the list leaves the cooldown at 0.
		int count = System.Convert.ToInt32(arrayName[arrayName.Length-1]);
		
		
		for(int index = 0; index < skillInfo.Count; index++)
		{
			if(index+1 == count)
			{
				mfCoolDownTime = skillInfo[count - 1].CoolTime;
				break;
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		m_InActiveSprite.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_InActiveSprite.fillAmount > 0)
		{
			float timeTime = Time.deltaTime;
			// Draining deltaTime / cooldown per frame empties a full overlay in about cooldown
			// seconds, e.g. 4 s at 0.02 s frames removes 0.005 per frame.
			float plustValue = ((1.0f/mfCoolDownTime) * timeTime);
			m_InActiveSprite.fillAmount -= plustValue;
		}
	}

	
	public void CoolDownEventStart()
	{
		// Coroutines cannot start on an inactive GameObject, so an inactive button is left
		// unchanged.
		if(gameObject.activeSelf == true)
		{
			mIsAvailable = false;
			StartCoroutine(WaitingCoolTime());
			m_InActiveSprite.fillAmount = 1;
		}
	}

	private IEnumerator WaitingCoolTime()
	{
		yield return new WaitForSeconds(mfCoolDownTime); 
		mIsAvailable = true;
	}

	public bool IsAvailable()
	{
		return mIsAvailable;
	}
}
