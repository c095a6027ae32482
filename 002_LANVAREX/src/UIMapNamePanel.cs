/*
 * An intro panel that shows the map name at the start of play. Awake_Init fills the stage title
 * and caption for the current game mode. PlayEndEvent fades the front layer in, and
 * FrontGroundAlphaComplete schedules FrontGroundAlphaEnd to hide the layers and run the m_posSwift
 * slide. AnimationEndSuccess then starts the game: it sets the run flag, finds the player, and
 * picks background flow, BGM and tutorial panels per mode. It also applies each listed booster
 * before releasing memory and calling the base handler.
 */
using UnityEngine;

public class UIMapNamePanel : UIPanelBase
{
	public TweenPosition m_posSwift;

	public GameObject frontGround;
	public GameObject textRoot;
	public GameObject bloodGround;
	public UILabel stageText;
	public UILabel stageInfoText;
	private int chapter;
	/// <summary>
	/// Defaults to 1; Awake_Init overwrites it only in Guerrilla, Boss and Normal modes.
	/// </summary>
	private int stage = 1;
	public float DisappearTime = 0.5f;
	
	protected override void PopupClose(GameObject go)
	{
	}
	
	public override void Awake_Init()
	{
		base.Awake_Init();

		// Infinity and Experience hide the stage label and center the caption; Guerrilla, Boss and
		// Normal show both labels, move the caption down by 39.98 units, and read chapter and
		// stage from their own DataManager fields.
		switch (UnitySingleton<DataManager>.instance.GETGameMode)
		{
			case LANVAREX.GameMode.Infinity:
			{
				stageText.gameObject.SetActive(false);
				stageInfoText.fontSize = 126;
				stageInfoText.transform.localPosition = Vector3.zero;

				// Difficulty 0 selects one caption text and any other value selects the other.
				if (0 == UnitySingleton<DataManager>.instance.GETInfinityDifficulty)
				{
					stageInfoText.text = UnitySingleton<DataManager>.instance.GetText(13001458);
				}
				else
				{
					stageInfoText.text = UnitySingleton<DataManager>.instance.GetText(13001459);
				}
			}
			break;
			
			case LANVAREX.GameMode.Guerrilla:
			{
				chapter = UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter;
				stage = UnitySingleton<DataManager>.instance.GETGuerillaDungeonStage;
				
				stageText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE, chapter, stage));
				stageText.gameObject.SetActive(true);
				stageInfoText.fontSize = 126;
				stageInfoText.transform.localPosition = Vector3.right * 0f + Vector3.up * -39.98f;
				stageInfoText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE_INFO, chapter, stage));
			}
			break;
			
			case LANVAREX.GameMode.Boss:
			{
				chapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
				stage = UnitySingleton<DataManager>.instance.GETBossDungeonStage;
				
				stageText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE, chapter, stage));
				stageText.gameObject.SetActive(true);
				stageInfoText.fontSize = 126;
				stageInfoText.transform.localPosition = Vector3.right * 0f + Vector3.up * -39.98f;
				stageInfoText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE_INFO, chapter, stage));
			}
			break;
			
			case LANVAREX.GameMode.Normal:
			{
				chapter = UnitySingleton<DataManager>.instance.Chapter;
				stage = UnitySingleton<DataManager>.instance.Stage;
				
				stageText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE, chapter, stage));
				stageText.gameObject.SetActive(true);
				stageInfoText.fontSize = 126;
				stageInfoText.transform.localPosition = Vector3.right * 0f + Vector3.up * -39.98f;
				stageInfoText.text = string.Format("{0}", UnitySingleton<DataManager>.instance.GetStageTextInfo(LANVAREX.StageTextType.STAGE_INFO, chapter, stage));
			}
			break;

			case LANVAREX.GameMode.Experience:
			{
				stageText.gameObject.SetActive(false);
				stageInfoText.transform.localPosition = Vector3.zero;
				stageInfoText.fontSize = 186;
				// Only Experience mode widens the caption to 1136 and uses the larger 186 font
				// size.
				stageInfoText.width = 1136;
				stageInfoText.text = UnitySingleton<DataManager>.instance.GetText(13001536);
			}
			break;
		}

		// Runs after the switch, so the caption is shown in every mode, including a mode no case
		// handles.
		stageInfoText.gameObject.SetActive(true);
	}
	
	public void PlayEndEvent()
	{
		// Reuses the TweenAlpha already on the front layer or adds one, so repeated calls drive a
		// single component.
		TweenAlpha frontGroundTweenAlpha = frontGround.GetComponent<TweenAlpha>();
		
		if (null == frontGroundTweenAlpha)
		{
			frontGroundTweenAlpha = frontGround.AddComponent<TweenAlpha>();
		}
		
		// With this delay, the front layer fades from 0 to 1 over half a second, starting two
		// seconds after the call.
		frontGroundTweenAlpha.delay = 2f;
		NGUIHelper.SetTweenAlpha(frontGroundTweenAlpha, 0f, 1f, 0.5f);
	}
	
	public void FrontGroundAlphaComplete()
	{
		// Cancelling first keeps only one pending call, which fires one second after the most
		// recent completion.
		CancelInvoke("FrontGroundAlphaEnd");
		Invoke("FrontGroundAlphaEnd", 1f);
	}
	
	private void FrontGroundAlphaEnd()
	{
		bloodGround.SetActive(false);
		textRoot.SetActive(false);
		frontGround.SetActive(false);
		
		// Replays m_posSwift between its own configured from and to values over one second.
		NGUIHelper.SetTweenPosition(m_posSwift, m_posSwift.from, m_posSwift.to, 1f);
	}
	
	public override void AnimationEndSuccess()
	{
		// Set before anything else, so the run flag is on in the tutorial paths as well.
		UnitySingleton<InGamePlayManager>.instance.GETAllGameStateRun = true;
		
		PCBehavior pcBehavior = UnitySingleton<InGamePlayManager>.instance.GetPlayer;

		// When the manager has no player, the loop takes one from the loaded PCBehavior objects,
		// using the first child of the PC group for any entry that does not cast; the last entry
		// decides the result.
		if (null == pcBehavior)
		{
			UnityEngine.Object[] rootObjects = Resources.FindObjectsOfTypeAll(typeof(PCBehavior));
			
			if( rootObjects!=null && rootObjects.Length>0)
			{
				for(int i = 0; i <rootObjects.Length; i++)
				{
					PCBehavior PCScript = rootObjects[i] as PCBehavior;
					if( PCScript != null)
					{
						pcBehavior = PCScript;
					}
					else
					{
						pcBehavior
						= Singleton<LANVAREX.Groups>.instance.GETPCGroup.transform.GetChild(0).GetComponent<PCBehavior>();
					}
				}
			}
		}
		
		// The tutorial flag takes precedence over the game mode: only the tutorial BGM and panel
		// start, with no background flow or run animation.
		if (true == UnitySingleton<InGamePlayManager>.instance.GETIsTutorial)
		{
			UnitySingleton<AudioManager>.instance.PlayBGM("Tutorial_Intro", "Tutorial_Loop", false);
			UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_PANEL);
		}
		else
		{
			switch (UnitySingleton<DataManager>.instance.GETGameMode)
			{
			case LANVAREX.GameMode.Infinity:
			{
				// 배경 흐름 재생.
				UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
				
				UnitySingleton<InfinityManager>.instance.StartTimeWatch();
				UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.WAVE_PANEL);
				pcBehavior.PlayRunAnimation();
				UnitySingleton<AudioManager>.instance.PlayBGM("Infinity");
			}
			break;
				
			case LANVAREX.GameMode.Guerrilla:
			{
				// 배경 흐름 재생.
				UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
				
				pcBehavior.PlayRunAnimation();
				
				// Guerrilla chapters 1000 and 1002 map to 1 and 1001 maps to 4, so chapter 1001
				// plays Stage04; any other value keeps the chapter read in Awake_Init.
				switch (UnitySingleton<DataManager>.instance.GETGuerillaDungeonChapter)
				{
				case 1000:
				case 1002:
					chapter = 1;
					break;
					
				case 1001:
					chapter = 4;
					break;
				}
				
				UnitySingleton<AudioManager>.instance.PlayBGM(string.Format("Stage0{0}", chapter));
			}
			break;
				
			case LANVAREX.GameMode.Boss:
			{
				UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
				
				pcBehavior.PlayRunAnimation();
				
				int bossDungeonChapter = UnitySingleton<DataManager>.instance.GETBossDungeonChapter;
				// Boss chapter 10000 plays Stage01; other chapters keep the value stored in
				// Awake_Init.
				if (bossDungeonChapter == 10000)
				{
					chapter = 1;
				}
				
				UnitySingleton<AudioManager>.instance.PlayBGM(string.Format("Stage0{0}", chapter));
			}
			break;

			case LANVAREX.GameMode.Experience:
			{
				UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
				pcBehavior.PlayRunAnimation();
				UnitySingleton<AudioManager>.instance.PlayBGM(string.Format("Stage0{0}", 1));
			}
			break;
				
			case LANVAREX.GameMode.Normal:
			default:
			{
				// Chapter 0, in Normal or in any mode without its own case, runs the in-game
				// tutorial instead of the regular stage start.
				if (UnitySingleton<DataManager>.instance.Chapter == 0)
				{
					UnitySingleton<AudioManager>.instance.PlayBGM("Tutorial_Intro", "Tutorial_Loop", false);
					
					UIPanelBase panelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.TUTORIAL_GAME_PANEL);
					
					if (true == panelBase)
					{
						UITutorialInGamePanel tutorialInGamePanel = panelBase as UITutorialInGamePanel;
						
						if (true == tutorialInGamePanel)
						{
							int tutorialID = 0;
							
							// Stages 1 to 5 map to tutorial ids 12, 23, 35, 62 and 86; any other
							// stage leaves the id at 0.
							switch (UnitySingleton<DataManager>.instance.Stage)
							{
							case 1:
								tutorialID = 12;
								break;
								
							case 2:
								tutorialID = 23;
								break;
								
							case 3:
								tutorialID = 35;
								break;
								
							case 4:
								tutorialID = 62;
								break;
								
							case 5:
								tutorialID = 86;
								break;
							}
							
							TutorialActionController tac = UnitySingleton<TutorialActionController>.instance;
							
							tutorialInGamePanel.GetTutorialTextureEvent(tac.GetTutorialInGameTexture(tutorialID), tac.GetTutorialInGameTextureInfos(tutorialID));
						}
					}
				}
				else
				{
					// 배경 흐름 재생.
					UnitySingleton<UtilManager>.instance.GameBackGroundFlowStart(true, 1f);
					
					pcBehavior.PlayRunAnimation();
					
					// 사운드 재생.
					chapter = UtilManager.ChapterConverter();
					UnitySingleton<AudioManager>.instance.PlayBGM(string.Format("Stage0{0}", chapter));
					
					DataManager dataManager = UnitySingleton<DataManager>.instance;
					// Chapters 1, 5, 6 and 10 play TakeFire from stage 6 on; for example, chapter
					// 5 stage 7 plays it and chapter 5 stage 5 does not.
					if (dataManager.Chapter == 1 ||
					    dataManager.Chapter == 5 ||
					    dataManager.Chapter == 6 ||
					    dataManager.Chapter == 10)
					{
						if (6 <= dataManager.Stage)
						{
							UnitySingleton<AudioManager>.instance.PlaySound("TakeFire");
						}
					}
				}
			}
			break;
			}
		}
		
		// 씬 시작, 아이템 옵션에 의한 아이템 지급.
		System.Collections.Generic.List<LANVAREX.ThumBoosterType> m_thumBoosterType = UnitySingleton<InGamePlayManager>.instance.GETThumBoosterList;
		
		// The booster list is applied after the mode switch, so tutorial starts apply it too.
		if (null != m_thumBoosterType && 0 < m_thumBoosterType.Count)
		{
			for (int i = 0; i < m_thumBoosterType.Count; ++i)
			{
				switch (m_thumBoosterType[i])
				{
				case LANVAREX.ThumBoosterType.StageItem001:
					UnitySingleton<InGamePlayManager>.instance.GETThumBoosterHorseEvent = true;
					
					pcBehavior.SendMessage("BeginHorseEvent",SendMessageOptions.DontRequireReceiver);
					break;
					
				case LANVAREX.ThumBoosterType.StageItem002:
					UnitySingleton<InGamePlayManager>.instance.GETThumBoosterAttackX2 = true;
					UnitySingleton<InGamePlayManager>.instance.GETSkillAttackX2 = false;
					
					// When the StageItem001 booster is also in the list, only the attack-double
					// effect is shown; otherwise AttackX2 runs for 30 seconds.
					if (true == m_thumBoosterType.Contains(LANVAREX.ThumBoosterType.StageItem001))
					{
						UnitySingleton<ItemManager>.instance.SetAttackX2OnlyEffectShow();
					}
					else
					{
						UnitySingleton<ItemManager>.instance.AttackX2(false, 30f);
					}
					break;
					
				case LANVAREX.ThumBoosterType.StageItem003:
					UnitySingleton<InGamePlayManager>.instance.GETThumBoosterRushCountX2 = 1;
					break;
					
				case LANVAREX.ThumBoosterType.StageItem004:
					UnitySingleton<InGamePlayManager>.instance.GETIsThumBoosterMagnet = true;
					
					pcBehavior.SendMessage("ExternalMagnetEventStart",SendMessageOptions.DontRequireReceiver);
					break;
					
				case LANVAREX.ThumBoosterType.StageItem005:
					UnitySingleton<InGamePlayManager>.instance.GETTIshumBoosterResurrection = true;
					break;
				}
			}
		}
		
		// Memory is released and the base handler runs last, after the game has been started.
		MomoryReset();
		base.AnimationEndSuccess();
	}
}
