/*
 * A pet that alternates timed normal attacks with a fireball volley. Its AI loop counts normal
 * attacks; after superAttackTimes of them, it flies toward (2, 3), plays the super attack and
 * waits for SuperAttackComplete. The animation event places three reusable fireballs at the pet,
 * and Update moves each one along its own line until it passes its bound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;

public class PetBlueDragonBehavior : PetBehavior
{
	public override void PetBehaviorStart ()
	{
		base.PetBehaviorStart ();
		
		StartCoroutine("BlueDragonAI");
	}
	
	int superAttackCount = 0;
	IEnumerator BlueDragonAI()
	{
		yield return null;
		
		while(true) {
			isActionComplete = false;
			
			// The counter reaches superAttackTimes after that many normal attacks. The super
			// attack then resets it and runs without the delay.
			if(superAttackCount == superAttackTimes) {
				superAttackCount = 0;
				yield return StartCoroutine("BlueDragonSuperAttack");
			} else {
				
				yield return new WaitForSeconds(attackDelay);
				superAttackCount++;
				
				yield return StartCoroutine("NormalAttack");
			}
            // Each cycle returns the pet to its post and waits for the tween to clear isMoving.
            Revert();
            while (isMoving)
            {
				yield return null;
			}
		}
	}

    public override void AttackSound()
    {
        base.AttackSound();
        UnitySingleton<AudioManager>.instance.PlaySound("BlueDragon_Moving");
    }
	
	IEnumerator BlueDragonSuperAttack()
	{
        UnitySingleton<AudioManager>.instance.PlaySound("BlueDragon_Moving");

		isSuperAttackAction = true;
		
		// Moves at 10 units per second toward (2, 3). Because of the &&, the loop stops as soon as
		// either x or y comes within 0.1 of that point.
		while(Mathf.Abs(transform.position.x - 2f) > 0.1f && Mathf.Abs(transform.position.y - 3f) > 0.1f) {
			transform.position = Vector3.MoveTowards(transform.position, Vector3.right * 2f + Vector3.up * 3f, 10f * Time.deltaTime);
			yield return null;
		}
		
		Action(PetAction.ACTION_SUPER_ATTACK, SuperAttackComplete, SuperAttackTrigger);
		
		// SuperAttackComplete clears the flag when the animation ends.
		while(isSuperAttackAction) {
			yield return null;
		}
		attackTarget = null;

		yield break;
	}
	
	void SuperAttackComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
	{
		isSuperAttackAction = false;
	}
    /// <summary>
    /// The three fireballs are loaded once and then reused by reactivating them. Their damage is
    /// set from petInfo.SpecialAttack only when they are first loaded.
    /// </summary>
    GameObject eDB1;
    GameObject eDB2;
    GameObject eDB3;
    /// <summary>
    /// Runs on the super attack animation event: it plays the sound and places all three fireballs
    /// at the pet.
    /// </summary>
    void SuperAttackTrigger(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		UnitySingleton<AudioManager>.instance.PlaySound("BlueDragon_SuperAttack");

        if (eDB1 == null)
        {
            eDB1 = UnitySingleton<ResourceManager>.instance.LoadPrefap("2DToolkitResources/Effect/PUBLIC/Common/Public_PetFireBall");
            eDB1.gameObject.GetComponent<EffectDamageBase>().SetDamage(petInfo.SpecialAttack);
        }
        else
        {
            eDB1.gameObject.SetActive(true);
        }
        eDB1.transform.position = transform.position;

        if (eDB2 == null)
        {
            eDB2 = UnitySingleton<ResourceManager>.instance.LoadPrefap("2DToolkitResources/Effect/PUBLIC/Common/Public_PetFireBall");
            eDB2.gameObject.GetComponent<EffectDamageBase>().SetDamage(petInfo.SpecialAttack);
        }
        else
        {
            eDB2.gameObject.SetActive(true);
        }
        eDB2.transform.position = transform.position;

        if (eDB3 == null)
        {
            eDB3 = UnitySingleton<ResourceManager>.instance.LoadPrefap("2DToolkitResources/Effect/PUBLIC/Common/Public_PetFireBall");
            eDB3.gameObject.GetComponent<EffectDamageBase>().SetDamage(petInfo.SpecialAttack);
        }
        else
        {
            eDB3.gameObject.SetActive(true);
        }
        eDB3.transform.position = transform.position;
	}
    /// <summary>
    /// Each frame moves the active fireballs right at 15 units per second. eDB1 also climbs 10 per
    /// second until y passes 8, eDB2 flies level until x passes 12, and eDB3 drops 10 per second
    /// until y goes below -5. Each one is then deactivated for reuse.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (eDB1 != null && eDB1.gameObject.activeSelf)
        {
            if (eDB1.transform.position.y > 8f)
            {
                eDB1.SetActive(false);
            }
            else
            {
                eDB1.transform.position += (Vector3.right * 15.0f * Time.deltaTime) + (Vector3.up * 10.0f * Time.deltaTime);
            }
        }
        if (eDB2 != null && eDB2.gameObject.activeSelf)
        {
            if (eDB2.transform.position.x > 12f)
            {
                eDB2.SetActive(false);
            }
            else
            {
                eDB2.transform.position += (Vector3.right * 15.0f * Time.deltaTime);
            }
        }

        if (eDB3 != null && eDB3.gameObject.activeSelf)
        {
            if (eDB3.transform.position.y < -5f)
            {
                eDB3.SetActive(false);
            }
            else
            {
                eDB3.transform.position += (Vector3.right * 15.0f * Time.deltaTime) + (Vector3.up * -10.0f * Time.deltaTime);
            }
        }
    }
}
