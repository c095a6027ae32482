/*
 * Extends NGUI's sprite animation so that frame rate, name prefix and looping come from this
 * class's own fields, applied after the base Start.
 */
using UnityEngine;

public class UICustomSpriteAnimation : UISpriteAnimation
{
	#region Variables Of Type

    public int setFrames;

    public string prefix;

    public bool loopStyle;

	#endregion

	#region Inherited Functions

	protected override void Start ()
	{
        base.Start();
        framesPerSecond = setFrames;
        namePrefix = prefix;
        loop = loopStyle;
	}

	#endregion

    public void SetNamePrefix(string prefixName)
    {
        prefix = prefixName;
        namePrefix = prefix;
    }

    public void SetFramesPerSecond(int frame)
    {
        setFrames = frame;
        framesPerSecond = 0;
        framesPerSecond = frame;
    }

    protected override void AnimationComplete()
    {
        // A one-shot animation hides its object on completion before the base handling runs.
        if (!loopStyle)
        {
            gameObject.SetActive(false);
        }

        base.AnimationComplete();
    }

    /// <summary>
    /// Left empty so the base pixel-perfect step does nothing.
    /// </summary>
    protected override void UseMakePixelPerfect()
    {
    }
}
