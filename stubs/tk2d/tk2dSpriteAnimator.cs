// Stand-in for tk2dSpriteAnimator (2D Toolkit): plays a clip of its library frame by frame at the clip's fps in game time,
// sets each frame's sprite on the sprite beside it, fires AnimationEventTriggered on frames that trigger an event and
// AnimationCompleted when a clip that does not loop has run through its frames.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField] tk2dSpriteAnimation library;
    [SerializeField] int defaultClipId;

    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    tk2dSpriteAnimationClip currentClip;
    float clipTime, clipFps;
    int currentFrame = -1;
    bool playing, paused;
    tk2dBaseSprite sprite;

    public tk2dSpriteAnimation Library
    {
        get
        {
            // Unlike the 2D Toolkit getter, reading Library here has side effects. A placeholder
            // library gets the convention clips for this animator's name, built against the
            // sprite's collection.
            if (library != null) library.PrepareFor(name, Sprite != null ? Sprite.Collection : null);
            return library;
        }
        set { library = value; }
    }

    public tk2dBaseSprite Sprite
    {
        get
        {
            if (sprite == null) sprite = GetComponent<tk2dBaseSprite>();
            return sprite;
        }
    }

    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

    public tk2dSpriteAnimationClip DefaultClip
    {
        get
        {
            tk2dSpriteAnimation lib = Library;
            return lib != null && lib.clips != null && defaultClipId >= 0 && defaultClipId < lib.clips.Length ? lib.clips[defaultClipId] : null;
        }
    }

    public float ClipFps
    {
        get { return clipFps; }
        set { if (currentClip != null) clipFps = value > 0f ? value : currentClip.fps; }
    }

    public bool Playing { get { return playing; } }
    public bool Paused { get { return paused; } }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        tk2dSpriteAnimation lib = Library;
        return lib != null ? lib.GetClipByName(name, Sprite != null ? Sprite.Collection : null) : null;
    }

    public bool IsPlaying(string name) { return playing && currentClip != null && currentClip.name == name; }
    public bool IsPlaying(tk2dSpriteAnimationClip clip) { return playing && currentClip == clip; }

    public void Play() { Play(currentClip != null ? currentClip : DefaultClip); }

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = GetClipByName(name);
        if (clip == null) Debug.LogWarning("tk2dSpriteAnimator: no clip " + name + " on " + gameObject.name);
        else Play(clip);
    }

    // A clip that is already playing keeps going; any other starts from its first frame.
    public void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip == null || clip.Empty || (clip == currentClip && playing)) return;
        currentClip = clip;
        clipFps = clip.fps > 0f ? clip.fps : tk2dSpriteAnimationClip.DefaultFps;
        clipTime = 0f;
        currentFrame = -1;
        playing = clip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Single;
        ShowFrame(0);
    }

    public void Stop() { playing = false; }
    public void Pause() { paused = true; }
    public void Resume() { paused = false; }

    void LateUpdate()
    {
        if (!playing || paused || currentClip == null || currentClip.Empty) return;
        tk2dSpriteAnimationClip clip = currentClip;
        int count = clip.frames.Length;
        clipTime += Time.deltaTime * clipFps;
        int step = (int)clipTime;
        switch (clip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.Once:
                ShowFrames(Math.Min(step, count - 1));
                if (step < count || currentClip != clip || !playing) break;
                playing = false;
                if (AnimationCompleted != null) AnimationCompleted(this, clip);
                break;
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                int period = Math.Max(1, 2 * count - 2);
                int f = step % period;
                ShowFrame(f < count ? f : period - f);
                break;
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                int start = Mathf.Clamp(clip.loopStart, 0, count - 1);
                ShowFrames(step < count ? step : start + (step - start) % (count - start));
                break;
            default:
                ShowFrames(step % count);
                break;
        }
    }

    // Shows each frame from the current one up to target (wrapping round), so no event frame is skipped at a low frame rate.
    void ShowFrames(int target)
    {
        tk2dSpriteAnimationClip clip = currentClip;
        int count = clip.frames.Length;
        for (int guard = 0; currentFrame != target && guard < count && currentClip == clip; guard++) ShowFrame((currentFrame + 1) % count);
    }

    void ShowFrame(int index)
    {
        if (index == currentFrame) return;
        currentFrame = index;
        tk2dSpriteAnimationFrame frame = currentClip.frames[index];
        if (frame == null) return;
        if (Sprite != null) Sprite.SetSprite(frame.spriteCollection, frame.spriteId);
        if (frame.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, currentClip, index);
    }
}
