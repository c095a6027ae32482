/*
 * A pet that alternates timed normal attacks with a healing super attack. After superAttackTimes
 * normal attacks, the loop plays the super attack and waits for it to end. The completion callback
 * restores the player's HP by the pet's special attack value, and 0.3 seconds later restores SP by
 * the same amount, each with a floating number effect.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;

public class PetWhiteTigerBehavior : PetBehavior
{
	public override void Init()
	{
		base.Init();
	}
	
	public override void PetBehaviorStart()
	{
		base.PetBehaviorStart();
		
		StartCoroutine("WhiteTigerAI");
	}
	
	int superAttackCount = 0;
	IEnumerator WhiteTigerAI()
	{
		yield return null;
		
		while(true) {
			isActionComplete = false;
			
			// Three normal attacks with the default superAttackTimes, then one super attack that
			// resets the count and skips the delay.
			if(superAttackCount == superAttackTimes) {
				superAttackCount = 0;
				yield return StartCoroutine("WhiteTigerSuperAttack");
			} else {
				
				yield return new WaitForSeconds(attackDelay);
				superAttackCount++;
				
				yield return StartCoroutine("NormalAttack");
			}
			Revert();
			while(isMoving) {
				yield return null;
			}
		}
	}
	
	public override void AttackSound ()
	{
		base.AttackSound ();
		
		UnitySingleton<AudioManager>.instance.PlaySound("Lion_Roaring");
	}
	
	IEnumerator WhiteTigerSuperAttack()
	{
		UnitySingleton<AudioManager>.instance.PlaySound("Lion_Roaring");
		
		isSuperAttackAction = true;
		
		// No trigger callback is passed, so the previous one is cleared and the effect waits for
		// the animation to end.
		Action(PetAction.ACTION_SUPER_ATTACK, SuperAttackComplete);
		
		while(isSuperAttackAction) {
			yield return null;
		}
		
		attackTarget = null;
		
		yield break;
	}
	
	void SuperAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
        // The flag below is cleared even when the player is missing or dead, so the AI loop moves
        // on either way.
        if (InGamePlayManager.instance.GetPlayer != null && !InGamePlayManager.instance.GetPlayer.DieConfirm())
		{
			InGamePlayManager.instance.GetPlayer.GETStatInfo.RecoveryHPInfo(petInfo.SpecialAttack);
			GameObject score = UnitySingleton<EffectManager>.instance.ShowEffect("HPEffect", InGamePlayManager.instance.GetPlayer.transform.position, 1.0f);
			if(score) {
				score.GetComponent<HPItemEffect>().SetString(petInfo.SpecialAttack);
				// Cancelling first leaves at most one pending SP refill.
				CancelInvoke("HPEffectComplete");
				Invoke("HPEffectComplete", 0.3f);
			}
		}

		isSuperAttackAction = false;
	}

	void HPEffectComplete()
	{
		InGamePlayManager.instance.GetPlayer.GETStatInfo.RecoverySPInfo(petInfo.SpecialAttack);
		GameObject score = UnitySingleton<EffectManager>.instance.ShowEffect("SPEffect", InGamePlayManager.instance.GetPlayer.transform.position, 1.0f);
		if(score) {
			score.GetComponent<SPItemEffect>().SetString(petInfo.SpecialAttack);
		}
	}
}
