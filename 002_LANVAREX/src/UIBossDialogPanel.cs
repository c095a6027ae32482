/*
 * Runs a conversation between the player character and the boss. StartDialog loads lines for the
 * character, playing state and "chapter_stage" key, fades in a touch backdrop, then pops in the
 * speaker's face and box through chained scale coroutines before the typewriter shows the text. A
 * touch while a line is still typing finishes it. After PCDialogFinish or BOSSDialogFinish sets
 * isTouchPossible, a touch advances to the next line. Past the last line the backdrop fades out,
 * the callback runs and the panel ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;

public class UIBossDialogPanel : UIPanelBase {
	public GameObject skipButton;
	
	public UISprite pcFace;
	public UISprite pcDialogBox;
	public GameObject pcDialogText;
	TypewriterEffect pcDialogTypeWriter;
	UILabel pcDialogLabel;
	
	public UISprite bossFace;
	public UISprite bossDialogBox;
	public GameObject bossDialogText;
	TypewriterEffect bossDialogTypeWriter;
	UILabel bossDialogLabel;
	
	public UISprite touchBG;
	
	/// <summary>
	/// Set by PCDialogFinish or BOSSDialogFinish and cleared by each advancing touch.
	/// </summary>
	bool isTouchPossible;
	/// <summary>
	/// Makes listener registration and line loading happen on the first StartDialog call only.
	/// </summary>
	bool isOnlyOnceEventStart;
	
	/// <summary>
	/// Index into bossDialogList of the line currently shown.
	/// </summary>
	int currentDialogCount = 0;
	
	System.Action dialogComplete = null;
	
	List<BossDialogInfo> bossDialogList = new List<BossDialogInfo>();
	
	/// <summary>
	/// Overridden with an empty body, so the base PopupClose behavior does not run for this panel.
	/// </summary>
	protected override void PopupClose(GameObject go)
    {

    }
	
	public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }
	
	void DialogSkip(GameObject go)
	{
		// A zero time scale is set back to 1 before the panel ends.
		if(Time.timeScale == 0.0f)
			Time.timeScale = 1;
		AnimationEndSuccess();
	}
	
	void TouchNextFlow(GameObject go)
	{
		try
		{
			if(Time.timeScale == 0.0f)
				Time.timeScale = 1;
			
			if(isTouchPossible)
			{
				isTouchPossible = false;
				
				currentDialogCount++;
				// After the last entry the backdrop fades out instead of indexing past the end.
				if(bossDialogList.Count == currentDialogCount)
					StartCoroutine("DialogFaceOut");
				else
				{
					// A playing value of 0 selects the boss side; any other value selects the
					// player side.
					if(bossDialogList[currentDialogCount].playing == 0)
					{
						// A box scaled above 0.5 is already shown, so only the face, text and
						// typewriter change; otherwise the full pop-in chain runs first.
						if(bossDialogBox.transform.localScale.x > 0.5f)
						{
							bossFace.spriteName = bossDialogList[currentDialogCount].imageName;
							bossDialogLabel.text = bossDialogList[currentDialogCount].textInfo;
							bossDialogTypeWriter.ResetToBeginning();
						}
						else
							BOSSFaceScaleOut();
					}
					else
					{
						if(pcDialogBox.transform.localScale.x > 0.5f)
						{
							pcFace.spriteName = bossDialogList[currentDialogCount].imageName;
							pcDialogLabel.text = bossDialogList[currentDialogCount].textInfo;
							pcDialogTypeWriter.ResetToBeginning();
						}
						else
							PCFaceScaleOut();
					}
				}
			}
			else
			{
				// The length check skips a label that is still empty because its box has not
				// finished popping in.
				if(bossDialogList[currentDialogCount].playing == 0)
				{
					if(bossDialogLabel.text.Length > 0)
						bossDialogTypeWriter.Finish();
				}
				else
				{
					if(pcDialogLabel.text.Length > 0)
						pcDialogTypeWriter.Finish();
				}
			}
		}
		catch
		{
			AnimationEndSuccess();
		}
	}
	
	public void StartDialog(BossDialogPlayingState playingState, System.Action reponse = null)
	{
		// A non-null callback replaces the stored one, even when the dialog has already started.
		if(reponse != null)
		{
			dialogComplete = null;
			dialogComplete = reponse;
		}
		
		if(isOnlyOnceEventStart)
			return;
		
		isOnlyOnceEventStart = true;
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm(touchBG.gameObject, new UIEventListener.VoidDelegate(TouchNextFlow));
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm(skipButton, new UIEventListener.VoidDelegate(DialogSkip));
		
		bossDialogList.Clear();
		// The stage key joins chapter and stage, e.g. chapter 2, stage 3 gives "2_3".
		bossDialogList.AddRange(UnitySingleton<DataManager>.instance.GetBossDialogInfo(int.Parse(Singleton<PlayerAccountManager>.instance.GETCharacterID), playingState, string.Format("{0}_{1}", UnitySingleton<DataManager>.instance.Chapter, UnitySingleton<DataManager>.instance.Stage)));
		
		// With no lines only the callback runs; the panel is not ended here.
		if(bossDialogList.Count > 0)
		{	
			pcDialogTypeWriter = pcDialogText.GetComponent<TypewriterEffect>();
			pcDialogLabel = pcDialogText.GetComponent<UILabel>();
			pcDialogLabel.text = string.Empty;
			
			bossDialogTypeWriter = bossDialogText.GetComponent<TypewriterEffect>();
			bossDialogLabel = bossDialogText.GetComponent<UILabel>();
			bossDialogLabel.text = string.Empty;
			
			// The backdrop starts transparent and hidden until DialogFaceIn shows it.
			touchBG.color = new Color(1, 1, 1, 0);
			touchBG.gameObject.SetActive(false);
			StartCoroutine("DialogFaceIn");
		}
		else
		{
			if(dialogComplete != null)
			{
				dialogComplete();
				dialogComplete = null;
			}
		}
	}
	
	IEnumerator DialogFaceIn()
	{
		yield return new WaitForEndOfFrame();
		
		float colorA = 0.0f;
		touchBG.gameObject.SetActive(true);
		
		// Alpha rises by 0.1 per frame, so the fade takes about ten frames.
		while(touchBG.color.a < 1)
		{
			colorA += 0.1f;
			touchBG.color = new Color(1, 1, 1, colorA);
			yield return null;
		}
		
		// The first entry's speaker decides which pop-in chain starts.
		if(bossDialogList[0].playing != 0)
			PCFaceScaleOut();
		else
			BOSSFaceScaleOut();
	}
	
	IEnumerator DialogFaceOut()
	{
		yield return new WaitForEndOfFrame();
		
		float colorA = 1.0f;
		touchBG.gameObject.SetActive(true);
		
		while(touchBG.color.a > 0)
		{
			colorA -= 0.1f;
			touchBG.color = new Color(1, 1, 1, colorA);
			yield return null;
		}
		if(dialogComplete != null)
		{
			dialogComplete();
			dialogComplete = null;
		}
		// The callback runs before the panel reports its end.
		AnimationEndSuccess();
	}
	
	/// <summary>
	/// Player chain: the face scales 0.5 to 1.2 to 1, then the box does the same, then the text is
	/// set and the typewriter restarts.
	/// </summary>
	void PCFaceScaleOut()
	{
		pcFace.spriteName = bossDialogList[currentDialogCount].imageName;
		TweenScaleStart(true, pcFace.transform, 0.5f, 1.2f, PCFaceScaleIn);
	}
	
	void PCFaceScaleIn()
	{
		TweenScaleStart(false, pcFace.transform, 1.2f, 1, PCFaceScaleComplete);
	}
	
	void PCFaceScaleComplete()
	{
		PCDialogScaleOut();
	}
	
	void PCDialogScaleOut()
	{
		TweenScaleStart(true, pcDialogBox.transform, 0.5f, 1.2f, PCDialogScaleIn);
	}
	
	void PCDialogScaleIn()
	{
		TweenScaleStart(false, pcDialogBox.transform, 1.2f, 1, PCDialogScaleComplete);
	}
	
	void PCDialogScaleComplete()
	{
		pcDialogLabel.text = bossDialogList[currentDialogCount].textInfo;
		pcDialogLabel.gameObject.SetActive(true);
		pcDialogTypeWriter.ResetToBeginning();
	}
	
	public void PCDialogFinish()
	{
		isTouchPossible = true;
	}
	
	/// <summary>
	/// Boss chain mirrors the player chain on the boss face and box.
	/// </summary>
	void BOSSFaceScaleOut()
	{
		bossFace.spriteName = bossDialogList[currentDialogCount].imageName;
		TweenScaleStart(true, bossFace.transform, 0.5f, 1.2f, BOSSFaceScaleIn);
	}
	
	void BOSSFaceScaleIn()
	{
		TweenScaleStart(false, bossFace.transform, 1.2f, 1, BOSSFaceScaleComplete);
	}
	
	void BOSSFaceScaleComplete()
	{
		BOSSDialogScaleOut();
	}
	
	void BOSSDialogScaleOut()
	{
		TweenScaleStart(true, bossDialogBox.transform, 0.5f, 1.2f, BOSSDialogScaleIn);
	}
	
	void BOSSDialogScaleIn()
	{
		TweenScaleStart(false, bossDialogBox.transform, 1.2f, 1, BOSSDialogScaleComplete);
	}
	
	void BOSSDialogScaleComplete()
	{
		bossDialogLabel.text = bossDialogList[currentDialogCount].textInfo;
		bossDialogLabel.gameObject.SetActive(true);
		bossDialogTypeWriter.ResetToBeginning();
	}
	
	public void BOSSDialogFinish()
	{
		isTouchPossible = true;
	}
	
	public void TweenScaleStart(bool forward, Transform target, float beginScale, float endScale, System.Action response = null)
	{
		StartCoroutine(TweenScaleEvent(forward, target, beginScale, endScale, response));
	}

    /// <summary>
    /// Scale moves 0.075 per frame on x and y. Going from 0.5 to 1.2 takes 10 frames and overshoots
    /// to 1.25. Going from 1.2 to 1 takes 3 frames and ends at 0.975.
    /// </summary>
    IEnumerator TweenScaleEvent(bool forward, Transform target, float beginScale, float endScale, System.Action response = null)
    {
        if (target == null)
            yield break;

        float scale = beginScale;
        target.gameObject.SetActive(true);
        // Built from right and up vectors only, so the z scale is set to 0.
        target.transform.localScale = Vector3.right * scale + Vector3.up * scale;
        if (forward)
        {
            while (target.transform.localScale.x < endScale)
            {
                scale += 0.075f;
                target.transform.localScale = Vector3.right * scale + Vector3.up * scale;
                yield return null;
            }
        }
        else
        {
            while (target.transform.localScale.x > endScale)
            {
                scale -= 0.075f;
                target.transform.localScale = Vector3.right * scale + Vector3.up * scale;
                yield return null;
            }
        }

        // The callback starts the next step of the chain.
        if (response != null)
        {
            response();
            response = null;
        }
    }
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		if(dialogComplete != null)
		{
			// A callback not yet run, for example after DialogSkip, runs here.
			dialogComplete();
			dialogComplete = null;
		}
	}
}
