/*
 * Plays the super-attack cut-in. Init picks a sprite from the equipped skill card or the selected
 * character. It then freezes monsters, items and, outside Infinity mode, barricades, marks the
 * super-attack state, notifies the boss and runs the start-effect command. The panel widens, holds
 * 0.3 s, shrinks while fading, and runs the super-attack command before ending.
 * NotUseSuperAttacAnimationEndSuccess instead restarts the animations and clears the state with no
 * attack.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;

public class UICutInPanel : UIPanelBase {
    UISprite cutInSprite;

    public override void Init()
    {
        base.Init();
        cutInSprite = GetComponent<UISprite>();
        if (cutInSprite)
            cutInSprite.color = Color.white;

        TableSkillCard tempTable = UnitySingleton<EquipItemManager>.instance.GetEquipingSkillCard();
        // Two card ids get dedicated cut-ins; any other card uses the selected character's sprite
        // name plus "_cutin".
        if (tempTable.id == 6000059)
        {
            cutInSprite.spriteName = "mandu_cutin";
        }
        else
        {
            TableSkillCard ui = UnitySingleton<EquipItemManager>.instance.GetEquipingSkillCard();
            if (ui.id == 6000060)
            {
                cutInSprite.spriteName = "pumpkin_cutin";
            }
            else
            {
                cutInSprite.spriteName = string.Format("{0}_cutin", Singleton<PlayerAccountManager>.instance.SelectCharSpriteName);
            }
        }

        UnitySingleton<MonsterMananger>.instance.AllAnimationStop();
        if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Infinity)
        {
            UnitySingleton<BarricadeManager>.instance.AllAnimationStop();
        }
        UnitySingleton<ItemManager>.instance.AllAnimationStop();
        UnitySingleton<InGamePlayManager>.instance.GETIsSuperAttackState = true;
        if (UnitySingleton<InGamePlayManager>.instance.GETBoss)
        {
            UtilManager.CallFunctionFromTarget(UnitySingleton<InGamePlayManager>.instance.GETBoss, ActionTrigger.ReceiveSuperAttackBegin.ToString());
        }

        // Starts collapsed on x with full height, so the panel grows only horizontally.
        transform.localScale = Vector3.right * 0f + Vector3.up * 1f;
        Singleton<CommandManager>.instance.Excute(Common.PCStartSuperAttackEffectCommandString);
        // Grows 0.01 to 1 at 0.055 per frame, about 18 frames, then waits 0.3 s.
        StartTweenScale(true, transform, 0.01f, 1, 0.3f, TweenBeginComplete);     
    }

    void TweenBeginComplete()
    {
        // Shrinks with no trailing wait before the attack command.
        StartTweenScale(false, transform, 1, 0.01f, 0, TweenEndComplete);
    }

    void TweenEndComplete()
    {
        Singleton<CommandManager>.instance.Excute(Common.PCSuperAttackCommandString);
        AnimationEndSuccess();
    }

    public void StartTweenScale(bool forward, Transform target, float beginScale, float endScale, float waitTime , System.Action response = null)
    {
        StartCoroutine(TweenScaleEvent(forward, target, beginScale, endScale, waitTime, response));
    }

    /// <summary>
    /// Only x scales; y stays 1 and z is set to 0.
    /// </summary>
    IEnumerator TweenScaleEvent(bool forward, Transform target, float beginScale, float endScale, float waitTime, System.Action response = null)
    {
        if (target == null)
            yield break;

        float scale = beginScale;
        target.transform.localScale = Vector3.right * scale + Vector3.up * 1f;
        if (forward)
        {
            while (target.transform.localScale.x < endScale)
            {
                scale += 0.055f;
                target.transform.localScale = Vector3.right * scale + Vector3.up * 1f;
                yield return null;
            }
        }
        else
        {
            while (target.transform.localScale.x > endScale)
            {
                // Shrinking 1 to 0.01 at 0.075 per frame takes about 14 frames, and alpha follows
                // the scale value.
                scale -= 0.075f;
                target.transform.localScale = Vector3.right * scale + Vector3.up * 1f;
                if (cutInSprite)
                    cutInSprite.color = new Color(1f, 1f, 1f, scale);
                yield return null;
            }
        }
        yield return new WaitForSeconds(waitTime);

        if (response != null)
        {
            response();
            response = null;
        }
    }

    /// <summary>
    /// Undoes Init's freezes with the same Infinity-mode check and clears the super-attack state.
    /// </summary>
    public void NotUseSuperAttacAnimationEndSuccess()
    {
        UnitySingleton<MonsterMananger>.instance.AllAnimationStart();
        if (UnitySingleton<DataManager>.instance.GETGameMode != GameMode.Infinity)
        {
            UnitySingleton<BarricadeManager>.instance.AllAnimationStart();
        }
        UnitySingleton<ItemManager>.instance.AllAnimationStart();

        UnitySingleton<InGamePlayManager>.instance.GETIsSuperAttackState = false;
        AnimationEndSuccess();
    }
}
