/*
 * Wraps 2D Toolkit sprites for the game scene: it plays and queries animator clips, times clips,
 * fades sprites and text, flashes colors, rebuilds weapon animations against another sprite
 * collection, orders player and NPC sprites, and sets the scene camera's clip planes. Clip names
 * are built by prefixing the animator GameObject's name, so callers pass only the short clip name.
 * Player, boss and camera come from the InGamePlayManager singleton. Fade coroutines run on the
 * faded component and end by sending an optional message through InvokeCommand. Two statics, the
 * PC clip name list and the weapon animator, persist between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TK2DHelper : UnitySingleton<TK2DHelper>
{
    /// <summary>
    /// Chooses which side AttackLayerSort raises: PC_DAMAGED lifts the NPC above the player's
    /// weapon, and NPC_DAMAGED lifts the player and weapon above the NPC.
    /// </summary>
    public enum SortType { PC_DAMAGED, NPC_DAMAGED }

    // ----------------------------------------------------
    // 애니메이션 작업을 돕는 도우미 함수입니다.
    // ----------------------------------------------------
    static tk2dSpriteAnimator weaponCacheAnimator = null;
    /// <summary>
    /// Clip names shared by every PlayOnlyPCAnimation call. The list is refilled only while it
    /// holds fewer than five names, so a list read from one animator is kept and used for later
    /// animators too.
    /// </summary>
    static List<string> pcAnimationList = new List<string>();
    public static List<string> GETPCAnimationList
    {
        get {
            if (pcAnimationList == null)
            {
                pcAnimationList = new List<string>();
            }
            return pcAnimationList;
        }
    }
    /// <summary>
    /// Weapon animator used by PlayAnimationOnlyPC. On the first read, or after it is set to null
    /// or its object is destroyed (Unity's == treats both as null), it is fetched from the current
    /// player through InGamePlayManager.
    /// </summary>
    public static tk2dSpriteAnimator GETWeaponAnimatorCache
    {
        get
        {
            if (weaponCacheAnimator == null)
            {
                weaponCacheAnimator 
                    = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETWeaponAnimator;
            }
            return weaponCacheAnimator;
        }
        // Assigning null makes the next read fetch the weapon animator from the player again.
        set
        {
            weaponCacheAnimator = value;
        }
    }
    // TK2D SpriteAnimation Play
    public static void PlayAnimation(GameObject target, string animationClipName)
    {
        // A null target gives a null animator, which the private overload ignores, so nothing
        // plays.
        PlayAnimation(animatorNullCheck(target), animationClipName);
    }

    public static void PlayOnlyPCAnimation(GameObject target, string animationClipName)
    {
        PlayAnimationOnlyPC(animatorNullCheck(target), animationClipName);
    }
    /// <summary>
    /// Returns null for a missing GameObject instead of throwing. It also returns null when the
    /// object has no tk2dSpriteAnimator.
    /// </summary>
    static tk2dSpriteAnimator animatorNullCheck(GameObject target)
    {
        if (target == null)
        {
            return null;
        }
        return target.GetComponent<tk2dSpriteAnimator>();
    }
    static void PlayAnimation(tk2dSpriteAnimator animator, string animationClipName)
    {
        if (animator)
        {
            // Clip names follow the pattern "<animator object name>_<clip>": an object named
            // Knight with clip Attack gives Knight_Attack.
            string fullAnimationName
                = string.Format("{0}_{1}", animator.name, animationClipName);    // 애니매이션 이름

            // The library is listed again on every call. A name that is not in it is skipped, so
            // the current animation keeps running.
            if (AnimationListFind(animator).Contains(fullAnimationName))
            {
                // Resume clears a paused state so the Play that follows actually advances frames.
                animator.Resume();
                animator.Play(fullAnimationName);
            }
        }
    }
    static void PlayAnimationOnlyPC(tk2dSpriteAnimator animator, string animationClipName)
    {
        if (animator)
        {
            // Fewer than five names counts as an unloaded list. Clear stops a partial list from
            // collecting duplicate names when it is refilled.
            if (GETPCAnimationList.Count < 5)
            {
                GETPCAnimationList.Clear();
                GETPCAnimationList.AddRange(AnimationListFind(animator));
            }
            string characterAnimationName = string.Format("{0}_{1}", animator.name, animationClipName);
            // The weapon clip adds "Weapon" after the object name, so Knight with Attack gives
            // KnightWeapon_Attack. This name is played on the cached weapon animator, not on this
            // one.
            string weaponAnimationName = string.Format("{0}Weapon_{1}", animator.name, animationClipName);
            // Weapon playback depends only on the character clip existing; the weapon clip name
            // itself is never checked.
            if (GETPCAnimationList.Contains(characterAnimationName))
            {
                animator.Resume();
                animator.Play(characterAnimationName);
                // In STATE_HOLD the character clip still starts, but the weapon animator keeps its
                // current clip.
                if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETCurrentState == LANVAREX.CharacterState.STATE_HOLD)
                {
                    return;
                }
                GETWeaponAnimatorCache.Resume();
                GETWeaponAnimatorCache.Play(weaponAnimationName);
            }
        }
    }
    // TK2D SpriteAnimation 플레이 중인지 확인
    public static bool IsPlaying(GameObject target, string animationClipName)
    {
        // Uses the same name prefix as PlayAnimation, so it asks the animator whether, for
        // example, Knight_Attack is playing.
        return IsPlaying(animatorNullCheck(target), animationClipName);
    }
    static bool IsPlaying(tk2dSpriteAnimator animator, string animationClipName)
    {
        string fullAnimationName
            = string.Format("{0}_{1}", animator.name, animationClipName);    // 애니매이션 이름
        return animator.IsPlaying(fullAnimationName);
    }
    
    // 스프라이트 애니메이터에서 애니메이션 이름 리스트 반환
    public static List<string> AnimationListFind(GameObject target)
    {
        // Returns null for a missing GameObject; otherwise it returns whatever the animator
        // overload returns.
        if (target == null)
        {
            return null;
        }
        return AnimationListFind(target.GetComponent<tk2dSpriteAnimator>());
    }
    public static List<string> AnimationListFind(tk2dSpriteAnimator Animator)
    {
        if (Animator == null)
        {
            return null;
        }
        // Builds a fresh list on every call, holding each clip name of the animator's Library in
        // array order. An animator without a Library gives an empty list, and a null animator
        // gives null.
        List<string> animationList = new List<string>();
        tk2dSpriteAnimation tempAnimation = Animator.Library;

        if (tempAnimation != null)
        {
            for (int index = 0; index < tempAnimation.clips.Length; index++)
            {
                animationList.Add(tempAnimation.clips[index].name);
            }
        }
        return animationList;
    }

    // 스프라이트 애니메이션 재생 시간 반환
    public static float SecondFromCurrentAnimationFrame(tk2dSpriteAnimator animator)
    {
        float result = 0;
        if (animator != null)
        {
            tk2dSpriteAnimationClip currentClip = animator.CurrentClip;

            if (currentClip != null && !currentClip.Empty)
            {
                // Duration is frame count divided by fps, ignoring loop and wrap settings: 12
                // frames at 24 fps gives 0.5 seconds. No animator, no current clip or an empty
                // clip gives 0.
                result = ((float)currentClip.frames.Length) / currentClip.fps;
            }
        }
        return result;
    }
    public static float SecondFromAnimationFrame(tk2dSpriteAnimator animator, string clipByName)
    {
        float result = 0;
        if (animator != null)
        {
            // The clip is looked up by its full prefixed name, for example Knight_Attack, so
            // callers pass the short name as they do with PlayAnimation.
            string animationClipName = animator.name + "_" + clipByName;
            tk2dSpriteAnimationClip targetClip = animator.GetClipByName(animationClipName);

            if (targetClip != null && !targetClip.Empty)
            {
                result = ((float)targetClip.frames.Length) / targetClip.fps;
            }
        }
        return result;
    }
    public static float SecondFromAnimationFrame(GameObject go, string clipByName)
    {
        // go must not be null, because GetComponent is called on it directly. A missing animator
        // is passed on and yields 0.
        tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
        return SecondFromAnimationFrame(animator, clipByName);
    }

    public static void SpriteSubAlpha(tk2dBaseSprite sprite, float AlphaTime, string invokeCommand = null, bool isParentInvoke = false, GameObject go = null)
    {
        // The coroutine runs on the sprite itself, so it stops along with that object. An inactive
        // object is skipped because Unity does not start coroutines on it, and then no finishing
        // message is sent either.
        if (sprite && sprite.gameObject.activeSelf)
        {
            sprite.StartCoroutine(EnumeratorTk2dSpriteSubAlpha(sprite, AlphaTime, invokeCommand, isParentInvoke, go));
        }
    }
    public static void SpriteAddAlpha(tk2dBaseSprite sprite, float AlphaTime, string invokeCommand = null, bool isParentInvoke = false, GameObject go = null)
    {
        // Follows the same rule as SpriteSubAlpha: when the sprite is missing or inactive, nothing
        // runs and no message is sent.
        if (sprite && sprite.gameObject.activeSelf)
        {
            sprite.StartCoroutine(EnumeratorTk2dSpriteAddAlpha(sprite, AlphaTime, invokeCommand, isParentInvoke, go));
        }
    }
    public static void TextSubAlpha(tk2dTextMesh text, float AlphaTime, string invokeCommand = null, bool isParentInvoke = false)
    {
        if (text && text.gameObject.activeSelf)
        {
            // Text fades pass no GameObject, so their finishing message carries no argument.
            text.StartCoroutine(EnumeratorTk2dTextSubAlpha(text, AlphaTime, invokeCommand, isParentInvoke));
        }
    }
    public static void TextAddAlpha(tk2dTextMesh text, float AlphaTime, string invokeCommand = null, bool isParentInvoke = false)
    {
        if (text && text.gameObject.activeSelf)
        {
            text.StartCoroutine(EnumeratorTk2dTextAddAlpha(text, AlphaTime, invokeCommand, isParentInvoke));
        }
    }

    /// <summary>
    /// Sends the finishing message by name with DontRequireReceiver, so a missing method is not an
    /// error. When go is set, it becomes the method's argument. The parent's GameObject receives
    /// the message only when isParentInvoke is set and a parent exists; otherwise the behaviour's
    /// own GameObject receives it.
    /// </summary>
    static void InvokeCommand(MonoBehaviour behaviour, string invokeCommand, bool isParentInvoke, GameObject go = null)
    {
        // Nothing is sent when UtilManager.StringNullCheck flags the command.
        if (!UtilManager.StringNullCheck(invokeCommand))
        {
            if (isParentInvoke && behaviour.transform.parent != null)
            {
                if (go != null)
                {
                    behaviour.transform.parent.SendMessage(invokeCommand, go, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    behaviour.transform.parent.SendMessage(invokeCommand, SendMessageOptions.DontRequireReceiver);
                }
                    
            }
            else
            {
                if (go != null)
                {
                    behaviour.SendMessage(invokeCommand, go, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    behaviour.SendMessage(invokeCommand, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

	#region 스프라이트 투토명 변경 및 색상 변경, 설정
	public void SetChangeColor(tk2dSprite target, Color changeBeginColor, Color changeEndColor,float toEndDelayFromBegin, int maxCount = 1){
		// Runs on this singleton, not on the sprite, so the flashing goes on even if the sprite's
		// object is disabled.
		StartCoroutine (ChangeColor (target, changeBeginColor, changeEndColor, toEndDelayFromBegin, maxCount));
	}

    public void SetBossDieChangeColor(tk2dSprite src, tk2dSprite des,float fSec,float sSec,int maxCont)
    {
        // Both sprites are activated before the coroutine starts; the coroutine then toggles them
        // and decides which one stays visible.
        src.gameObject.SetActive(true);
        des.gameObject.SetActive(true);
        
        StartCoroutine(BossChangeColor(src, des, fSec, sSec, maxCont));
    }

	public void SetColor(tk2dSprite target,Color changeColor){
		target.color = changeColor;
	}

    IEnumerator ChangeColor(tk2dSprite target, Color changeBeginColor, Color changeEndColor, float toEndDelayFromBegin, int repeatCount)
    {
        int currentCount = 0;

        // Each round shows the begin color, then the end color, each for toEndDelayFromBegin
        // seconds, plus one frame. For example, 3 rounds at 0.1 s take about 0.6 s plus three
        // frames and end on the end color. A repeatCount of 0 or less changes nothing.
        while (currentCount < repeatCount)
        {
            target.color = changeBeginColor;
            yield return new WaitForSeconds(toEndDelayFromBegin);
            target.color = changeEndColor;
            yield return new WaitForSeconds(toEndDelayFromBegin);

            currentCount++;
            yield return null;
        }
    }
    IEnumerator BossChangeColor(tk2dSprite srcSprite, tk2dSprite decSprite, float firstSec, float secondSec,int repeatCount = 1)
    {
        // 보스
        if (UnitySingleton<InGamePlayManager>.instance.GETBossBehavior != null)
        {
            // Places both sprites one order below the lower of player and boss, so the effect
            // draws under both: player 5 and boss 8 give 4. When the two orders are equal, neither
            // branch runs and the sprites keep their orders.
            if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder < 
                UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.GETSprite.SortingOrder)
            {
                srcSprite.SortingOrder = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder - 1;
                decSprite.SortingOrder = srcSprite.SortingOrder;
            }
            else if (UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder >
                UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.GETSprite.SortingOrder)
            {
                srcSprite.SortingOrder = UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.GETSprite.SortingOrder - 1;
                decSprite.SortingOrder = srcSprite.SortingOrder;
            }
        }
        // 맵
        else
        {
            // With no boss, both sprites go one order below the player.
            srcSprite.SortingOrder = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder - 1;
            decSprite.SortingOrder = srcSprite.SortingOrder;
        }

        int currentCount = 0;

        // Each round shows the red source for firstSec and hides it, then shows the white
        // destination for secondSec. The destination is never hidden here, so after the last round
        // it stays visible and the source stays hidden.
        while (currentCount < repeatCount)
        {
            srcSprite.color = Color.red;
            srcSprite.gameObject.SetActive(true);
            yield return new WaitForSeconds(firstSec);
            srcSprite.gameObject.SetActive(false);
            decSprite.color = Color.white;
            decSprite.gameObject.SetActive(true);
            yield return new WaitForSeconds(secondSec);

            currentCount++;
            yield return null;
        }
    }
	#endregion

	#region Pet
	public void CounterAttackColor(Transform showPos, tk2dSprite target1, tk2dSprite target2){
		// Moves both sprites to showPos but flashes only the first.
		StartCoroutine (CounterSuccess (showPos, target1, target2));
	}

	IEnumerator CounterSuccess(Transform showPos, tk2dSprite target1, tk2dSprite target2){
		target1.transform.position = showPos.position;
		target2.transform.position = showPos.position;

		// Reads the tk2dSprite component on target1's GameObject.
		tk2dSprite sprite = target1.GetComponent<tk2dSprite> ();

		// Flashes white, clear, half alpha, then clear, 0.05 s apart, about 0.15 s in all, leaving
		// the sprite fully transparent.
		sprite.color = Color.white;
		yield return new WaitForSeconds(0.05f);
		sprite.color = Color.clear;
		yield return new WaitForSeconds(0.05f);
		sprite.color = CustomColor.HalfAlpha;
		yield return new WaitForSeconds(0.05f);
		sprite.color = Color.clear;
	}
	#endregion



    private static IEnumerator EnumeratorTk2dSpriteSubAlpha(tk2dBaseSprite sprite, float AlphaTime, string invokeCommand, bool isParentInvoke, GameObject go)
    {
        // Steps every 0.01 s by 0.01 / AlphaTime: an AlphaTime of 0.5 gives 0.02 per step, so a
        // fully opaque sprite needs 50 steps. WaitForSeconds resumes no sooner than the next
        // frame, so below 100 fps each step takes longer and the fade outlasts AlphaTime.
        float time = 0.01f;
        float subValue = 1f / AlphaTime * time;
        Color color = sprite.color;
        // An already transparent sprite skips the loop and sends the message at once. The last
        // step can take alpha below 0, and that value is written as it is. Only alpha changes; the
        // RGB read at the start is kept.
        while (color.a > 0f)
        {
            yield return new WaitForSeconds(time);
            color.a -= subValue;     
            sprite.color = color;
        }
        InvokeCommand(sprite, invokeCommand, isParentInvoke, go);
    }
    private static IEnumerator EnumeratorTk2dSpriteAddAlpha(tk2dBaseSprite sprite, float AlphaTime, string invokeCommand, bool isParentInvoke, GameObject go)
    {
        // Mirrors the fade-out: alpha rises by 0.01 / AlphaTime per step until it reaches at least
        // 1, possibly a little over. A sprite already at full alpha sends the message at once.
        float time = 0.01f;
        float addValue = 1f / AlphaTime * time;
        Color color = sprite.color;
        while (color.a < 1f)
        {
            yield return new WaitForSeconds(time);
            color.a += addValue;
            sprite.color = color;
        }
        InvokeCommand(sprite, invokeCommand, isParentInvoke, go);
    }
    private static IEnumerator EnumeratorTk2dTextSubAlpha(tk2dTextMesh text, float AlphaTime, string invokeCommand, bool isParentInvoke)
    {
        // Uses the same stepping as the sprite fade-out, applied to the text mesh color.
        float time = 0.01f;
        float subValue = 1f / AlphaTime * time;
        Color color = text.color;
        while (color.a > 0f)
        {
            yield return new WaitForSeconds(time);
            color.a -= subValue;
            text.color = color;
        }
        InvokeCommand(text, invokeCommand, isParentInvoke, null);
    }
    private static IEnumerator EnumeratorTk2dTextAddAlpha(tk2dTextMesh text, float AlphaTime, string invokeCommand, bool isParentInvoke)
    {
        // Uses the same stepping as the sprite fade-in, applied to the text mesh color, and ends
        // with a message that has no argument.
        float time = 0.01f;
        float addValue = 1f / AlphaTime * time;
        Color color = text.color;
        while (color.a < 1f)
        {
            yield return new WaitForSeconds(time);
            color.a += addValue;
            text.color = color;
        }
        InvokeCommand(text, invokeCommand, isParentInvoke, null);
    }

    /// <summary>
    /// Points an effect clip's frames at sprites named "&lt;changeTextureName&gt;_Effect0&lt;n&gt;"
    /// in the animator's current collection, with n counting from 1 per frame. When no sprite name
    /// contains changeTextureName, it uses "BaseBlade_Effect0&lt;n&gt;" instead. For example, frame
    /// 3 with changeTextureName Fire looks up Fire_Effect03.
    /// </summary>
    public static tk2dSpriteAnimator SwitchSpriteCollection(tk2dSpriteAnimator animator, string changeTextureName, string targetClipName)
    {
        // If UtilManager.StringNullCheck flags either name, the method returns null before the
        // animator is touched.
        if (UtilManager.StringNullCheck(changeTextureName, targetClipName))
        {
            return null;
        }

        
        // The current clip, or else the default clip, is only a fallback. The first library clip
        // whose name contains targetClipName replaces it; with no match, the fallback clip is the
        // one edited.
        tk2dSpriteAnimationClip clip = animator.CurrentClip;

        if (clip == null)
        {
            clip = animator.DefaultClip;
        }

        if (clip != null)
        {
            for (int idx = 0; idx < animator.Library.clips.Length; idx++)
            {
                if (animator.Library.clips[idx].name.Contains(targetClipName))
                {
                    clip = animator.Library.clips[idx];
                    break;
                }
            }
            // Set when any sprite in the collection has a name containing changeTextureName; this
            // alone decides which name pattern is used.
            bool bType = false;
            for (int idx = 0; idx < animator.Sprite.Collection.spriteDefinitions.Length; idx++)
            {
                if (animator.Sprite.Collection.spriteDefinitions[idx].name.Contains(changeTextureName))
                {
                    bType = true;
                    break;
                }
            }
            int frameLen = clip.frames.Length;
            for (int i = 0; i < frameLen; i++) {
                tk2dSpriteAnimationFrame frames = clip.frames[i];
                int idx = i + 1;

                string findClipName = string.Empty;
                if(bType)
                {
                    findClipName = changeTextureName + "_Effect0" + idx;
                }
                else
                {
                    findClipName = "BaseBlade_Effect0" + idx;
                   
                }

                int result = animator.Sprite.Collection.GetSpriteIdByName(findClipName);
                
                // Each frame's spriteId is overwritten in place on the clip object held by the
                // library, so any animator sharing that library sees the change.
                frames.spriteId = result;
            }
        }

        // Runs even when no clip was found, and the animator is returned either way.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        return animator;
    }

    /// <summary>
    /// Builds a second animator on the same GameObject. Its library holds copies of only the clips
    /// with "Weapon" in their name, pointed at spriteCollectionData by replacing oldSpriteName with
    /// newSpriteName in each frame's sprite name. The old animator is destroyed and the new one
    /// returned.
    /// </summary>
    public static tk2dSpriteAnimator SwitchSpriteCollection(tk2dSpriteAnimator spriteAnimator,
                                                           tk2dSpriteCollectionData spriteCollectionData,
                                                           string oldSpriteName,
                                                           string newSpriteName)
    {
        if(UtilManager.StringNullCheck(newSpriteName,oldSpriteName))
        {
            return null;
        }

        // With equal names no copy is made. The BlendVertexColor shader is set on every material
        // instance of the current collection, the sprite is rebuilt, and null is returned, so
        // callers keep their existing animator.
        if (oldSpriteName.CompareTo(newSpriteName) == 0)
        {
            Shader shader = Resources.Load("BlendVertexColor", typeof(Shader)) as Shader;
            tk2dSprite tk2dSprite_ = spriteAnimator.gameObject.GetComponent<tk2dSprite>();
            if (tk2dSprite_ != null && tk2dSprite_.Collection.materialInsts != null)
            {
                for (int i = 0; i < tk2dSprite_.Collection.materialInsts.Length; i++)
                {
                    tk2dSprite_.Collection.materialInsts[i].shader = shader;
                }
            }
            spriteAnimator.gameObject.GetComponent<tk2dSprite>().ForceBuild();
            Resources.UnloadUnusedAssets();
            return null;
        }
        // The new animator and its tk2dSpriteAnimation library both live on this GameObject. Both
        // animators exist side by side until the Destroy below takes effect at the end of the
        // frame.
        tk2dSpriteAnimator targetAnimator = spriteAnimator.gameObject.AddComponent<tk2dSpriteAnimator>();

        targetAnimator.Library = targetAnimator.gameObject.AddComponent<tk2dSpriteAnimation>();

        // The array is sized for all source clips, but only the Weapon clips are filled, so
        // it is trimmed to their count after the copy.
        targetAnimator.Library.clips = new tk2dSpriteAnimationClip[spriteAnimator.Library.clips.Length];
        // Sprite is the animator's sprite component on this GameObject, so this also switches the
        // visible sprite's collection.
        targetAnimator.Sprite.Collection = spriteCollectionData;



        #region 전부 복사

        int clipLen = 0;
        for (int clipIdx = 0; clipIdx < spriteAnimator.Library.clips.Length; clipIdx++)
        {
            // Only clips named with Weapon are copied. clipLen counts them and marks the next free
            // slot, so the copies are packed from index 0.
            if (spriteAnimator.Library.clips[clipIdx].name.Contains("Weapon"))
            {
                targetAnimator.Library.clips[clipLen] = new tk2dSpriteAnimationClip();

                tk2dSpriteAnimationClip srcClip = spriteAnimator.Library.clips[clipIdx];
                tk2dSpriteAnimationClip desClip = targetAnimator.Library.clips[clipLen];

                targetAnimator.Library.clips[clipLen].CopyFrom(srcClip);
                clipLen++;

                int frameLen = srcClip.frames.Length;
                for (int frameIdx = 0; frameIdx < frameLen; frameIdx++)
                {
                    tk2dSpriteAnimationFrame srcFrames = srcClip.frames[frameIdx];
                    tk2dSpriteAnimationFrame desFrames = desClip.frames[frameIdx];

                    // The name comes from the source frame's own collection, which may differ from
                    // spriteCollectionData.
                    string targetName = srcFrames.spriteCollection.spriteDefinitions[srcFrames.spriteId].name;
                    string resultName = string.Empty;

                    #region 인덱스 검출

                    // When the frame name does not contain oldSpriteName, the frame keeps its
                    // copied source sprite.
                    if (targetName.Contains(oldSpriteName))
                    {
                        // For example, oldSpriteName Blade and newSpriteName Axe turn
                        // BladeWeapon_Atk_001 into AxeWeapon_Atk_001.
                        resultName = targetName.Replace(oldSpriteName, newSpriteName);
                    }
                    else
                    {
                        continue;
                    }
                    

                    // First fallback when the new collection lacks the name: drop the third
                    // character from the end, so Axe_001 becomes Axe_01.
                    if (spriteCollectionData.GetSpriteDefinition(resultName) == null)
                    {
                        resultName = resultName.Remove(resultName.Length - 3, 1);
                    }

                    // Second fallback, applied to the result of the first: insert an underscore
                    // before the last three characters, or the last two for Skill02 names. So
                    // Atk101 becomes Atk_101 and Skill0201 becomes Skill02_01. No further check
                    // follows.
                    if (spriteCollectionData.GetSpriteDefinition(resultName) == null)
                    {
                        if (resultName.Contains("Skill02"))
                        {
                            resultName = resultName.Insert(resultName.Length - 2, "_");
                        }
                        else
                        {
                            resultName = resultName.Insert(resultName.Length - 3, "_");
                        }
                    }
                    #endregion


                    
                    int idx = spriteCollectionData.GetSpriteIdByName(resultName);    // 인덱스

                    // 원본 스프라이트 데이터에서 타입
                    tk2dSpriteDefinition.ColliderType colliderType =
                        srcFrames.spriteCollection.spriteDefinitions[srcFrames.spriteId].colliderType;
                    // 원본 스프라이트 데이터에서 바운스
                    Vector3[] boundsData = srcFrames.spriteCollection.spriteDefinitions[srcFrames.spriteId].boundsData;
                    // 원본 스프라이트 데이터에서 버텍스 저장
                    Vector3[] colliderVertices = srcFrames.spriteCollection.spriteDefinitions[srcFrames.spriteId].colliderVertices;

                    // The destination frame is moved to the new collection. The source sprite's
                    // collider type, bounds and collider vertices are written into the matching
                    // definition of spriteCollectionData itself, so every user of that collection
                    // sees them.
                    desFrames.spriteCollection = spriteCollectionData;

                    desFrames.spriteId = idx;

                    desFrames.spriteCollection.spriteDefinitions[idx].colliderType =
                    colliderType;

                    desFrames.spriteCollection.spriteDefinitions[idx].boundsData = boundsData;

                    desFrames.spriteCollection.spriteDefinitions[idx].colliderVertices = colliderVertices;
                    
                }
            }
        }

        #endregion


        System.Array.Resize(ref targetAnimator.Library.clips, clipLen);

        // 셰이더 적용
        Shader shader1 = Resources.Load("BlendVertexColor", typeof(Shader)) as Shader;
        tk2dSprite tk2dSprite1 = targetAnimator.gameObject.GetComponent<tk2dSprite>();

        if (tk2dSprite1 != null && tk2dSprite1.Collection.materialInsts != null)
        {
            for (int i = 0; i < tk2dSprite1.Collection.materialInsts.Length; i++)
            {
                tk2dSprite1.Collection.materialInsts[i].shader = shader1;
            }
        }

        tk2dSprite tk2dSprite2 = targetAnimator.gameObject.GetComponent<tk2dSprite>();
        
        if (tk2dSprite2 != null)
        {
            tk2dSprite2.ForceBuild();
        }

        // Object.Destroy is deferred to the end of the frame. After that only the returned
        // animator remains on the object.
        Destroy(spriteAnimator);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        return targetAnimator;
    }

    public void AttackLayerSort(GameObject npc, SortType sortType)
    {
        // Returns early for a null npc. It also returns at MaxStage in chapter MaxChapterHalf - 1
        // or MaxChapter, leaving sorting orders as they are.
        if (npc == null)
        {
            return;
        }

        if (UnitySingleton<DataManager>.instance.Chapter == LANVAREX.Common.MaxChapterHalf - 1
            || UnitySingleton<DataManager>.instance.Chapter == LANVAREX.Common.MaxChapter)
        {
            if (UnitySingleton<DataManager>.instance.Stage == LANVAREX.Common.MaxStage)
            {
                return;
            }
        }

        // npc's parent must carry a tk2dSprite. With NPC_DAMAGED, a parent at 10 puts the player
        // at 11 and the weapon at 12. With PC_DAMAGED, a weapon at 12 puts the NPC parent at 13.
        switch (sortType)
        {
            case SortType.NPC_DAMAGED:
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder
                    = npc.transform.parent.GetComponent<tk2dSprite>().SortingOrder + 1;
                UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETWeaponSprite.SortingOrder
                    = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETSprite.SortingOrder + 1;
                break;

            case SortType.PC_DAMAGED:
                
                npc.transform.parent.GetComponent<tk2dSprite>().SortingOrder
                    = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETWeaponSprite.SortingOrder + 1;
                break;
            default:
                break;
        }
    }

    public void TK2DCameraController(LANVAREX.TK2DCameraSwitch cameraSwitchType, float waitTime = 0f)
    {
        if (UnitySingleton<InGamePlayManager>.instance.GETCamera == null)
        {
            return;
        }
        // The switch is stored in a field that the coroutine reads after waiting, so a second call
        // before the wait ends changes what an earlier pending coroutine applies. Because the
        // coroutine is started by string name, StopCoroutine with that name can cancel it.
        cameraSwitch = cameraSwitchType;
        StartCoroutine("TK2DCameraOnOff", waitTime);
    }
    LANVAREX.TK2DCameraSwitch cameraSwitch;

    IEnumerator TK2DCameraOnOff(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        float nearClipPlane = 0;
        float farClipPlane = 0;

        // ON gives clip planes from -500 to 1000, and OFF a thin -1 to 1 slab. Any other value
        // leaves both at 0.
        switch (cameraSwitch)
        {
            case LANVAREX.TK2DCameraSwitch.ON:
                nearClipPlane = -500f;
                farClipPlane = 1000f;
                break;
            case LANVAREX.TK2DCameraSwitch.OFF:
                nearClipPlane = -1f;
                farClipPlane = 1f;
                break;
            default:
                break;
        }

        UnitySingleton<InGamePlayManager>.instance.GETCamera.camera.nearClipPlane
            = nearClipPlane;
        UnitySingleton<InGamePlayManager>.instance.GETCamera.camera.farClipPlane
            = farClipPlane;
    }
    public tk2dCamera GetTk2dCamera()
    {
        return UnitySingleton<InGamePlayManager>.instance.GETTK2DCamera;
    }
}
