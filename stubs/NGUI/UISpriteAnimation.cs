// Stand-in for NGUI's UISpriteAnimation (with this project's Style, GetSprite, AnimationComplete and
// UseMakePixelPerfect), TypewriterEffect and the example scripts ChatInput and
// ChatManager as this project calls them.
using System.Collections.Generic;
using UnityEngine;

// Steps through the frames of its sprite at framesPerSecond. The frames are the atlas sprites named with the
// prefix; atlases carry no sprite list here, so the animation has one frame: the sprite's current name.
public class UISpriteAnimation : MonoBehaviour
{
	public enum Style { Basic, PingPong }

	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	public Style style = Style.Basic;

	protected UISprite mSprite;
	protected List<string> mSpriteNames = new List<string>();
	protected float mDelta;
	protected int mIndex;
	protected int mDir = 1;
	protected bool mActive = true;

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	public bool isPlaying { get { return mActive; } }
	public UISprite GetSprite { get { if (mSprite == null) mSprite = GetComponent<UISprite>(); return mSprite; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count == 0 || mFPS <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			Advance();
		}
	}

	void Advance()
	{
		int next = mIndex + mDir;
		if (next < 0 || next >= mSpriteNames.Count)
		{
			if (style == Style.PingPong && mDir > 0 && mSpriteNames.Count > 1) { mDir = -1; next = mIndex - 1; }
			else if (!mLoop) { AnimationComplete(); return; }
			else { mDir = 1; next = style == Style.PingPong && mSpriteNames.Count > 1 ? 1 : 0; }
		}
		mIndex = next;
		ShowFrame();
	}

	void ShowFrame()
	{
		if (GetSprite == null || mIndex >= mSpriteNames.Count) return;
		mSprite.spriteName = mSpriteNames[mIndex];
		UseMakePixelPerfect();
	}

	protected void RebuildSpriteList()
	{
		mSpriteNames.Clear();
		if (GetSprite != null) mSpriteNames.Add(mSprite.spriteName);
	}

	// A non-looping animation stops after its last frame.
	protected virtual void AnimationComplete() { mActive = false; }

	protected virtual void UseMakePixelPerfect() { mSprite.MakePixelPerfect(); }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDir = 1;
		mDelta = 0f;
		if (mSpriteNames.Count == 0) RebuildSpriteList();
		ShowFrame();
	}
}

// Shows its label's text a character at a time; ResetToBeginning restarts with the label's current text.
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	UILabel mLabel;
	string mFullText = "";
	float mOffset;
	bool mReset = true;
	bool mActive;

	public bool isActive { get { return mActive; } }

	void Update()
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		if (mLabel == null) return;
		if (mReset)
		{
			mReset = false;
			mFullText = mLabel.text;
			mOffset = 0f;
			mActive = true;
		}
		if (!mActive) return;
		mOffset += Mathf.Max(1, charsPerSecond) * RealTime.deltaTime;
		if (mOffset >= mFullText.Length) Finish();
		else mLabel.text = mFullText.Substring(0, (int)mOffset);
	}

	public void ResetToBeginning()
	{
		mReset = true;
		mActive = true;
	}

	// Shows the whole text at once and reports the end.
	public void Finish()
	{
		if (!mActive) return;
		if (mReset) { mReset = false; if (mLabel == null) mLabel = GetComponent<UILabel>(); if (mLabel != null) mFullText = mLabel.text; }
		mActive = false;
		if (mLabel != null) mLabel.text = mFullText;
		EventDelegate.Execute(onFinished);
	}
}

// Debug chat box: AddText appends a line to the label under it.
public class ChatInput : MonoBehaviour
{
	public void AddText(string text)
	{
		UILabel label = GetComponentInChildren<UILabel>();
		if (label == null) return;
		label.text = string.IsNullOrEmpty(label.text) ? text : label.text + "\n" + text;
	}
}

public class ChatManager : MonoBehaviour
{
	public static ChatManager instance;
	public List<ChatParticipant> participants = new List<ChatParticipant>();

	void Awake() { instance = this; }
	void OnDestroy() { if (instance == this) instance = null; }

	public void AddParticipant(ChatParticipant p)
	{
		if (!participants.Contains(p)) participants.Add(p);
	}
}
