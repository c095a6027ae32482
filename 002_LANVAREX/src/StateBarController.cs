/*
 * Drives an NGUI slider as an HP or SP bar for the player or a boss, with a second white sprite as
 * a trailing fill. Each frame, Update compares the current stat with the last value seen. A drop
 * snaps the slider down and lets the white fill shrink after it; a rise sets the white fill ahead
 * and lets the slider climb to it, both at 0.025 per frame. A boss bar starts empty and fills
 * before the boss fight is started. On the player's HP bar, thresholds report quest progress once
 * each, and on any bar a value at or under 20% makes the main sprite pulse.
 */
using UnityEngine;
using System.Collections;


public class StateBarController : MonoBehaviour 
{
	public BarType type;
	public BarUserType userType;

	public UILabel currentLable;
	public UILabel maxLabel;
	public UISprite mainSprite;
	public UISprite whiteSprite;

	private GameObject thumb;
	private UISlider mSlider;
	/// <summary>
	/// Resolved lazily on the first stat read and then cached; for a boss it stays null until a
	/// boss exists, so HP reads return 0 until then.
	/// </summary>
	private CharacterStatInfo m_info;
	private bool isQuestMinusHPEvent = false;
	private bool isQuestMinusHP30Event = false;
	private bool isQuestMinusHP20Event = false;

	private int m_PreValue = 0;
	private float colorR = 1.0f;
	private float colorGB = 1.0f;

	private bool isMinusEvent = false;
	private bool isBarPlus = false;
	private bool isWarning = false;

	public enum BarType 
	{
		HPBar,
		SPBar
	}

	public enum BarUserType
	{
		Boss,
		Pc
	}

	private UISlider Slider
	{
		get 
		{
			if (mSlider == null) 
			{
				mSlider = GetComponent<UISlider>();
			}
			return mSlider;
		}
	}

	/// <summary>
	/// Fills m_info on first need (player info for Pc, boss stat info only once a boss is present)
	/// and returns whether this is an HP bar; SP bars read the player's mana whatever userType is.
	/// </summary>
	private bool CharacterStatInfoGetting()
	{
		if (m_info == null)
		{
			switch(userType)
			{
			case BarUserType.Pc:
				m_info = UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo;
				break;
			case BarUserType.Boss:
				if(UnitySingleton<InGamePlayManager>.instance.GETBoss)
					m_info = UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.GETStatInfo;
				break;
			}
		}
		return type == BarType.HPBar;
	}

	private int GETCurrentValue
	{
		get
		{
			if (CharacterStatInfoGetting())
			{
				if(m_info)
				{
					return m_info.GetHealth;	
				}
				else
				{
					return 0;
				}
			}
			else
			{
				if(UnitySingleton<InGamePlayManager>.instance != null && 
				   UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo != null)
					return UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.GetMANA;	
				else
					return 0;
			}
		}

		// For HP the assigned value is not used and SetBaseHealth is called on the stat info; for
		// SP the player's mana is set to the value.
		set
		{
			if (CharacterStatInfoGetting())
			{
				if(m_info)
				{
					m_info.SetBaseHealth();
				}
			}
			else
			{
				if(UnitySingleton<InGamePlayManager>.instance != null && 
				   UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo != null)
					UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.GetMANA = value;	
			}
		}
	}

	private int GETMaxValue
	{
		get
		{
			if (CharacterStatInfoGetting())
			{
				if(m_info)
				{
					return m_info.GetMaxHealth;	
				}
				else
				{
					return 0;
				}
			}
			else
			{
				if(UnitySingleton<InGamePlayManager>.instance != null && 
				   UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo != null)
					return UnitySingleton<InGamePlayManager>.instance.GetPlayerInfo.GetMaxMana;	
				else
					return 0;
			}
		}
	}

	/// <summary>
	/// Setting this shows the slider thumb while a drop is trailing and hides it when the trail
	/// ends.
	/// </summary>
	private bool isBarMinus
	{
		get 
		{ 
			return isMinusEvent; 
		}
		set 
		{
			if(thumb)
			{
				thumb.SetActive(value);
			}
			isMinusEvent = value;
		}
	}


	#region ### BarActionAndCallSection ###
	private void Awake()
	{
		if (userType == BarUserType.Pc)
		{
			InitStatusInfo();
		}
		else
		{
			whiteSprite.fillAmount = Slider.value = 0.0f;
			
			StartCoroutine(BossBarMoveEvent());
		}
	}

	private IEnumerator BossBarMoveEvent()
	{
		// After half a second, PlusEvent sets the white fill to the boss's health ratio, and
		// Update raises the slider until isBarPlus clears, before the fight is started.
		yield return new WaitForSeconds(0.5f);
		PlusEvent();
		
		while (isBarPlus)
		{
			yield return null;
		}

		InGamePlayManager manager = UnitySingleton<InGamePlayManager>.instance;

		UnitySingleton<AudioManager>.instance.StopSound("BossEnergy");

		//보스 전투 시작!
		//일단 이런 단순한 방식으로 보스게임 스타트를 쏴주는 구조
		UtilManager.CallFunctionFromTarget(manager.GETBoss, "BossGameStart");

		//PC달림으로..
		if(manager.GetPlayer)
		{
			manager.GetPlayer.PlayRunAnimation();
		}

		InitStatusInfo();
	}

