/*
 * Tests that TK2DHelper's played clip is chosen by name and its completion callback fires on the
 * expected frame, by advancing the player loop in fixed 1/30 s steps and recording each completed
 * clip's name in one shared list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TK2DTests
{
    // A pet's attack: TK2DHelper plays "<animator name>_<clip>" and the clip's completion reaches the callback after its
    // three frames at 30 fps; an animator whose library is a blank placeholder still runs the clip and completes it.
    [Fact]
    public void PlayAnimationRunsTheNamedClipAndCompletes()
    {
        PlayerLoop.Reset();
        GameObject pet = new GameObject("Pet");
        pet.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator animator = pet.AddComponent<tk2dSpriteAnimator>();
        animator.Library = pet.AddComponent<tk2dSpriteAnimation>();
        tk2dSpriteAnimationClip attack = new tk2dSpriteAnimationClip { name = "Pet_Attack", fps = 30f, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
        attack.frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() };
        // Pet_Idle comes first in the library, so the completion name "Pet_Attack" shows the clip
        // was found by name, not by position.
        animator.Library.clips = new[] { new tk2dSpriteAnimationClip { name = "Pet_Idle", frames = attack.frames }, attack };
        List<string> completed = new List<string>();
        animator.AnimationCompleted = (a, clip) => completed.Add(clip.name);

        TK2DHelper.PlayAnimation(pet, "Attack");
        Assert.True(TK2DHelper.IsPlaying(pet, "Attack"));
        // Two frames make 2/30 s, short of the three-frame clip's 3/30 s, so nothing has completed
        // yet.
        PlayerLoop.Frame(1 / 30f);
        PlayerLoop.Frame(1 / 30f);
        Assert.Empty(completed);
        // Three more frames reach 5/30 s; with WrapMode.Once the clip reports completion exactly
        // once.
        PlayerLoop.Run(3, 1 / 30f);
        Assert.Equal(new[] { "Pet_Attack" }, completed);

        // This object gets no tk2dSprite and its library no clips, yet two frames still report
        // "MaengHoek_Howl".
        GameObject boss = new GameObject("MaengHoek");
        tk2dSpriteAnimator bossAnimator = boss.AddComponent<tk2dSpriteAnimator>();
        bossAnimator.Library = boss.AddComponent<tk2dSpriteAnimation>();
        bossAnimator.AnimationCompleted = (a, clip) => completed.Add(clip.name);
        TK2DHelper.PlayAnimation(boss, "Howl");
        PlayerLoop.Run(2, 1 / 30f);
        Assert.Equal(new[] { "Pet_Attack", "MaengHoek_Howl" }, completed);
    }
}
