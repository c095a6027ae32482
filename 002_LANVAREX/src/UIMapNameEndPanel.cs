/*
 * Slides its child TweenPosition out to the left or in from the right, and when the tween finishes
 * runs an optional callback and the base end-of-animation handling.
 */
using UnityEngine;
using System;

public class UIMapNameEndPanel : UIPanelBase
{
	private TweenPosition m_tweenPosition;
	private Action mapTweenEndCallBack;

	public enum TweenDirection
	{
		FromCenterToLeft,
		FromRightToCenter
	}

	/// <summary>
	/// Finds the child TweenPosition lazily and caches it after the first successful lookup.
	/// </summary>
	private TweenPosition childTweenPosition
	{
		get
		{
			if (m_tweenPosition == null)
			{
				m_tweenPosition = GetComponentInChildren<TweenPosition>();
			}
			
			return m_tweenPosition;
		}
	}

	public void TweenEvent(TweenDirection tweenDir, Action callBack = null)
	{
		// A null callback leaves any earlier callback in place, so that one runs again at the next
		// tween end.
		if (null != callBack)
		{
			mapTweenEndCallBack = callBack;
		}
		
		if (childTweenPosition)
		{
			switch(tweenDir)
			{
				case TweenDirection.FromCenterToLeft:
					childTweenPosition.from = Vector3.zero;
					childTweenPosition.to = Vector3.left * 2000f;
					break;
					
				case TweenDirection.FromRightToCenter:
					childTweenPosition.from = Vector3.right * 1500f;
					childTweenPosition.to = Vector3.zero;
					break;
			}
		}
		childTweenPosition.eventReceiver = this.gameObject;
		childTweenPosition.callWhenFinished = "TweenEventEnd";
		NGUIHelper.ResetUITween(childTweenPosition);
	}

	private void TweenEventEnd()
	{
		if (null != mapTweenEndCallBack)
		{
			mapTweenEndCallBack();
		}
		
		AnimationEndSuccess();
	}
}
