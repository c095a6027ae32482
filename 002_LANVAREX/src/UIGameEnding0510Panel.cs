/*
 * Plays the 5-10 ending as a timed series of comic panels with typewriter text. StartEnding fades
 * the background in, waits 2 s, shows the skip button, then loads the steps from DataManager and
 * runs step 0. Each step places and shows its images and applies its effects. The first effect
 * that registers a completion handler shows that step's text. When TextWriteFinished is called,
 * ActionComplete is scheduled after the step's wait time, and it either runs the next step or
 * ends. The skip button and the last step both end through GameEndComplete, and currentActionCount
 * is the shared index that every handler reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANVAREX;

public class UIGameEnding0510Panel : UIPanelBase 
{
	/// <summary>
	/// Its alpha is driven from 0 to 1 by FadeInBackGround.
	/// </summary>
	public UITexture fadeInBackGround;
	/// <summary>
	/// Becomes clickable only after the fade and the 2 s wait, and is hidden again when the step
	/// holding 5_10_comic_04_1 fades out.
	/// </summary>
	public GameObject skipButton;
	
	/// <summary>
	/// Keyed by GameObject name in cartoonsSpriteTable, so two entries with the same name make
	/// Dictionary.Add throw in BackGroundFadeInComplete.
	/// </summary>
	public UITexture[] cartoonsSprites;
	public GameObject textGo;
	
	/// <summary>
	/// New parent given to a ScaleIn target just before it scales up.
	/// </summary>
	public Transform whiteLightCull;
	/// <summary>
	/// New parent given to 5_10_comic_03_4 when it fades in.
	/// </summary>
	public Transform faceCull;
	
	/// <summary>
	/// Run at most once by GameEndComplete, then cleared.
	/// </summary>
	System.Action endCallBack;
	/// <summary>
	/// Index into endingSceneInfos that every effect and completion handler reads, and it is
	/// advanced only by ActionComplete.
	/// </summary>
	int currentActionCount;
	
	List<TableEndingSceneInfo> endingSceneInfos = new List<TableEndingSceneInfo>();
	/// <summary>
	/// Any image or effect target name missing from this table makes the indexer throw
	/// KeyNotFoundException.
	/// </summary>
	Dictionary<string,UITexture> cartoonsSpriteTable = new Dictionary<string, UITexture>();
	
	/// <summary>
	/// Both components are read from textGo in BackGroundFadeInComplete and stay null before that.
	/// </summary>
	TypewriterEffect textTypeWriteEffect;
	UILabel textLabel;
	
	public UIGameEnding0510Panel()
	{
	}

	protected override void PopupClose (UnityEngine.GameObject go)
	{
		
	}
	
	public override void Awake_Init ()
	{
		base.Awake_Init ();
	}

	public override void Init ()
	{
		base.Init ();

	}
	
	/// <summary>
	/// Adds 0.004 alpha per frame, so reaching 1 takes about 250 frames (about 4.2 s at 60 fps),
	/// and the speed depends on frame rate.
	/// </summary>
	IEnumerator FadeInBackGround()
	{
		UnitySingleton<AudioManager>.instance.InGameSoundOff();
		float currentAlpha = 0;

		while ( fadeInBackGround.alpha < 1.0f) 
		{ 
			currentAlpha += 0.004f;
			fadeInBackGround.color = new Color(1.0f,1.0f,1.0f,currentAlpha);
			yield return null;
		} 
		
		//최대치가 되면
		yield return new WaitForSeconds(2f);
		
		// Skip is wired only here, so the player cannot skip during the fade itself.
		skipButton.SetActive(true);
		Singleton<NGUIHelper>.instance.UIEventListenerConfirm(skipButton, GameSkip);

		BackGroundFadeInComplete();
	}
	
	/// <summary>
	/// Never reset, so every StartEnding call after the first on this instance does nothing.
	/// </summary>
	bool isOnlyOnceIn;
	public void StartEnding(System.Action endingEndCallBack = null)
	{
		if( isOnlyOnceIn )
			return;
		
		isOnlyOnceIn = true;
		
		// A null argument keeps any callback stored earlier instead of clearing it.
		if( endingEndCallBack != null )
			endCallBack = endingEndCallBack;

		StartCoroutine("FadeInBackGround");
	}
	
	/// <summary>
	/// Reached from the skip button or after the last step. StopAllCoroutines ends a fade that is
	/// still running, and CancelInvoke drops a pending ActionComplete so no later step runs after
	/// the end.
	/// </summary>
	void GameEndComplete()
	{
		StopAllCoroutines();
		CancelInvoke();
		UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
		
		// The callback runs before the panels are hidden and is then nulled, so a second call does
		// not repeat it.
		if( endCallBack != null )
		{
			endCallBack();
			endCallBack = null;
		}
		
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.BOSSDIALOG_PANEL);
		UnitySingleton<UIManager>.instance.HidePanel(UI_PANEL.GAME_ENDING_0510_PANEL);
	}
	
	void GameSkip( GameObject go )
	{
		GameEndComplete();
	}
	
	/// <summary>
	/// The step list must hold at least one entry, because step 0 is indexed directly by
	/// SetNextAction.
	/// </summary>
	void BackGroundFadeInComplete()
	{
		//데이타 매니저로부터 필요한 모든 텍스트 스텝을 가져와
		
		cartoonsSpriteTable.Clear();
		for( int i = 0; i < cartoonsSprites.Length; i++ )
		{
			cartoonsSpriteTable.Add(cartoonsSprites[i].gameObject.name, cartoonsSprites[i] );
		}
		
		textLabel = textGo.GetComponent<UILabel>();
		textTypeWriteEffect = textGo.GetComponent<TypewriterEffect>();

		endingSceneInfos.Clear();
		endingSceneInfos.AddRange(UnitySingleton<DataManager>.instance.GetEndingSceneInfoList(GameEndingType.EndingScene_5_10));
		
		UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
		UnitySingleton<AudioManager>.instance.PlayNoAssetBundleBGM( AudioManager.PlayBGMType.OPENING, true );
		
		// Steps always start from 0, after the table and text components are ready for the effects
		// to use.
		currentActionCount = 0;
		SetNextAction(currentActionCount);
	} 
	
	/// <summary>
	/// Positions and then activates each image of the step, so imagePosList must be at least as
	/// long as imageNameList. effectList runs parallel to effectTargetList, and each effect string
	/// is parsed into GameEndingEffectType.
	/// </summary>
	public void SetNextAction(int currentCount)
	{
		for( int i = 0; i < endingSceneInfos[currentCount].imageNameList.Count; i++ )
		{
			SetTexturePosition(endingSceneInfos[currentCount].imageNameList[i], endingSceneInfos[currentCount].imagePosList[i]);
			SetTexture(endingSceneInfos[currentCount].imageNameList[i]);
		}
		
		// Reset for each step so that the first effect of this step owns the text callback.
		isOnlyOnceTween = false;
		for( int i = 0; i < endingSceneInfos[currentCount].effectTargetList.Count; i++ )
		{
			GameEndingEffectType type = UtilManager.StringToEnum<GameEndingEffectType>(endingSceneInfos[currentCount].effectList[i]);
			SetEffect(endingSceneInfos[currentCount].effectTargetList[i], type);
		}
	}
	
	/// <summary>
	/// Does nothing while textGo is inactive. Otherwise it replaces the label text and restarts the
	/// typewriter from the first character.
	/// </summary>
	void SetText(string text)
	{
		if( textGo != null && textGo.activeSelf )
		{
			textLabel.text = text;
			textTypeWriteEffect.ResetToBeginning();
		}
	}
	
	/// <summary>
	/// Runs through Invoke by name. With 3 steps, the count goes 1 and 2, each calling
	/// SetNextAction, and reaching 3 equals Count, which ends the sequence.
	/// </summary>
	void ActionComplete()
	{
		if( textGo != null && textGo.activeSelf )
		{
			currentActionCount++;
			if( endingSceneInfos.Count == currentActionCount )
			{
				GameEndComplete();
			}			
			else
			{
				SetNextAction(currentActionCount);
			}
		}
	}
	
	#region NGUI Wait Function
	
	/// <summary>
	/// The empty check covers calls made before the steps are loaded. Otherwise it schedules the
	/// current step's advance after waitTimePreNextAction seconds.
	/// </summary>
	public void TextWriteFinished()
	{
		if(endingSceneInfos.Count==0) return;
		
		SetWaitTimePreNextAction(endingSceneInfos[currentActionCount].waitTimePreNextAction);
	}
	
	void SetTexture( string textureName )
	{
		cartoonsSpriteTable[textureName].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Names containing either of the two special substrings move the parent transform, and only
	/// the first time. Every other image moves itself at each step.
	/// </summary>
	void SetTexturePosition( string textureName, Vector3 texturePos )
	{
		if( textureName.Contains("5_10_comic_03_3_2" ))
		{
			if( !isOnlyOnceComic_03_3_2Init )
			{
				isOnlyOnceComic_03_3_2Init = true;
				cartoonsSpriteTable[textureName].transform.parent.transform.localPosition = texturePos;
			}
		}
		else if( textureName.Contains("5_10_comic_03_2"))
		{
			if( !isOnlyOnceComic_03_2Init )
			{
				isOnlyOnceComic_03_2Init = true;
				cartoonsSpriteTable[textureName].transform.parent.transform.localPosition = texturePos;
			}
		}
		else
		{
			cartoonsSpriteTable[textureName].transform.localPosition = texturePos;
		}
	}
	
	/// <summary>
	/// "None" is a no-op, and "All" applies a 0.5 s alpha tween to every image of the current step.
	/// The "All" branch never sets isOnlyOnceTween or registers a callback, so it shows no text.
	/// </summary>
	void SetEffect( string target, GameEndingEffectType effectType )
	{
		if( target == "None" )
			return;
		
		if( target == "All" )
		{
			for( int i = 0; i < endingSceneInfos[currentActionCount].imageNameList.Count; i++ )
			{
				string targetName = endingSceneInfos[currentActionCount].imageNameList[i];
				switch( effectType )
				{
				case GameEndingEffectType.FadeIn:
					{
						TweenAlpha tweenAlpha = cartoonsSpriteTable[targetName].GetComponent<TweenAlpha>();
						if( tweenAlpha == null )
						{
							tweenAlpha  = cartoonsSpriteTable[targetName].gameObject.AddComponent<TweenAlpha>();
						}
						
						tweenAlpha.from = 0f;
						tweenAlpha.to = 1.0f;
						tweenAlpha.duration = 0.5f;
						tweenAlpha.ignoreTimeScale = false;
						NGUIHelper.SetTweenAlpha(tweenAlpha, tweenAlpha.from, tweenAlpha.to, tweenAlpha.duration);
					}
					break;
				case GameEndingEffectType.FadeOut:
					{
						// FadeOut clears the text right away, and the completion handler writes
						// the step's new text later.
						textLabel.text = string.Empty;
						TweenAlpha tweenAlpha = cartoonsSpriteTable[targetName].GetComponent<TweenAlpha>();
						if( tweenAlpha == null )
						{
							tweenAlpha  = cartoonsSpriteTable[targetName].gameObject.AddComponent<TweenAlpha>();
						}
						
						tweenAlpha.from = 1f;
						tweenAlpha.to = 0f;
						tweenAlpha.duration = 0.5f;
						tweenAlpha.ignoreTimeScale = false;
						
						NGUIHelper.SetTweenAlpha(tweenAlpha, tweenAlpha.from, tweenAlpha.to, tweenAlpha.duration);
						
					}
					break;
				case GameEndingEffectType.None:
					break;
				}
			}
		}
		else
		{
			// Any exception in a single-target effect, such as a missing table key, is only
			// logged, and the remaining effects of the step still run.
			try{
				switch( effectType )
				{
				case GameEndingEffectType.FadeIn:
					{
						// Fading in 5_10_comic_04_1 switches the music to the TITLE track.
						if( target.Contains("5_10_comic_04_1"))
						{
							UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
							UnitySingleton<AudioManager>.instance.PlayNoAssetBundleBGM( AudioManager.PlayBGMType.TITLE, false );	
						}
						
						// These targets ping-pong between 0 and 1 with no finish callback, so they
						// never show text themselves and leave the callback to a later effect.
						if( target.Contains("5_10_comic_01_2") || target.Contains("5_10_comic_03_1"))
						{
							TweenAlpha tweenAlpha = cartoonsSpriteTable[target].GetComponent<TweenAlpha>();
							if( tweenAlpha == null )
							{
								tweenAlpha  = cartoonsSpriteTable[target].gameObject.AddComponent<TweenAlpha>();
							}
							
							tweenAlpha.from = 0f;
							tweenAlpha.to = 1.0f;
							tweenAlpha.duration = 0.5f;
							tweenAlpha.ignoreTimeScale = false;
							tweenAlpha.style = UITweener.Style.PingPong;
							NGUIHelper.SetTweenAlpha(tweenAlpha, tweenAlpha.from, tweenAlpha.to, tweenAlpha.duration);
						}
						else
						{
							TweenAlpha tweenAlpha = cartoonsSpriteTable[target].GetComponent<TweenAlpha>();
							if( tweenAlpha == null )
							{
								tweenAlpha  = cartoonsSpriteTable[target].gameObject.AddComponent<TweenAlpha>();
							}
							
							// Clearing and then setting eventReceiver and callWhenFinished makes
							// the tween send the named method to this GameObject when it finishes,
							// so the step's text appears only after the fade.
							if( !isOnlyOnceTween )
							{
								isOnlyOnceTween = true;
								
								tweenAlpha.eventReceiver = null;
								tweenAlpha.callWhenFinished = string.Empty;
								tweenAlpha.eventReceiver = gameObject;
								tweenAlpha.callWhenFinished = "FadeInComplete";
							}
							
							tweenAlpha.from = 0f;
							tweenAlpha.to = 1.0f;
							tweenAlpha.duration = 1f;
							tweenAlpha.ignoreTimeScale = false;
							tweenAlpha.style = UITweener.Style.Once;
							// Moved under faceCull before the tween starts.
							if( target.Contains("5_10_comic_03_4") )
							{
								cartoonsSpriteTable[target].transform.parent = faceCull;
							}
							
							NGUIHelper.SetTweenAlpha(tweenAlpha, tweenAlpha.from, tweenAlpha.to, tweenAlpha.duration);
						}
					}
					break;
				case GameEndingEffectType.FadeOut:
					{
						textLabel.text = string.Empty;
						TweenAlpha tweenAlpha = cartoonsSpriteTable[target].GetComponent<TweenAlpha>();
						if( tweenAlpha == null )
						{
							tweenAlpha  = cartoonsSpriteTable[target].gameObject.AddComponent<TweenAlpha>();
						}
						
						if( !isOnlyOnceTween )
						{
							isOnlyOnceTween = true;
							
							tweenAlpha.eventReceiver = null;
							tweenAlpha.callWhenFinished = string.Empty;
							tweenAlpha.eventReceiver = gameObject;
							tweenAlpha.callWhenFinished = "FadeOutComplete";
						}
						
						tweenAlpha.from = 1f;
						tweenAlpha.to = 0f;
						// 5_10_comic_04_1 fades out over 1 s, and every other target takes 0.5 s.
						if( target.Contains("5_10_comic_04_1") )
						{
							tweenAlpha.duration = 1.0f;
						}
						else
						{
							tweenAlpha.duration = 0.5f;
						}
						tweenAlpha.ignoreTimeScale = false;
						tweenAlpha.style = UITweener.Style.Once;
						NGUIHelper.SetTweenAlpha(tweenAlpha, tweenAlpha.from, tweenAlpha.to, tweenAlpha.duration);
						
					}
					break;
				case GameEndingEffectType.ScaleIn:
					{
						TweenScale tweenScale = cartoonsSpriteTable[target].GetComponent<TweenScale>();
						if( tweenScale == null )
						{
							tweenScale  = cartoonsSpriteTable[target].gameObject.AddComponent<TweenScale>();
						}
						
						if( !isOnlyOnceTween )
						{
							isOnlyOnceTween = true;
							
							tweenScale.eventReceiver = null;
							tweenScale.callWhenFinished = string.Empty;
							tweenScale.eventReceiver = gameObject;
							tweenScale.callWhenFinished = "ScaleInComplete";
						}
						
						// Scales from 1x to 10x over 0.5 s after the target is moved under
						// whiteLightCull.
						tweenScale.from = Vector3.one;
						tweenScale.to = Vector3.one* 10;
						tweenScale.duration = 0.5f;
						tweenScale.ignoreTimeScale = false;
						cartoonsSpriteTable[target].transform.parent = whiteLightCull;
						NGUIHelper.SetTweenScale(tweenScale, tweenScale.from, tweenScale.to, tweenScale.duration);
						
					}
					break;
				// Active and DeActive have no tween, so the completion handler is called at once
				// and shows the text immediately.
				case GameEndingEffectType.Active:
				{
					cartoonsSpriteTable[target].gameObject.SetActive(true);
					if( !isOnlyOnceTween )
					{
						isOnlyOnceTween = true;
						ActiveComplete();
					}
				}
					break;
				case GameEndingEffectType.DeActive:
				{
					cartoonsSpriteTable[target].gameObject.SetActive(false);
					if( !isOnlyOnceTween )
					{
						isOnlyOnceTween = true;
						DeActiveComplete();
					}
				}
					break;
				case GameEndingEffectType.Shake_Rolling:
				{
					// Shakes show the step's text at once instead of waiting for the shake to end.
					if( !isOnlyOnceTween )
					{
						isOnlyOnceTween = true;
						IgnoreComplete();
					}
					if( target.Contains("5_10_comictext_01") || target.Contains("5_10_comictext_02") || target.Contains("5_10_comictext_03") )
					{
						// Languages other than English and Korean keep the texture the target
						// already has.
						switch( UnitySingleton<CountryController>.instance.Language )
						{
						case CountryController.LanguageType.ENGLISH :
						{
						    cartoonsSpriteTable[target].mainTexture =  UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>( NGUIResourcesPath.NGUIAtlasPath + "Ending/5_10_comictext_01_en" ) as Texture2D;
						}
						break;
						case CountryController.LanguageType.KOREAN :
						{
							cartoonsSpriteTable[target].mainTexture =  UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>( NGUIResourcesPath.NGUIAtlasPath + "Ending/5_10_comictext_01_ko" ) as Texture2D;
						}
						break;
						}
					}
					
					// Each of these targets shakes at most once per panel. A repeat returns from
					// SetEffect early, after the text has already been set.
					if( target.Contains("5_10_comictext_01") )
					{
						if( isRollingComicText01 )
							return;
					
						isRollingComicText01 = true;
					}
					if( target.Contains("5_10_comictext_02") )
					{
						if( isRollingComicText02 )
							return;
					
						isRollingComicText02 = true;
					}
					if( target.Contains("5_10_comictext_03") )
					{
						if( isRollingComicText03 )
							return;
					
						isRollingComicText03 = true;
					}
					
					if( target.Contains("5_10_comic_03_3_2") )
					{
						if( isRollingComic03_3_2 )
							return;
					
						isRollingComic03_3_2 = true;
						// Puts 5_10_comictext_02 under the same parent as this target before the
						// shake starts.
						cartoonsSpriteTable["5_10_comictext_02"].transform.parent = cartoonsSpriteTable[target].transform.parent;
					}
					
					Singleton<NGUIHelper>.instance.Shake( CameraShakeType.Roll, cartoonsSpriteTable[target].transform );
				}
					break;
				case GameEndingEffectType.Shake_Vertical:
				{						
					if( !isOnlyOnceTween )
					{
						isOnlyOnceTween = true;
						IgnoreComplete();
					}
					// Same once-only rule as the rolling shakes, and it moves 5_10_comic_03_3
					// under this target's parent.
					if( target.Contains("5_10_comic_03_2") )
					{
						if( isRollingComic03_2 )
							return;
					
						isRollingComic03_2 = true;
						cartoonsSpriteTable["5_10_comic_03_3"].transform.parent = cartoonsSpriteTable[target].transform.parent;
					}
					
					Singleton<NGUIHelper>.instance.ShakeEnding( CameraShakeType.Vertical, cartoonsSpriteTable[target].transform );
				}
					break;
				case GameEndingEffectType.None:
					break;
				}
			}
			catch( System.Exception e )
			{
				Debug.Log("exception is = " + e.Message );
			}
		}
	}
	
	/// <summary>
	/// All six completion handlers fetch the current step's text and hand it to SetText, so they
	/// differ only in which effect triggers them.
	/// </summary>
	void FadeInComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
	}
	
	void FadeOutComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
		
		// The step holding 5_10_comic_04_1 also hides the skip button and stops the music when it
		// fades out.
		if( endingSceneInfos[currentActionCount].imageNameList.Contains("5_10_comic_04_1") )
		{
			skipButton.SetActive(false);
			UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
		}
	}
	
	void ScaleInComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
	}
	
	void ActiveComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
	}
	
	void DeActiveComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
	}
	
	void IgnoreComplete()
	{
		SetText(UnitySingleton<DataManager>.instance.GetEndingSceneText(endingSceneInfos, currentActionCount));
	}
	
	/// <summary>
	/// Keeps at most one pending ActionComplete, so a second TextWriteFinished call restarts the
	/// wait instead of advancing twice.
	/// </summary>
	void SetWaitTimePreNextAction( float waitTime )
	{
		if( IsInvoking("ActionComplete"))
		{
			CancelInvoke("ActionComplete");
		}
		Invoke("ActionComplete", waitTime );
	}
	
	#endregion
	
	/// <summary>
	/// Once set, these stay true for the panel's lifetime, so each listed target shakes only once.
	/// </summary>
	bool isRollingComicText01;
	bool isRollingComicText02;
	bool isRollingComicText03;
	bool isRollingComic03_3_2;
	bool isRollingComic03_2;
	
	/// <summary>
	/// Used by SetTexturePosition so that the shared parent is positioned only on first use.
	/// </summary>
	bool isOnlyOnceComic_03_3_2Init;
	bool isOnlyOnceComic_03_2Init;
	
	/// <summary>
	/// Set by the first effect of a step that registers a handler or shows text, and cleared at the
	/// start of each step in SetNextAction.
	/// </summary>
	bool isOnlyOnceTween;
	
	public override void OnDestroy() {
		base.OnDestroy();
	}
}
