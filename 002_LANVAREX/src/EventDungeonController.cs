using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The event-dungeon marks on the result screen: a reward's check mark pops in, and the reward
/// panel shows its item and amount, pops in, then runs the caller's callback.
/// </summary>
public class EventDungeonController : MonoBehaviour
{
	public UISprite itemIcon;
	public UILabel itemAmount;
	public float popTime = 0.3f;

	Action itemEventComplete;

	public void StartCheckEvent(UISprite checkSprite)
	{
		checkSprite.gameObject.SetActive(true);
		StartCoroutine(Pop(checkSprite.transform, null));
	}

	public void SetItem(string iconName, string amount, Action callBack)
	{
		if (itemIcon != null)
		{
			itemIcon.spriteName = iconName;
		}
		if (itemAmount != null)
		{
			itemAmount.text = amount;
		}
		itemEventComplete = callBack;
	}

	public void StartItemEvent()
	{
		StartCoroutine(Pop(transform, itemEventComplete));
	}

	/// <summary>
	/// Grows the target from nothing to full size over popTime real seconds.
	/// </summary>
	IEnumerator Pop(Transform target, Action complete)
	{
		for (float time = 0; time < popTime; time += RealTime.deltaTime)
		{
			target.localScale = Vector3.one * (time / popTime);
			yield return null;
		}
		target.localScale = Vector3.one;
		if (complete != null)
		{
			complete();
		}
	}
}
