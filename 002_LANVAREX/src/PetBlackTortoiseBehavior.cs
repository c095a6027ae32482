/*
 * A pet that alternates timed normal attacks with a super attack that throws a random item
 * forward. PetBehaviorStart fills the item name list once and restarts the AI loop. The loop waits
 * attackDelay and runs NormalAttack; after superAttackTimes normal attacks, it runs the super
 * attack instead. The pet returns to its post after each attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetBlackTortoiseBehavior : PetBehavior
{
	public override void PetBehaviorStart ()
	{
		base.PetBehaviorStart ();
		
		// The list is filled only when empty, so repeated starts add no duplicate names.
		if(itemList.Count <= 0) {
			itemList.AddRange(new[] {
				"Item_Mandoo",
				"Item_Mandoos",
				"Item_Chicken",
				"Item_Duck",
				"Item_Doragi",
				"Item_Ginseng",
				"Item_Drink",
				"Item_AppleGreen",
				"Item_AppleRed",
				"Item_Pig",
				"Item_Doll"
			});
		}
		
		StopCoroutine("BlackTortoiseAI");
		StartCoroutine("BlackTortoiseAI");
	}
	
	int superAttackCount = 0;
	List<string> itemList = new List<string>();
	IEnumerator BlackTortoiseAI()
	{
		yield return null;
		
		while(true) {
			isActionComplete = false;
			
			// With superAttackTimes at 3, the cycle is three normal attacks and then one super
			// attack, which skips the delay.
			if(superAttackCount == superAttackTimes) {
				superAttackCount = 0;
				yield return StartCoroutine("BlackTortoiseSuperAttack");
			} else {
				
				yield return new WaitForSeconds(attackDelay);
				superAttackCount++;
				
				yield return StartCoroutine("NormalAttack");
			}
            // Waits until the return tween clears isMoving before the next cycle.
            Revert();
            while (isMoving)
            {
				yield return null;
			}
		}
	}
	
	public override void AttackTrigger (tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2, int arg3)
	{
		base.AttackTrigger (arg1, arg2, arg3);
		UnitySingleton<AudioManager>.instance.PlaySound("Sword01");
	}
	
	IEnumerator BlackTortoiseSuperAttack()
	{
		yield return null;
		
		isSuperAttackAction = true;
		
		if(gameObject.activeSelf) {
			// The result indexes itemList to choose which item to spawn.
			int prob = MathHelper.GetProbability(0, itemList.Count - 1);
			string needItemName = itemList[prob];
			PoolItem item = UnitySingleton<ItemManager>.instance.GetBreaksObject(needItemName);
			UnitySingleton<ItemManager>.instance.ActiveObject(item, transform.position);
			item.transform.position = transform.position;
			// Launches the item up and to the right under gravity, so it arcs down.
			item.rigidbody2D.velocity = Vector3.right * 13.0f + Vector3.up * 8.0f;
			item.rigidbody2D.gravityScale = 1.0f;
			item.GetComponent<MapObjectInfo>().ShowObject();
		}
		
		isSuperAttackAction = false;
		
		yield break;
	}
}
