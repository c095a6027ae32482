// Stand-in for NGUI's NGUITools (with this project's additions NotInstantiateAddChild, ParentAddChild,
// AddChildCustomPos, RandomRange(float,float)) and RealTime (time that ignores Time.timeScale).
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, at the parent's origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) Attach(parent, go, Vector3.zero, 1f);
		return go;
	}

	public static GameObject AddChildCustomPos(GameObject parent, GameObject prefab, Vector3 pos)
	{
		GameObject go = AddChild(parent, prefab);
		go.transform.localPosition = pos;
		return go;
	}

	// Moves an existing object (no copy) under parent at pos, with a uniform scale.
	public static GameObject NotInstantiateAddChild(GameObject parent, GameObject go, Vector3 pos = new Vector3(), float scale = 1f)
	{
		Attach(parent, go, pos, scale);
		return go;
	}

	// Moves an existing object under parent and keeps its own local placement; a missing object is skipped.
	public static GameObject ParentAddChild(GameObject parent, GameObject go)
	{
		if (go == null || parent == null) return go;
		Transform t = go.transform;
		Vector3 pos = t.localPosition, scale = t.localScale;
		Quaternion rot = t.localRotation;
		t.parent = parent.transform;
		t.localPosition = pos;
		t.localRotation = rot;
		t.localScale = scale;
		go.layer = parent.layer;
		return go;
	}

	static void Attach(GameObject parent, GameObject go, Vector3 pos, float scale)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = pos;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one * scale;
		go.layer = parent.layer;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	public static float RandomRange(float min, float max)
	{
		return Random.Range(min, max);
	}
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
