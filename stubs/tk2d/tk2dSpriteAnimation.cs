// Stand-in for tk2dSpriteAnimation, tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame (2D Toolkit): a library of clips, each
// a list of frames played at its fps. A library that holds no clips of its own (a placeholder from a blank prefab) answers a
// one-frame clip for any name, so that the game's animations complete (longer where its eventFrames marks a trigger frame).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
    public tk2dSpriteCollectionData spriteCollection;
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
    public int eventInt;
    public float eventFloat;

    public void CopyFrom(tk2dSpriteAnimationFrame source)
    {
        spriteCollection = source.spriteCollection;
        spriteId = source.spriteId;
        triggerEvent = source.triggerEvent;
        eventInfo = source.eventInfo;
        eventInt = source.eventInt;
        eventFloat = source.eventFloat;
    }
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, LoopSection, Once, PingPong, Single }

    public const float DefaultFps = 30f;

    public string name = "";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = DefaultFps;
    public int loopStart;
    public WrapMode wrapMode = WrapMode.Loop;
    [SerializeField] internal bool placeholder;

    public bool Empty { get { return string.IsNullOrEmpty(name) || frames == null || frames.Length == 0; } }

    public void CopyFrom(tk2dSpriteAnimationClip source)
    {
        name = source.name;
        fps = source.fps;
        loopStart = source.loopStart;
        wrapMode = source.wrapMode;
        frames = new tk2dSpriteAnimationFrame[source.frames.Length];
        for (int i = 0; i < frames.Length; i++)
        {
            frames[i] = new tk2dSpriteAnimationFrame();
            frames[i].CopyFrom(source.frames[i]);
        }
    }
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    // A placeholder's trigger frames, as its prefab writes them: "clip:frame:eventInfo" (or "clip:frame:eventInfo:eventInt")
    // entries separated by ';'. Such a clip gets frames up to that one, which fires AnimationEventTriggered with its
    // eventInfo (and eventInt) when it plays.
    public string eventFrames = "";

    // The clips that the game plays through TK2DHelper, which looks a clip up as "<animator name>_<clip>" in the library's
    // list before playing it: the clips its characters name (a character's action ACTION_RUN plays "RUN") and the ones its
    // pets and bosses name. A placeholder library lists these for each animator that uses it.
    static readonly List<string> conventionClips = ConventionClips();
    readonly HashSet<string> preparedNames = new HashSet<string>();

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        return GetClipByName(name, null);
    }

    internal tk2dSpriteAnimationClip GetClipByName(string name, tk2dSpriteCollectionData collection)
    {
        if (clips != null)
            foreach (tk2dSpriteAnimationClip clip in clips)
                if (clip != null && clip.name == name) return clip;
        if (!IsPlaceholder) return null;
        tk2dSpriteAnimationClip made = new tk2dSpriteAnimationClip { name = name, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, placeholder = true };
        made.frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame { spriteCollection = collection } };
        if (collection != null) made.frames[0].spriteId = collection.GetSpriteIdByName(name);
        foreach (string entry in (eventFrames ?? "").Split(';'))
        {
            string[] part = entry.Trim().Split(':');
            int at;
            if (part.Length < 2 || part[0] != name || !int.TryParse(part[1], out at) || at < 0) continue;
            List<tk2dSpriteAnimationFrame> frames = new List<tk2dSpriteAnimationFrame>(made.frames);
            while (frames.Count <= at) { tk2dSpriteAnimationFrame blank = new tk2dSpriteAnimationFrame(); blank.CopyFrom(frames[0]); blank.triggerEvent = false; frames.Add(blank); }
            frames[at].triggerEvent = true;
            frames[at].eventInfo = part.Length > 2 ? part[2] : "";
            if (part.Length > 3) int.TryParse(part[3], out frames[at].eventInt);
            made.frames = frames.ToArray();
        }
        List<tk2dSpriteAnimationClip> list = new List<tk2dSpriteAnimationClip>(clips ?? new tk2dSpriteAnimationClip[0]);
        list.Add(made);
        clips = list.ToArray();
        return made;
    }

    // Called by an animator that reads this library: a placeholder gets the convention's clips for the animator's name.
    internal void PrepareFor(string animatorName, tk2dSpriteCollectionData collection)
    {
        if (!IsPlaceholder || !preparedNames.Add(animatorName)) return;
        foreach (string clip in conventionClips) GetClipByName(animatorName + "_" + clip, collection);
    }

    static List<string> ConventionClips()
    {
        List<string> names = new List<string> { "Idle", "IdleLoop", "Run", "Attack", "SuperAttack", "Damaged", "Die", "CounterAttack",
            "Summon", "BallBegin", "BallEnd", "Howl", "SuperAxe", "ThrowAxeAttack" };
        foreach (string action in System.Enum.GetNames(typeof(LANVAREX.CharacterAction))) names.Add(action.Substring("ACTION_".Length));
        return names;
    }

    bool IsPlaceholder
    {
        get
        {
            if (clips != null)
                foreach (tk2dSpriteAnimationClip clip in clips)
                    if (clip != null && !clip.placeholder) return false;
            return true;
        }
    }
}
