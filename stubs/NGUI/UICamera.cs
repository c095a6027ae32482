// Stand-in for NGUI's event system (UICamera, UIEventListener, EventDelegate): no ray casts; a tap is
// delivered to a named object by UICamera.Tap as NGUI sends it (OnPress true, OnPress false, OnClick).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;

	public bool allowMultiTouch = true;
	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	// A tap on an inactive object, or on one whose collider is switched off, reaches nothing, as in NGUI.
	public static void Tap(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) return;

		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		hoveredObject = go;
		selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	// This project's additions: replace the click handler, drop it, copy it to another object.
	public static void SetOnClickEvent(GameObject go, VoidDelegate action)
	{
		Get(go).onClick = action;
	}

	public static void ReleaseListener(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) return;
		listener.onClick = null;
	}

	public static void CopyAndPasteEventListener(GameObject source, GameObject target)
	{
		UIEventListener from = source.GetComponent<UIEventListener>();
		if (from == null) return;
		UIEventListener to = Get(target);
		to.onClick = from.onClick;
	}
}

// Serialized as NGUI's: the target behaviour and the method's name (set in a prefab, or taken from a callback on a
// behaviour), so that an instantiated copy calls the copy's behaviour.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public bool oneShot;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call != null ? call.Target as MonoBehaviour : null;
		if (mTarget != null) mMethodName = call.Method.Name;
	}
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public void Execute()
	{
		if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
			mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName, false, false);
		if (mCallback != null) mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		foreach (EventDelegate d in list)
			if (d.mCallback == callback) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	// Runs a copy, so a handler may change the list; one-shot delegates are removed after their run.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
		{
			d.Execute();
			if (d.oneShot) list.Remove(d);
		}
	}
}
