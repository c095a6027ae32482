/*
 * A pet that makes timed normal attacks and, once per instance, revives the player.
 * StartPlayerResurrection stops the attack loop, returns the pet to its post and plays the super
 * attack. When that ends, a white circle expands; when the circle finishes, the player is hidden
 * and the circle fades; when the fade ends, the player is revived and the loop restarts. Each step
 * hands off to the next through a callback named by string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;

public class PetRedBirdBehavior : PetBehavior
{
    public GameObject whiteCircle;
    public TweenScale whiteCircleTweenScale;

    public bool GETIsResurrectionPossible
    {
        get;
        set;
    }
    
    public override void Init()
    {
        base.Init();
        // Set here so the revival is available from the start. Nothing in this class sets it back
        // to true, so it runs once.
        GETIsResurrectionPossible = true;
    }
	
    public override void PetBehaviorStart()
    {
        base.PetBehaviorStart();

        StartCoroutine("RedBirdAI");
    }

    IEnumerator RedBirdAI()
    {
		yield return null;
		
        while (true)
        {
            isActionComplete = false;
			
            // This loop has no super attack. The revival starts only through
            // StartPlayerResurrection.
            yield return new WaitForSeconds(attackDelay);
            yield return StartCoroutine("NormalAttack");
			
			Revert();
            while (isMoving)
            {
				yield return null;
			}
        }
    }
	
	/// <summary>
	/// 캐릭터가 피를 흘리면 이 함수가 호출되어짐
	/// </summary>
	public void StartPlayerResurrection()
	{
		if(!GETIsResurrectionPossible) {
			return;
		}
		
		GETIsResurrectionPossible = false;
		
		StopCoroutine("RedBirdAI");
		StartCoroutine("RedBirdSuperAttack");
	}

    IEnumerator RedBirdSuperAttack()
    {
		yield return null;
		
		Revert();
		while(isMoving) {
			yield return null;
		}
		
		Action(PetAction.ACTION_SUPER_ATTACK, SuperAttackComplete, SuperAttackTrigger);
		
		yield break;
    }

    void SuperAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
    {
        // 여기서 시전 캐스팅하는 이펙트 추가
        UnitySingleton<AudioManager>.instance.PlaySound("Phoenix_WhiteCircle");
        RedBirdWhiteCircle();
    }

    void SuperAttackTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
    {
        UnitySingleton<AudioManager>.instance.PlaySound("Phoenix_Resurrection");
    }
	
	void RedBirdWhiteCircle()
	{
		whiteCircle.SetActive(true);
		whiteCircleTweenScale.eventReceiver = gameObject;
		whiteCircleTweenScale.callWhenFinished = "TweenScaleComplete";
		// Scales the circle from 1 to 30 on x and y in 0.5 seconds, then calls TweenScaleComplete
		// by name.
		NGUIHelper.SetTweenScale(whiteCircleTweenScale, Vector3.one, Vector3.right * 30f + Vector3.up * 30f, 0.5f);
	}
	
	void TweenScaleComplete()
	{
		Action(PetAction.ACTION_IDLE);
		
		// Cleared so later tweens of this circle do not call back again.
		whiteCircleTweenScale.callWhenFinished = string.Empty;
		
		// 캐릭터 알파값을 0으로 만든다..
		InGamePlayManager.instance.GetPlayer.GETSprite.color = CustomColor.ZeroAlpha;
		InGamePlayManager.instance.GetPlayer.GETWeaponSprite.color = CustomColor.ZeroAlpha;
		
		TK2DHelper.SpriteSubAlpha(whiteCircle.GetComponent<tk2dSprite>(), 1.0f, "TweenAlphaComplete", true);
	}
	
	void TweenAlphaComplete()
	{
		// The player is revived while still at zero alpha; the circle is then hidden and the
		// attack loop restarts.
		InGamePlayManager.instance.GetPlayer.ExternalCallResurrection();
		whiteCircle.SetActive(false);
		StartCoroutine("RedBirdAI"); 
	}
}
