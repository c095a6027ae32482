/*
 * Runs the super-attack cooldown. Awake picks the cooldown length and registers two commands in
 * CommandManager under the static keys: one starts the cooldown and one reports availability.
 * OnDestroy removes both commands. CoolDownEventStart clears availability, starts a coroutine that
 * restores it after the cooldown, and fills the gray sprite, which Update drains while the player
 * has health.
 */
using UnityEngine;
using System.Collections;

class SuperAttackCooldownCommand : Command
{
	UISuperAttackButton mButton;

    public SuperAttackCooldownCommand( UISuperAttackButton button )
    {
        mButton = button;
    }

    public override bool Excute()
    {
        // With no button the command reports false and nothing starts.
        if( mButton == null ) return false;

        mButton.CoolDownEventStart();

        return true;
    }
}

class SuperAttackCoolDownCheckCommand : Command
{
	UISuperAttackButton mButton;

    public SuperAttackCoolDownCheckCommand( UISuperAttackButton button )
    {
        mButton = button;
    }

    public override bool Excute()
    {
        if( mButton == null ) return false;

        // The command's result is the availability flag itself.
        return mButton.IsAvailable();
    }
}

//스킬 슬롯 쿨타임 처리.
public class UISuperAttackButton : MonoBehaviour 
{
    public static string mStringActiveAttack = "UISuperAttackButton_Attack";
    public static string mStringAvailable = "UISuperAttackButton_Available";

    float mfCoolDownTime = 60;
	bool mIsAvailable = true;

	public UISprite mGraySprite;

	//부활 후 쿨타임 초기화용
	bool isOnlyOnceCoolTimeInit = false;

    void Awake()
    {
        var CM = Singleton<CommandManager>.instance;
        CM.Add( mStringActiveAttack, new SuperAttackCooldownCommand( this ) );
        CM.Add( mStringAvailable, new SuperAttackCoolDownCheckCommand( this ) );

        // Experience mode and chapter 0 or below get 1 second; chapters above 0 use the equipped
        // skill card's coolTime, or 25 seconds without one.
        if( UnitySingleton<DataManager>.instance.GETGameMode == LANVAREX.GameMode.Experience )
        {
            mfCoolDownTime = 1.0f;
        }
        else if( UnitySingleton<DataManager>.instance.Chapter > 0 )
        {
            // A card_idx of "0" or empty means no card is equipped.
            if( UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter( Singleton<PlayerAccountManager>.instance.GETCharacterID ).card_idx != "0" &&
                UnitySingleton<NetworkTableHelper>.instance.GetUserUsedCharacter( Singleton<PlayerAccountManager>.instance.GETCharacterID ).card_idx != string.Empty )
            {
				NetworkPacketProtocol.CUserInvenList temp = UnitySingleton<NetworkTableHelper>.instance.GetInventoryItem( 
                                                                                                                         UnitySingleton<NetworkTableHelper>.instance.GetUseCharacter().card_idx );

				// An inventory entry that is missing or has an empty or "0" item id also falls
				// back to 25 seconds.
				if( temp != null && temp.item_id != string.Empty && temp.item_id != "0")
				{
	                mfCoolDownTime = UnitySingleton<DataManager>.instance.GetSkillCardInfo(
	                                                                                          temp.item_id,
	                                                                                          temp.level ).coolTime;
	            }
				else
				{
                    mfCoolDownTime = 25.0f;
				}
            }
            else
            {
                mfCoolDownTime = 25.0f;
            }
        }
        else
        {
            mfCoolDownTime = 1.0f;
        }
    }

    void Start()
    {
        mGraySprite.fillAmount = 0.0f;
    }

    void Update()
    {
        if( UnitySingleton<InGamePlayManager>.instance.GetPlayer != null && UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETStatInfo.health > 0 )
		{

			// After a resurrection the cooldown is cleared once; the flag resets while the player
			// is missing or at zero health, so each later resurrection clears it again.
			if( UnitySingleton<InGamePlayManager>.instance.GETResullectionCounter > 0 && !isOnlyOnceCoolTimeInit )
			{
				isOnlyOnceCoolTimeInit = true;
				
				InitializeCoolTime(); 
			}

			if( mGraySprite.fillAmount > 0 )
			{
				float fRealDelta = Time.deltaTime;
				// Drains the fill from 1 to 0 over the cooldown, e.g. 25 s at 0.02 s per frame
				// removes 0.0008 per frame.
				float fPerSecond = ( 1.0f / mfCoolDownTime ) * fRealDelta;
				
				mGraySprite.fillAmount -= fPerSecond;
			}
		}
		else
		{
			isOnlyOnceCoolTimeInit = false;
		}
    }

    public void CoolDownEventStart()
    {
		mIsAvailable = false;
		// Stopping older coroutines keeps an earlier wait from restoring availability early.
		StopAllCoroutines();
		StartCoroutine( WaitingCoolTime() );
		mGraySprite.fillAmount = 1.0f;
    }

	IEnumerator WaitingCoolTime()
	{
		// Availability follows this timer, not the fill, which pauses while the player has no
		// health.
		yield return new WaitForSeconds( mfCoolDownTime );
		mIsAvailable = true;
	}

	void InitializeCoolTime()
	{
		mGraySprite.fillAmount = 0.0f;
		mIsAvailable = true;
	}
	
    public bool IsAvailable()
    {
		return mIsAvailable;
    }

    void OnDestroy()
    {
        var CM = Singleton<CommandManager>.instance;
        CM.Remove( mStringActiveAttack );
        CM.Remove( mStringAvailable );
    }
}
