// Stand-in for NGUI's controls (UIButton, UIImageButton, UIButtonScale, UIToggle, UIProgressBar, UISlider,
// UIScrollBar, UIScrollView, UIDragScrollView, UIGrid, UIInput): they react to the messages a tap sends,
// hold their values and fire their delegates; nothing is drawn and nothing is dragged.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color defaultColor = Color.white;
	public Color disabledColor = Color.grey;
	bool mColorTaken;

	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; UpdateColor(value); }
	}

	// Tints this object's widget with the normal or the disabled colour (the normal one is its colour before the first call).
	public void UpdateColor(bool shouldBeEnabled)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		if (!mColorTaken) { defaultColor = w.color; mColorTaken = true; }
		w.color = shouldBeEnabled ? defaultColor : disabledColor;
	}

	void OnClick()
	{
		if (!isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string disabledSprite;

	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value; else enabled = value;
			UISprite s = GetComponent<UISprite>();
			string name = value ? normalSprite : disabledSprite;
			if (s != null && !string.IsNullOrEmpty(name)) s.spriteName = name;
		}
	}
}

public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
	Vector3 mScale;
	bool mStarted;

	void Start() { if (!mStarted) { mStarted = true; mScale = transform.localScale; } }

	void OnPress(bool isPressed)
	{
		Start();
		if (enabled) TweenScale.Begin(gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale).method = UITweener.Method.EaseInOut;
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public UIWidget activeSprite;
	public bool startsActive;
	public bool instantTween;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set { if (!mStarted) startsActive = value; else if (group == 0 || value || !mValue) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		mStarted = true;
		mValue = !startsActive;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (!mStarted) { startsActive = state; return; }
		if (mValue == state) return;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != null && t != this && t.group == group && t.mValue) t.Set(false);
		mValue = state;
		// As NGUI: the check mark fades in 0.15 s, at once only while the toggle is inactive or instantTween is set.
		if (activeSprite != null && (instantTween || !enabled || !gameObject.activeInHierarchy)) activeSprite.alpha = state ? 1f : 0f;
		else if (activeSprite != null) TweenAlpha.Begin(activeSprite.gameObject, 0.15f, state ? 1f : 0f);
		current = this;
		EventDelegate.Execute(onChange);
		current = null;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public UIWidget backgroundWidget;
	public UIWidget foregroundWidget;
	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

// Dragging is not simulated: the scroll view and its drag component only stand in the hierarchy.
public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;
	public bool isUseAscendingSort;	// this project's flag, read by the grid's owner to order its cells
	public OnReposition onReposition;

	void Start() { Reposition(); }

	void Update() { if (repositionNow) Reposition(); }

	public List<Transform> GetChildList()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) children.Add(t);
		}
		return children;
	}

	// Cells run along the arrangement's direction and wrap after maxPerLine (0: one line).
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> children = GetChildList();
		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (onReposition != null) onReposition();
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public UILabel label;
	public string savedAs;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	// Setting the value shows it on the label, keeps it under savedAs and fires onChange.
	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (mValue == v) return;
			mValue = v;
			if (label != null) label.text = v;
			if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, v);
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	public void Submit()
	{
		current = this;
		EventDelegate.Execute(onSubmit);
		current = null;
	}
}
