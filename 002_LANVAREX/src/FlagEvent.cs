/*
 * Runs the stage-end flag event as a chain of steps. Each step is polled every 0.01 seconds by
 * InvokeRepeating and cancels itself once its position check on the flag or player against the
 * camera passes. The steps stop the background, walk the player in, then make the player jump,
 * attack, land, pause and run off, ending with the player's victory event. Separately, the first
 * player weapon hit on the flag starts a chain of hit effects, after which the flag animator plays
 * the NPC damaged, PC show and PC idle clips in turn. The isPlayerMove and isPlayerAttack flags
 * link the steps to the movement done in Update.
 */
using UnityEngine;
using LANVAREX;

public class FlagEvent : MonoBehaviour
    {
        #region Const Variable
        /// <summary>
        /// This is the number of extra hit effects after the first. Because the count starts at 0,
        /// six effects play in total before the flag is damaged.
        /// </summary>
        private const int MAX_HIT_EFFECT_COUNT = 5;
        #endregion

        #region Variables Type Of Class
        private tk2dSpriteAnimator flagAnimator = null;
        private tk2dSpriteAnimator cutAnimator = null;

        private tk2dSpriteAttachPoint flagAttachPoint = null;

        private GameObject hitEffect = null;
        private StageInfo stageInfo;
        private StageSelectType mapType;
        #endregion

        #region Variables Type Of Value Type
        private int currentHitEffectCount = 0;
        /// <summary>
        /// Stores the hit effect's clip rate from before it was raised to 200 fps, so the rate can
        /// be restored when the effect finishes.
        /// </summary>
        private float preClipFps = 0.0f;

        /// <summary>
        /// isOnlyOnceIn makes the music fade run only once, and isFirstInit lets only the first
        /// weapon hit start the hit effects.
        /// </summary>
        private bool isOnlyOnceIn = false;
        private bool isFirstInit = false;
        // 이벤트 동안 플레이어를 이동시키기 위해..
        private bool isPlayerMove = false;
        /// <summary>
        /// When this is true, PcMove still moves the player but stops forcing the run action, so
        /// jump and attack animations are not replaced.
        /// </summary>
        private bool isPlayerAttack = false;
        private bool isPlayerSlowMotion = false;
        #endregion

        #region Function Of MonoSingleton

        void Awake()
        { 
            stageInfo = UnitySingleton<InGamePlayManager>.instance.GETCurrentStageInfo;
            mapType = stageInfo.MapType;
            isFirstInit = false;
            if (transform.GetComponent<tk2dSpriteAnimator>())
            {
                flagAnimator = transform.GetComponent<tk2dSpriteAnimator>();
            }
            if (transform.GetComponent<tk2dSpriteAttachPoint>())
            {
                flagAttachPoint = transform.GetComponent<tk2dSpriteAttachPoint>();
            }

            currentHitEffectCount = 0;
            preClipFps = 0.0f;
        }

        void Start()
        {
            // Step1 is polled every 0.01 seconds rather than once per frame. Each step cancels its
            // own invoke and starts the next one.
            InvokeRepeating("Step1FlowStop", 0.01f, 0.01f);

            // Only the world map plays the NPC idle clip here; other map types keep the animator's
            // current clip.
            switch (mapType)
            {
                case StageSelectType.WORLD_MAP:
                    {
                        flagAnimator.Play("Flag_NPC_Idle");
                    }
                    break;
            }
        }
        
        void Update()
        {
            if (isPlayerMove)
            {
                PcMove();
            }
        }

        private void PcMove()
        {
            if (!isPlayerAttack)
            {
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.Action(CharacterAction.ACTION_RUN);
            }

            // Moves the player right at 4 units per second, for example about 0.067 units in a 60
            // fps frame, whatever action is playing.
            UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position += Vector3.right * 4.0f * Time.deltaTime;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            // The hit must come from an object on the player weapon layer whose name contains
            // Weapon. Later hits are ignored.
            if (other.gameObject.name.Contains("Weapon") && other.gameObject.layer == LayerNumber.PCWeapoLayer && !isFirstInit)
            {
                isFirstInit = true;
                ShowHitEffect();
            }
            
        }

        private void ShowHitEffect()
        {
            // Each effect appears at the flag's first attach point and reports its end to
            // HitEffectAnimationComplete, which may spawn the next one.
            hitEffect = UnitySingleton<EffectManager>.instance.ShowEffect("PC_ATTACTEFFECT", flagAttachPoint.attachPoints[0].position, null, HitEffectAnimationComplete);
            hitEffect.transform.localEulerAngles = Vector3.forward * MathHelper.GetProbability(0f, 90f);
            UnitySingleton<AudioManager>.instance.PlaySound(UnitySingleton<InGamePlayManager>.instance.GetPlayerWeapon.HitSound[MathHelper.GetProbability(0, 2)]);
            tk2dSpriteAnimator flagAnim = hitEffect.GetComponent<tk2dSpriteAnimator>();
            if (flagAnim)
            {
                cutAnimator = flagAnim;
                // The effect's current rate is saved before its clip is set to 200 fps.
                preClipFps = cutAnimator.ClipFps;
                cutAnimator.CurrentClip.fps = 200.0f;
            }
        }

        private void HitEffectAnimationComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
        {
            // Trace: the trigger shows the first effect while the count is 0. Each completion with
            // the count below 5 restores the finished effect's rate, spawns another and increments
            // the count, so completions at counts 0 to 4 add five more effects. The completion at
            // count 5 ends the chain.
            if (currentHitEffectCount < MAX_HIT_EFFECT_COUNT)
            {
                if (hitEffect.GetComponent<tk2dSpriteAnimator>())
                {
                    cutAnimator = hitEffect.GetComponent<tk2dSpriteAnimator>();
                    cutAnimator.ClipFps = preClipFps;
                }
                ShowHitEffect();
                currentHitEffectCount++;
            }
            else
            {
                if(cutAnimator != null && preClipFps > 0.0f)
                {
                    cutAnimator.ClipFps = preClipFps;
                }

                NPCFlagDamaged();
            }
        }

        private void NPCFlagDamaged()
        {
            // The completion handler is swapped at each stage, moving from damaged to PC show to
            // idle.
            flagAnimator.Play("Flag_NPC_Damaged");
            flagAnimator.AnimationCompleted = NPCFlagAnimationComplete;
        }

        private void NPCFlagAnimationComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
        {
            PCFlagShow();
            flagAnimator.AnimationCompleted = PCFlagShowAnimationComplete;
        }

        private void PCFlagShow()
        {
            // A new object carrying SoundController, added by type name, is created next to the
            // loaded fireworks particle prefab. Both get their volume from the stored SFXVOICE
            // preference.
            GameObject soundObj = new GameObject("SoundControllManager");
            soundObj.AddComponent("SoundController");
			
			GameObject efxObj = ResourceManager.instance.LoadPrefap(string.Format("{0}{1}", ParticlesPath.MainGameParicles, "MainGame_Fireworks_RocketRainbowSparkle"), null);
			
            UtilManager.CallFunctionFromTarget(soundObj, "MusicVolumeControll", CustomPlayerPrefs.GetFloatData(DataKey.SFXVOICE));
			UtilManager.CallFunctionFromTarget(efxObj, "SetVolume", CustomPlayerPrefs.GetFloatData(DataKey.SFXVOICE));
            flagAnimator.Play("Flag_PC_Show");
            flagAnimator.AnimationCompleted = PCFlagShowAnimationComplete;
        }

        private void PCFlagShowAnimationComplete(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
        {
            PCFlagIdle();
        }

        private void PCFlagIdle()
        {
            flagAnimator.Play("Flag_PC_Idle");
        }

        // 멈추는데 필요한 공식!
        // < Step1 - 1 >
        // NPC깃발 포지션 - player Position 거리가 0 미만일떄 스탑
        private void Step1FlowStop()
        {
            // The music starts fading once the flag comes within 2 units to the right of the
            // camera's x, slightly before the stop point below.
            if (transform.position.x <= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x + 2.0f && !isOnlyOnceIn)
            {
                isOnlyOnceIn = true;
                UnitySingleton<AudioManager>.instance.StopSoundBgmFadeOut();
            }

            // SECOND - 스탑 조건에 들어왔을 시 Flow Stop 처리
            if (transform.position.x <= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x)
            {
                if (UnitySingleton<InGamePlayManager>.instance.GETPet != null)
                {
                    UnitySingleton<InGamePlayManager>.instance.GETPet.GetComponent<PetBehavior>().PetBehaviorStop();
                }

                // The invoke is cancelled first so the stop sequence runs only once, even though
                // the flag stays past the camera.
                CancelInvoke("Step1FlowStop");
                Time.timeScale = 1.0f;
                UtilManager.CallFunctionFromTarget(UnitySingleton<InGamePlayManager>.instance.GetPlayer.gameObject, "ResetAttack");
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.SetIsActionSwitch = false;
                UnitySingleton<InGamePlayManager>.instance.GETIsPlayerFlagEvent = true;
                UnitySingleton<UtilManager>.instance.GameBackGroundFlowStop(true);
                isPlayerAttack = false;
                isPlayerMove = true;
                // Starts walking the player, while Step2 polls for the player to reach 2 units
                // left of the camera's x.
                InvokeRepeating("Step2FlowStopAfterPcMove", 0.01f, 0.01f);
            }
        }

        // 깃발 이벤트 발생시 플레이어와 카메라 멈추게하기 위해...
        private void Step2FlowStopAfterPcMove()
        {
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position.x >= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x - 2.0f)
            {
                CancelInvoke("Step2FlowStopAfterPcMove");
                // Setting isPlayerAttack keeps PcMove moving the player without replacing the jump
                // with the run action.
                isPlayerAttack = true;

                UtilManager.TakeKnockBack(UnitySingleton<InGamePlayManager>.instance.GetPlayer.gameObject, KnockBackDir.KnockBack_Up, 0.0f, 14.0f);
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.Action(CharacterAction.ACTION_JUMP1);
                InvokeRepeating("Step3JumpAttackPosCheck", 0.01f, 0.01f);
            }
        }

        private void Step3JumpAttackPosCheck()
        {
            // Slow motion starts once the player reaches 1.5 units left of the camera's x. On
            // stages 6 and above of chapters 1, 5, 6 and 10, the TakeFire sound also stops at this
            // point.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position.x >= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x - 1.5f && !isPlayerSlowMotion)
            {
                isPlayerSlowMotion = true;
                DataManager data = UnitySingleton<DataManager>.instance;
                if (data.Chapter == 1 || data.Chapter == 5 || data.Chapter == 6 || data.Chapter == 10)
                {
                    if (data.Stage >= 6)
                    {
                        UnitySingleton<AudioManager>.instance.StopSound("TakeFire");
                    }
                }
                UnitySingleton<CustomTimeManager>.instance.PlaySlowMotion(0.0f, 2.0f, 0.25f);
            }
           
            // At 1 unit left of the camera's x the jump attack plays. Its completion delegate
            // hides the NPC group, destroys the barricade and starts Step4.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position.x >= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x - 1.0f)
            {
                CancelInvoke("Step3JumpAttackPosCheck");
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETCurrentPlaySoundIndex = 3;
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.AttackSound();
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.Action(CharacterAction.ACTION_JUMP1ATTACK, delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2)
                {
                    // 플레이어가 내려찍는 시점에서 깃발 및 몹을 사라지게 미리 처리
                    if (Groups.instance.GETNPCGroup)
                    {
                        Groups.instance.GETNPCGroup.SetActive(false);
                    }
                    if (UnitySingleton<BarricadeManager>.instance)
                    {
                        Destroy(UnitySingleton<BarricadeManager>.instance.gameObject);
                    }

                    // END EVENT TIME!!
                    UnitySingleton<InGamePlayManager>.instance.GetPlayer.Action(CharacterAction.ACTION_JUMPDOWN);
                    InvokeRepeating("Step4FlowStopAfterPcMove", 0.01f, 0.01f);
                });
            }
        }

        // 스탑 연출 이후 캐릭터만 멈추지 않게 이동시키기 위해...
        private void Step4FlowStopAfterPcMove()
        {
            // Once the player lands, the run action is allowed again while the player keeps
            // moving.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.isGrounded)
            {
                isPlayerAttack = false;
            }

            // At 3 units right of the camera's x the player stops, and GETGameClearEvent stays
            // true for the 1 second before Step5.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position.x >= UnitySingleton<InGamePlayManager>.instance.GETCamera.transform.position.x + 3.0f)
            {
                CancelInvoke("Step4FlowStopAfterPcMove");
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.Action(CharacterAction.ACTION_IDLE);
                UnitySingleton<InGamePlayManager>.instance.GETGameClearEvent = true;
                isPlayerMove = false;
                Invoke("Step5WaitPreMyFlagShow", 1.0f);
            }
        }

        // Step4 스탑 연출 이후 캐릭터 위치를 계속 멈추게 처리한다.
        // 이는 게임종료를 만들어주기 위한 조건으로 쓰인다._~_~_~_~_~_~_~_
        private void Step5WaitPreMyFlagShow()
        {
            CancelInvoke("Step5WaitPreMyFlagShow");
            UnitySingleton<InGamePlayManager>.instance.GETGameClearEvent = false;
            isPlayerAttack = false;
            isPlayerMove = true;
            InvokeRepeating("Step6VictoryEvent", 0.01f, 0.01f);
        }

        // 맵틀 깃발을 낙하후 다시 직진 시점에 대한 처리
        private void Step6VictoryEvent()
        {
            // This target is measured from GETHalfLineLengthForResolution on the X direction plus
            // 3.5, not from the camera's x as in the earlier steps.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform.position.x >= UnitySingleton<InGamePlayManager>.instance.GETCamera.GETHalfLineLengthForResolution(CameraResolutionDir.Dir_X) + 3.5f)
            {
                CancelInvoke("Step6VictoryEvent");
                isPlayerMove = false;

                UnitySingleton<AudioManager>.instance.StopSound("HorseHoofSound");
                UnitySingleton<AudioManager>.instance.StopSound("HorseHoofNoWindSound");
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.GameClearVictoryEvent();
                // Only this component is destroyed; the flag object itself stays.
                Destroy(this);
            }
        }


        #endregion
    }