	private void InitStatusInfo()
	{
		if(Slider.thumb != null)
		{
			thumb = Slider.thumb.gameObject;
			thumb.SetActive(false);
		}

		// Float division, e.g. 150 of 200 gives 0.75; a max of 0 gives NaN or infinity rather than
		// an exception.
		float ratio = (float)GETCurrentValue / (float)GETMaxValue;
		whiteSprite.fillAmount = Slider.value = ratio;

		if(currentLable != null)
		{
			currentLable.text = GETCurrentValue.ToString();
		}

		if(maxLabel != null)
		{
			maxLabel.text = string.Format("/ {0}", GETMaxValue); 
		}
	}
	
	private void MinusEvent()
	{
		// The slider snaps to the new ratio while the white fill stays at the old one and trails
		// down, e.g. from 0.75 to 0.5 over ten frames.
		Slider.value = (float)GETCurrentValue / (float)GETMaxValue;
		isBarMinus = true;
		isBarPlus = false;
	}

	private void PlusEvent()
	{
		// A full bar has nothing to grow into, so no rise starts.
		if (Slider.value >= 1)
			return;

		whiteSprite.fillAmount = (float)GETCurrentValue / (float)GETMaxValue;
		isBarPlus = true;
		isBarMinus = false;
	}
	#endregion


	#region ### ActionSection ###
	private void MinusBarEvent()
	{
		if(whiteSprite.fillAmount > Slider.value)
		{
			whiteSprite.fillAmount -= 0.025f;
		}
		else if(whiteSprite.fillAmount <= Slider.value || whiteSprite.fillAmount <= 0)
		{
			whiteSprite.fillAmount = Slider.value;
			isBarMinus = false;
		}
	}

	private void PlusBarEvent()
	{
		if(Slider.value < whiteSprite.fillAmount)
		{
			Slider.value += 0.025f;
		}
		else if(Slider.value >= whiteSprite.fillAmount)
		{
			Slider.value = whiteSprite.fillAmount;
			isBarPlus = false;
		}
	}

	/// <summary>
	/// While the slider is at or under 0.2, each frame red drops by 0.1 and green and blue by 0.4
	/// until red reaches 0.7, then they climb back until red reaches 1.0. Once the bar rises above
	/// 0.2 the color resets and isWarning clears, so a later drop can start the pulse again.
	/// </summary>
	private IEnumerator BarColorEvent()
	{
		bool isDecrease = true;

		while(Slider.value <= 0.2f)
		{
			if(isDecrease)
			{
				colorR -= 0.1f;
				colorGB -= 0.4f;
				if(colorR <= 0.7f)
				{
					isDecrease = false;
				}
			}
			else
			{
				colorR += 0.1f;
				colorGB += 0.4f;
				if(colorR >= 1.0f)
				{
					isDecrease = true;
				}
			}
			mainSprite.color = new Color(colorR, colorGB, colorGB);
			yield return null;
		}

		isWarning = false;

		mainSprite.color = Color.white;

		yield break;
	}
	#endregion


	void Update()
	{
		#region ### QUEST_CHECK ####
		// One flag per threshold: each is reported once, and a single frame at or under 20%
		// reports all three.
		if (userType == BarUserType.Pc && type == BarType.HPBar)
		{
			if (Slider.value <= 0.5f && isQuestMinusHPEvent == false)
			{
				Singleton<QuestManager>.instance.GlobalQueckCheck(24000008, 50);
				isQuestMinusHPEvent = true;
			}

			if(Slider.value <= 0.3f && isQuestMinusHP30Event == false)
			{
				Singleton<QuestManager>.instance.GlobalQueckCheck(24000021, 30);
				isQuestMinusHP30Event = true;
			}
			
			if(Slider.value <= 0.2f && isQuestMinusHP20Event == false)
			{
				Singleton<QuestManager>.instance.GlobalQueckCheck(24000034, 10);
				isQuestMinusHP20Event = true;
			}
		}
		#endregion
	

		if(Slider.value <= 0.2f && !isWarning)
		{
			isWarning = true;
			StartCoroutine(BarColorEvent());
		}

		if(isBarMinus)
		{
			MinusBarEvent();
		}
		if(isBarPlus)
		{
			PlusBarEvent();
		}

		EventChecker();
	}


	/// <summary>
	/// Event Methods..
	/// </summary>

	private void EventChecker()
	{
		// Values at or above max go through the setter (mana is set to max, HP calls
		// SetBaseHealth) before the comparison.
		if (GETCurrentValue >= GETMaxValue)
			GETCurrentValue = GETMaxValue;

		// m_PreValue starts at 0, so the first frame with a nonzero stat counts as a rise and goes
		// through PlusEvent.
		if (m_PreValue != GETCurrentValue)
		{
			EventStart(GETCurrentValue - m_PreValue);
			m_PreValue = GETCurrentValue;
		}
	}

	private void EventStart(int interval)
	{
		if(currentLable != null)
		{
			currentLable.text = GETCurrentValue.ToString();
		}

		if (interval >= 0)
		{
			PlusEvent();
		}
		else
		{
			MinusEvent();
		}
	}
}
