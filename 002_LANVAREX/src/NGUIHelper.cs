/*
 * Collection of NGUI screen helpers. It covers number formatting, random list picks, and
 * restarting tweens with new endpoints, where every tween setter funnels into ResetUITween. It
 * also wires click listeners, scrolls a grid's parent panel through SpringPanel, and attaches
 * shake or count-up components on demand. Other helpers fill equipment slot sprites from the
 * inventory and DataManager tables, look up item icons and grades by probing tables in a fixed
 * order, and convert between seconds, minutes, hours and days. Instance methods are reached
 * through the Singleton<NGUIHelper> base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANVAREX;
using NetworkPacketProtocol;

public class NGUIHelper : Singleton<NGUIHelper> 
{
	#region Helper Variable
	#endregion

	#region Helper Function
	public static string ReturnNumberAddComma( int iNumber )
	{
		// Values below 1000 print plainly; otherwise "0,0" adds group separators, e.g. 1234567 →
		// "1,234,567" with the current culture's separator. Any negative number takes the plain
		// branch, so -5000 prints "-5000".
		return string.Format( ( iNumber < 1000 ) ? "{0}" : "{0:0,0}", iNumber );
	}

    public static string ReturnNumberAddComma(string iNumberStr)
    {
        // Convert.ToInt32 throws on non-numeric text and returns 0 for a null string.
        int iNumber = Convert.ToInt32(iNumberStr);
        return string.Format((iNumber < 1000) ? "{0}" : "{0:0,0}", iNumber);
    }

	public static T RandomListObject<T>( List<T> list )
	{
		// A null or empty list yields default(T), which is null for reference types.
		if( list == null || list.Count == 0 )
			return default(T);

		int count = list.Count;

		// Random.Range with int arguments excludes the upper bound, so every index from 0 to
		// Count-1 can be picked.
		return list[UnityEngine.Random.Range(0, count)];
	}

	public static void ResetUITween( UITweener tweener, bool forward = true, bool isFinishedClear = false, float duration = 0.0f, bool isReset = true )
	{
		if( tweener == null )
		{
			return;
		}

		// The tween rewinds only when it plays forward with isReset set; a backward play continues
		// from its current state.
		if( forward && isReset )
		{
			tweener.ResetToBeginning();
		}
		// A duration of 0 keeps the tween's existing duration.
		if( duration != 0.0f)
		{
			tweener.duration = duration;
		}

		tweener.Play(forward);
		
		if( isFinishedClear )
		{
			// Clearing happens right after Play, so handlers attached earlier are removed before
			// this run finishes.
			tweener.onFinished.Clear();
		}
	}

	public static void SetTweenColor( TweenColor tweenColor, Color beginColor, Color endColor, float setTime = 0.0f )
	{
		if( tweenColor == null )
		{
			return;
		}

		tweenColor.from = beginColor;
		tweenColor.to = endColor;

		// Every setter here passes forward=true and isFinishedClear=false, so the tween restarts
		// from beginColor and keeps its finish handlers.
		ResetUITween( tweenColor, true, false, setTime );
	}

	public static void SetTweenAlpha( TweenAlpha tweenAlpha, float begin, float end, float setTime )
	{
		if( tweenAlpha == null )
		{
			return;
		}

		tweenAlpha.from = begin;
		tweenAlpha.to = end;

		ResetUITween( tweenAlpha, true, false, setTime );
	}

	public static void SetTweenPosition( TweenPosition tweenPosition, Vector3 beginPos, Vector3 endPos, float setTime = 0.0f )
	{
		if( tweenPosition == null )
		{
			return;
		}
		tweenPosition.from = beginPos;
		tweenPosition.to = endPos;

		ResetUITween( tweenPosition, true, false, setTime );
	}

	public static void SetTweenScale( TweenScale tweenScale, Vector3 beginScale, Vector3 endScale, float setTime = 0.0f )
	{
		if( tweenScale == null )
		{
			return;
		}

		tweenScale.from = beginScale;
		tweenScale.to = endScale;

		ResetUITween( tweenScale, true, false, setTime );
	}

	public static void SetTweenRotate( TweenRotation tweenRotation, float beginAngle, float endAngle, float setTime = 0.0f )
	{
		if( tweenRotation == null )
		{
			return;
		}

		// Rotation is about the z axis only, e.g. endAngle 90 gives (0,0,90).
		tweenRotation.from = Vector3.forward * beginAngle;
		tweenRotation.to = Vector3.forward * endAngle;

		ResetUITween( tweenRotation, true, false, setTime );
	}

	/// <summary>
	/// Returns the last element whose name matches, or null if none does. When T is UIToggle, each
	/// non-matching element's UIImageButton is re-enabled along the way.
	/// </summary>
	public static T FindButton<T>( T[] Buttons, string name ) where T : Component
	{
		int count = Buttons.Length;

		T selectButton = null;

		for( int i = 0; i < count; ++i )
		{
			if( Buttons[i].name.CompareTo( name ) == 0 )
			{	
				selectButton = Buttons[i];
			}
			else if( typeof( T ) == typeof( UIToggle ) )
			{
				UIImageButton imageButton = Buttons[i].GetComponent<UIImageButton>();

				if( imageButton )
				{
					imageButton.isEnabled = true;
				}
			}
		}

		return selectButton;
	}

	public static void TransToTypeList<T>( Transform parent, List<T> list ) where T : Component
	{
		// GetComponentsInChildren also includes the parent itself and skips inactive children.
		// Results are appended, so the list is not cleared first.
		T[] buttons = parent.gameObject.GetComponentsInChildren<T>();
		int count = buttons.Length;

		for( int i = 0; i < count; ++i )
		{
			list.Add( buttons[i] );
		}
	}

	/// <summary>
	/// Digits fill the sprites least significant first, list[0] being the ones digit. Once the
	/// number runs out, slot 0 gets "0" and later slots get "-1". E.g. 42 over four sprites with
	/// base "n" gives n2, n4, n-1, n-1. Digits beyond the list's length are dropped.
	/// </summary>
	public static void SpriteToNumber( List<UISprite> list, int number, string baseString = "" )
	{
		int count = list.Count;
		int remainNumber = number;

		for( int i = 0; i < count; ++i )
		{
			if( remainNumber == 0 )
			{
				list[i].spriteName = string.Format( "{0}{1}", baseString, i == 0 ? 0 : -1 );
			}
			else
			{
				int currentValue = remainNumber % 10;
				remainNumber = remainNumber / 10;

				list[i].spriteName = string.Format( "{0}{1}", baseString, currentValue );
			}
		}
	}

	public static void GetRewardItemIcon( int rewardID, int id, ref UISprite rewardIcon, ref UILabel rewardText )
	{
		DataManager dataManager = UnitySingleton<DataManager>.instance;

		TableStuff stuff = dataManager.GetStuffInfo( rewardID );
		Dictionary<int, QuestInfo> questTable = dataManager.GETQuestTable;

		rewardIcon.spriteName = stuff.iconName;
		rewardIcon.gameObject.SetActive(true);

		// Reward amount is the stuff value times the quest amount, e.g. "50" × 3 = 150. An unknown
		// quest id throws KeyNotFoundException, and non-numeric text makes int.Parse throw.
		int rewardValue = int.Parse( stuff.value ) * questTable[id].questAmount;

		rewardText.text = rewardValue.ToString();
		rewardText.gameObject.SetActive(true);
	}


	#region UIEventListener
	public void UIEventListenerConfirm( GameObject go, UIEventListener.VoidDelegate action, bool isActionUse = false )
	{
		// If a listener already exists, its onClick is left unchanged; with isActionUse the action
		// is only called once, immediately.
		if( go.GetComponent<UIEventListener>() )
		{
			if( isActionUse )
			{
				if( action != null )
				{
					action( go );
				}
				action = null;
			}
		}
		else
		{
			go.AddComponent<UIEventListener>().onClick = action;
		}
	}

	public void UIEventListenerChange( GameObject go, UIEventListener.VoidDelegate action )
	{
		// Unlike UIEventListenerConfirm, this always replaces onClick, adding the listener first
		// if needed.
		UIEventListener listener = go.GetComponent<UIEventListener>();

		if( listener )
		{
			listener.onClick = null;
			listener.onClick = action;
		}
		else
		{
			listener = go.AddComponent<UIEventListener>();

			if( listener )
			{
				listener.onClick = null;
				listener.onClick = action;
			}
		}
	}
	#endregion


	#region Version Controll
	public static void SetTableReposition( bool isInventory, GameObject itemGrid, Vector3 setPos = new Vector3(), System.Action finished = null )
	{
        //if the grid is not null and has a parent object
        if (itemGrid != null && itemGrid.transform.parent != null)
        {
            // The parent's own position expressed in its local space; the panel is then sprung to
            // the negation of this point.
            Vector3 center = itemGrid.transform.parent.worldToLocalMatrix.MultiplyPoint3x4(itemGrid.transform.parent.position);

            //if the table is a item table in storage popup
            if (isInventory)
            {
                // add a additional offset about a center.
                if (setPos != new Vector3())
                {
                    center += setPos;
                }
            }

            //set to a middle the point.
            SpringPanel springPanel = SpringPanel.Begin(itemGrid.transform.parent.gameObject, -center, 8f);

            //if there is springpanel and a callback set finished event
            if (springPanel)
            {
                if (finished != null)
                    springPanel.onFinished = () =>
                    {
                        finished();
                    };
            }
        }
	}

	public static void SetTableReposition( GameObject itemGrid, Vector3 localposition, float strength = 8.0f, System.Action finished = null )
	{
		//if the grid is not null and has a parent object
		if( itemGrid != null && itemGrid.transform.parent != null )
		{
			// Unlike the overload above, the target local position is used as given, without
			// negation.
			SpringPanel springPanel = SpringPanel.Begin( itemGrid.transform.parent.gameObject, localposition, strength );
			
			//if there is springpanel and a callback set finished event
			if( springPanel)
			{
				if( finished != null )
					springPanel.onFinished = () =>
					{
						finished();
					};
			}
		}
	}

	#endregion

	public void Shake( CameraShakeType cameraShakeType, Transform target, System.Action callBack = null, bool isLoop = false )
	{
		if( target != null )
		{
			// The shake component is reused if present and added otherwise, so it stays on the
			// target afterwards.
			NGUIShakeObject shakeObject = target.GetComponent<NGUIShakeObject>();
			
			if( shakeObject )
			{
				shakeObject.ShakeObject( cameraShakeType, isLoop, callBack );
			}
			else
			{
				shakeObject = target.gameObject.AddComponent<NGUIShakeObject>();
				shakeObject.ShakeObject( cameraShakeType, isLoop, callBack );
			}
		}
	}
   
    public void ShakeEnding(CameraShakeType cameraShakeType, Transform target,bool isCustom = false, System.Action callBack = null, bool isLoop = false)
    {
        if (target != null)
        {
            NGUIShakeObject shakeObject = target.GetComponent<NGUIShakeObject>();

            if (shakeObject)
            {
                // Same reuse-or-add pattern as Shake, forwarding isCustom to the four-argument
                // ShakeObject.
                shakeObject.ShakeObject(cameraShakeType, isLoop,isCustom, callBack);
            }
            else
            {
                shakeObject = target.gameObject.AddComponent<NGUIShakeObject>();
                shakeObject.ShakeObject(cameraShakeType, isLoop,isCustom, callBack);
            }
        }
    }

	public void NumberPlusEventStart( Transform target, int maxValue, System.Action callBack )
	{
		if( target != null )
		{
			NGUINumberPlus numberEvent = target.GetComponent<NGUINumberPlus>();

			if( numberEvent )
			{
				// The label is taken from the same transform; a missing UILabel passes null. While
				// a count is running, NGUINumberPlus ignores a new start.
				UILabel label = target.GetComponent<UILabel>();

				numberEvent.StartNumberPlus( ref label, maxValue, callBack );
			}
			else
			{
				numberEvent = target.gameObject.AddComponent<NGUINumberPlus>();
				UILabel label = target.GetComponent<UILabel>();

				numberEvent.StartNumberPlus( ref label, maxValue, callBack );
			}
		}
	}

	public void NumberPlusEventStop( Transform target )
	{
		if( target != null )
		{
			NGUINumberPlus numberEvent = target.GetComponent<NGUINumberPlus>();
			
			if( numberEvent )
			{
                // Jumps the label to its final value, runs the callback and removes the component.
                numberEvent.NumberPlusEventStop();
			}
		}
	}

    public void EquipmentEquip(InventoryType type, ref UISprite itemIcon, ref UISprite itemGrade, ref UISprite itemGradeStar, ref UILabel itemLevel)
    {
        // Equipment of the currently selected character, used by the non-tutorial branches.
        CUserCharList characterData = UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter(Singleton<PlayerAccountManager>.instance.GETCharacterID);

        string iconName = string.Empty;
        string iconGrade = string.Empty;
        string iconGradeStar = string.Empty;
        switch (type)
        {
            case LANVAREX.InventoryType.WEAPON:
                {
					//튜토 처리
					CUserInvenList equipedWeapon = null;
					// While the tutorial-cleared flag is 0, weapon and armor come from fixed
					// tutorial items instead of the inventory; the card slot always uses the
					// inventory.
					if(  CustomPlayerPrefs.GetIntData( TutorialKey.TutorialAllClear ) == 0 )
					{
						equipedWeapon = UnitySingleton<NetworkTableHelper>.instance.GetTutorialItem("10");
					}
					else
					{
						 equipedWeapon = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(characterData.weapon_idx);
					}
                    
                    itemLevel.text = string.Format("Lv {0}", equipedWeapon.level);
                    int equipedItemID = Convert.ToInt32(equipedWeapon.item_id);
                    int itemLevelCount = Convert.ToInt32(equipedWeapon.level);
                    // Three lookups with the same id and level fill the icon, the grade and the
                    // star sprites.
                    iconName = UnitySingleton<DataManager>.instance.GetWeaponInfo(equipedItemID, itemLevelCount).iconName;
                    iconGrade = UnitySingleton<DataManager>.instance.GetWeaponInfo(equipedItemID, itemLevelCount).grade;
                    iconGradeStar = string.Format("star_{0}", UnitySingleton<DataManager>.instance.GetWeaponInfo(equipedItemID, itemLevelCount).gradeStar);
                }
                break;
            case LANVAREX.InventoryType.ARMOR:
                {
					//튜토 처리
					CUserInvenList equipedArmor = null;
					if(  CustomPlayerPrefs.GetIntData( TutorialKey.TutorialAllClear ) == 0 )
					{
						equipedArmor = UnitySingleton<NetworkTableHelper>.instance.GetTutorialItem("11");
					}
					else
					{
						 equipedArmor = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(characterData.armor_idx);
					}
                    itemLevel.text = string.Format("Lv {0}", equipedArmor.level);
                    int equipedItemID = Convert.ToInt32(equipedArmor.item_id);
                    int itemLevelCount = Convert.ToInt32(equipedArmor.level);
                    iconName = UnitySingleton<DataManager>.instance.GetArmorInfo(equipedItemID, itemLevelCount).iconName;
                    iconGrade = UnitySingleton<DataManager>.instance.GetArmorInfo(equipedItemID, itemLevelCount).grade;
                    iconGradeStar = string.Format("star_{0}", UnitySingleton<DataManager>.instance.GetArmorInfo(equipedItemID, itemLevelCount).gradeStar);
                }
                break;
            case LANVAREX.InventoryType.CARD:
                {
                    CUserInvenList equipedSkill = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem(characterData.card_idx);
                    itemLevel.text = string.Format("Lv {0}", equipedSkill.level);
                    int equipedItemID = Convert.ToInt32(equipedSkill.item_id);
                    int itemLevelCount = Convert.ToInt32(equipedSkill.level);
                    iconName = UnitySingleton<DataManager>.instance.GetSkillCardInfo(equipedItemID, itemLevelCount).iconName;
                    iconGrade = UnitySingleton<DataManager>.instance.GetSkillCardInfo(equipedItemID, itemLevelCount).grade;
                    iconGradeStar = string.Format("star_{0}", UnitySingleton<DataManager>.instance.GetSkillCardInfo(equipedItemID, itemLevelCount).gradeStar);
                }
                break;
        }

        itemIcon.spriteName = iconName;
        itemIcon.color = Color.white;

        // A type outside the switch leaves the strings empty, so the grade sprite becomes "grade_"
        // and the icon name empty.
        itemGrade.spriteName = string.Format("grade_{0}", iconGrade);
        itemGradeStar.spriteName = iconGradeStar;
        itemGrade.gameObject.SetActive(true);
        itemGradeStar.gameObject.SetActive(true);
        itemLevel.gameObject.SetActive(true);
    }

    public void EquipmentNoEquip(string iconName, ref UISprite itemIcon, ref UISprite itemGrade, ref UISprite itemGradeStar, ref UILabel itemLevel)
    {
        itemIcon.spriteName = iconName;
        // An empty slot shows only the tinted icon; grade, star and level are hidden.
        itemIcon.color = CustomColor.NguiCharacterEquipingItem;
        itemGrade.gameObject.SetActive(false);
        itemGradeStar.gameObject.SetActive(false);
        itemLevel.gameObject.SetActive(false);
    }

    public string GetItemIconName(int itemID)
    {
        string imageName = string.Empty;

        // Tables are probed in the order stuff, weapon, armor, skill card, with level 0; an id of
        // 0 means not found. Empty string if nothing matches.
        if (UnitySingleton<DataManager>.instance.GetStuffInfo(itemID).id != 0)
        {
            imageName = UnitySingleton<DataManager>.instance.GetStuffInfo(itemID).iconName;
        }
        else if (UnitySingleton<DataManager>.instance.GetWeaponInfo(itemID, 0).id != 0)
        {
            imageName = UnitySingleton<DataManager>.instance.GetWeaponInfo(itemID, 0).iconName;
        }
        else if (UnitySingleton<DataManager>.instance.GetArmorInfo(itemID, 0).id != 0)
        {
            imageName = UnitySingleton<DataManager>.instance.GetArmorInfo(itemID, 0).iconName;
        }
        else if (UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemID, 0).id != 0)
        {
            imageName = UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemID, 0).iconName;
        }

        return imageName;
    }

    public string GetGoodsItemIconName( int itemType )
    {
        string imageName = string.Empty;

        // Unlisted codes, such as 9, return an empty string.
        switch( itemType )
        {
            case 1:
                {
                    imageName = "Money";
                }break;
            case 2:
                {
                    imageName = "Jewel";
                }break;
            case 3:
                {
                    imageName = "Mandoo";
                }break;
            case 4:
                {
                    imageName = "icon_upgradestone";
                }break;
            case 5:
                {
                    imageName ="A_Ticket_N";
                }break;
            case 6:
                {
                    imageName ="A_Ticket_S";
                }break;
            case 7:
                {
                    imageName ="C_Ticket_N";
                }break;
            case 8:
                {
                    imageName ="C_Ticket_S";
                }break;

            //장신구 상자 아05,아06,아07
             case 20:
         	    {
            		imageName = "3020001";
		        }break;
		    case 21:
		        {
		        	imageName = "3030001";
		        }break;
		    case 22:
		        {
		        	imageName = "3040001";
		        }break;
        }

        return imageName;
    }

    public string GetItemIconGrade(int itemID)
    {
        string grade = string.Empty;

        // Same probing order as GetItemIconName but without the stuff table.
        if (UnitySingleton<DataManager>.instance.GetWeaponInfo(itemID, 0).id != 0)
        {
            grade = UnitySingleton<DataManager>.instance.GetWeaponInfo(itemID, 0).grade;
        }
        else if (UnitySingleton<DataManager>.instance.GetArmorInfo(itemID, 0).id != 0)
        {
            grade = UnitySingleton<DataManager>.instance.GetArmorInfo(itemID, 0).grade;
        }
        else if (UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemID, 0).id != 0)
        {
            grade = UnitySingleton<DataManager>.instance.GetSkillCardInfo(itemID, 0).grade;
        }
        
        return grade;
    }

    public int SecondFromMinute( int min )
    {
        int totalSecond = 0;
        // Adds 60 once per minute, e.g. 3 → 180; zero or negative input gives 0.
        for(int i = 0 ; i < min ; ++i)
        {
            totalSecond += 60;
        }

        return totalSecond;
    }

    public int GetDayFromSecond( int totalSecond )
    {
        // Integer division truncates, e.g. 90000 s → 1 day.
        int day = totalSecond / (60 * 60 * 24);

        return day;
    }

    public int GetHourFromSecondFriend( int totalSecond )
    {
        // Hours left after whole days, e.g. 90000 − 86400 = 3600 → 1.
        int hour = ( totalSecond - GetDayFromSecond( totalSecond ) * 60 * 60 * 24 ) / 60 / 60;

        return hour;
    }

    public int GetHourFromSecond(int totalSecond)
    {
		int min = GetMinuteFromSecond( totalSecond );
		// Total hours without wrapping at a day, e.g. 90000 s → 1500 min → 25.
		int hour = min / 60;
		
		return hour;
    }


    public int GetMinuteFromSecondFriend( int totalSecond )
    {
        // Minutes left after days and hours, e.g. 93784 s: 1 day, 2 h, (7384 − 7200)/60 = 3.
        int minute = (totalSecond - GetDayFromSecond(totalSecond) * 60 * 60 * 24 - GetHourFromSecondFriend(totalSecond) * 3600) / 60;

        return minute;
    }

    public int GetMinuteFromSecond(int totalSecond)
    {		
		// Total minutes, truncated, e.g. 125 s → 2.
		int minute = totalSecond / 60;
		
		return minute;
    }

    public int GetSecondFromMinute(int totalMinute)
    {
		int totalSecond = totalMinute * 60;
		
		return totalSecond;
    }
	
	
	public int GetMinuteFromHour( int hour )
	{
		int min = hour*60;  
		return min;
	}

	public int GetSecondFromHour(int hour)
    {
		// Converts hours to seconds.
		int sec = hour * 60 * 60;
		return sec;
    }

    #endregion
}
