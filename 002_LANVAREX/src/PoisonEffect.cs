/*
 * Poison damage-over-time effect that follows the player and drains its health at a fixed
 * interval. It ends at a tick limit, on boss death or on player death. ShowEffect restarts the
 * repeating SendDotDamage tick. Each tick counts itself, plays hit feedback and applies dotDamage.
 * HideEffect cancels the tick before the base class hides the effect.
 */
using UnityEngine;

public class PoisonEffect : EffectBase 
{

    public int dotDamage;
    /// <summary>
    /// Number of damaging ticks. With 10 ticks and 1 s spacing, the ticks at 0 to 9 s deal damage
    /// and the tick at 10 s hides the effect.
    /// </summary>
    public int dotDamageCount = 10;
    private int currentTimeCount;
    public float nextDamageBetweenTime = 1f;

    override protected void AwakeInit()
    {
        base.AwakeInit();
    }

    override protected void Init()
    {
        base.Init();
    }

    public override void ShowEffect()
    {        
        base.ShowEffect();        
        // Draws the effect one sorting step above the player's weapon sprite.
        Sprite.SortingOrder = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETWeaponSprite.SortingOrder + 1;

        currentTimeCount = 0;
        // Cancelling first keeps a second ShowEffect from running two ticks at once.
        if (IsInvoking("SendDotDamage") == true)
        {
            CancelInvoke("SendDotDamage");
        }
        InvokeRepeating("SendDotDamage", 0f, nextDamageBetweenTime);
        
    }

    public override void HideEffect()
    {
        if (IsInvoking("SendDotDamage") == true)
        {
            CancelInvoke("SendDotDamage");
        }

        base.HideEffect();
    }

    void SendDotDamage()
    {
        currentTimeCount++;

        if (currentTimeCount > dotDamageCount)
        {
            HideEffect();
            return;
        }

        // Ends the poison as soon as an existing boss is confirmed dead.
        if (UnitySingleton<InGamePlayManager>.instance.GETBoss != null 
            && UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.DieConfirm() == true)
        {
            HideEffect();
            return;
        }

        UnitySingleton<InGamePlayManager>.instance.GetPlayer.ShowDamageTexture();
        UnitySingleton<AudioManager>.instance.PlaySound("Cut04");
        UtilManager.CallFunctionFromTarget(UnitySingleton<InGamePlayManager>.instance.GetPlayer.gameObject,
            "TakeDamagedSound");

        if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.DieConfirm() == false)
        {
            if (UnitySingleton<InGamePlayManager>.instance.GETIsSuperAttackState)
            {
                // 수퍼 아머 상태에는 hp가 감소한다.
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETStatInfo.Damage(dotDamage);
            }
            else
            {
                PCBehavior playerBehavior = UnitySingleton<InGamePlayManager>.instance.GetPlayer;
                if (playerBehavior != null)
                {
                    playerBehavior.GETStatInfo.Damage(dotDamage);
                    // When this hit kills the player, TakeDamagedRwap refills health to the
                    // maximum and the poison stops.
                    if (playerBehavior.GETStatInfo.IsDie == true)
                    {
                        // 상태관리 : 슈퍼아머 체크
                        playerBehavior.TakeDamagedRwap(playerBehavior.GETStatInfo.GetMaxHealth);   // 다 채워준다                
                        HideEffect();   // 슈퍼아머 상태로 들어가기전에 스킬의 상태도 초기화 시켜준다
                    }
                }
            }
        }
        else
        {
            HideEffect();
        }
    }

    override protected void Update()
    {
        // Keeps the effect on the player's position while it is active.
        if (this.gameObject.activeSelf == true)
        {
            this.transform.position = UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position;
        }
    }
}
