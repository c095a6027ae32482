/*
 * A warning panel with an animated text group and lights. ShowWarningPanel opens it and sets how
 * long the text stays up and an action to run at the end. Init starts TextAppearEvent, which shows
 * the text, plays the warning sound after 0.35 seconds and schedules PanelEventStop. SetEndEvent
 * reverses every tween and sets the last-animation flag, so the next AnimationEndSuccess runs the
 * action, stops the sound and closes through the base panel.
 */
using UnityEngine;
using System.Collections;

public class UIWarningPanel : UIPanelBase
{
	public TweenScale m_tsTextParent;
	public UISprite[] m_spriteWarningText;
	public TweenAlpha[] m_taLight;
	private bool m_isLastAnimation = false;
	public System.Action m_Action;

	[HideInInspector]
	public float m_fHideWaitTime = 3f;

	public static void ShowWarningPanel(float setTime, System.Action _action)
	{
		UIPanelBase panelbase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.WARNING_PANEL);
		
		// If the panel cannot be shown, neither the time nor the action is set.
		if (true == panelbase)
		{
			UIWarningPanel warning = panelbase as UIWarningPanel;

			warning.m_fHideWaitTime = setTime;
			warning.m_Action = _action;
		}
	}
	
	public override void Init ()
	{
		base.Init();
		PanelEventStart();
	}
	
	public override void PanelEventStart ()
	{
		base.PanelEventStart();
		StartCoroutine(TextAppearEvent());
	}
	
	public override void PanelEventStop ()
	{
		base.PanelEventStop();
		StartCoroutine(SetEndEvent());
	}
	
	IEnumerator TextAppearEvent()
	{
		yield return new WaitForSeconds(0f);
		
		StartCoroutine("TextAppearEventSound");
		
		m_tsTextParent.gameObject.SetActive(true);
		
		// The hide time is read here, after the coroutine's first yield, not when Init runs.
		Invoke("PanelEventStop", m_fHideWaitTime);
	}

	IEnumerator TextAppearEventSound()
	{
		yield return new WaitForSeconds(0.35f);
		UnitySingleton<AudioManager>.instance.PlaySound("BossWarning");
	}
	
	IEnumerator SetEndEvent()
	{
		SetAnimation(m_tsTextParent, false);
		yield return m_tsTextParent;
		
		int textCount = m_spriteWarningText.Length;
		
		for (int i = 0; i < textCount; ++i)
		{
			UISpriteAnimation spriteAni = m_spriteWarningText[i].GetComponent<UISpriteAnimation>();
			if (spriteAni != null)
			{
				spriteAni.enabled = false;
				spriteAni.style = UISpriteAnimation.Style.Basic;
				spriteAni.GetSprite.spriteName = "warning_glow";
			}
			TweenPosition tp = m_spriteWarningText[i].GetComponent<TweenPosition>();
			SetAnimation(tp,false);
		}
		
		int lightCount = m_taLight.Length;
		for (int i = 0; i < lightCount; ++i)
		{
			SetAnimation(m_taLight[i], false);
		}

		m_isLastAnimation = true;
	}

	public override void AnimationEndSuccess ()
	{
		// Until the end sequence has started, a finished tween restarts the ping-pong animation on
		// the second warning sprite and re-enables the text scale tween.
		if (!m_isLastAnimation)
		{
			UISpriteAnimation spriteAni = m_spriteWarningText[1].GetComponent<UISpriteAnimation>();
			spriteAni.enabled = true;
			spriteAni.style = UISpriteAnimation.Style.PingPong;
			m_tsTextParent.enabled = true;
		}
		else
		{
			if (null != m_Action)
			{
				m_Action();
			}
			UnitySingleton<AudioManager>.instance.StopSound("BossWarning");
			base.AnimationEndSuccess();
		}
	}
	
	private void SetAnimation(UITweener tweener, bool playforward)
	{
		tweener.style = UITweener.Style.Once;
		tweener.Play(playforward);
	}
}
