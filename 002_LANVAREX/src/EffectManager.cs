using System;
using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Shows effects by name. An effect's prefab is looked up in the effect folders, and each shown
/// copy is kept: a hidden copy is shown again before a new one is made.
/// </summary>
public class EffectManager : UnitySingleton<EffectManager>
{
	Dictionary<string, List<GameObject>> effectPool = new Dictionary<string, List<GameObject>>();

	string[] EffectFolders
	{
		get
		{
			return new string[] { TK2DResourcesPath.ItemEffectPath, TK2DResourcesPath.PCCommonEffectPath, TK2DResourcesPath.PCEffectPath,
				TK2DResourcesPath.PublicCommonEffectPath, TK2DResourcesPath.PublicEffectPath, TK2DResourcesPath.PublicLockOnEffectPath,
				TK2DResourcesPath.FlagEffectPath, TK2DResourcesPath.NpcStageEffectPath, TK2DResourcesPath.NpcStageFinalBossEffectPath };
		}
	}

	public GameObject ShowEffect(string key, Vector3 pos, float scale = 1f)
	{
		GameObject effect = GetEffect(key);
		if (effect != null)
		{
			effect.transform.position = pos;
			effect.transform.localScale = Vector3.one * scale;
			effect.SetActive(true);
		}
		return effect;
	}

	/// <summary>
	/// Shows the effect under parent (or at the top) and plays its animation; animationComplete runs
	/// when the animation ends.
	/// </summary>
	public GameObject ShowEffect(string key, Vector3 pos, Transform parent, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> animationComplete = null)
	{
		GameObject effect = ShowEffect(key, pos);
		if (effect != null)
		{
			effect.transform.parent = parent;
			effect.transform.position = pos;
			tk2dSpriteAnimator animator = effect.GetComponent<tk2dSpriteAnimator>();
			if (animator != null)
			{
				animator.AnimationCompleted = animationComplete;
				animator.Play();
			}
		}
		return effect;
	}

	public EffectDamageBase ShowDamageEffect(string key, Vector3 pos)
	{
		GameObject effect = ShowEffect(key, pos);
		if (effect == null)
		{
			return null;
		}
		EffectDamageBase damageBase = effect.GetComponent<EffectDamageBase>();
		return damageBase != null ? damageBase : effect.AddComponent<EffectDamageBase>();
	}

	public void HideEffect(string key)
	{
		List<GameObject> copies;
		if (effectPool.TryGetValue(key, out copies))
		{
			foreach (GameObject copy in copies)
			{
				if (copy != null)
				{
					copy.SetActive(false);
				}
			}
		}
	}

	GameObject GetEffect(string key)
	{
		List<GameObject> copies;
		if (!effectPool.TryGetValue(key, out copies))
		{
			copies = new List<GameObject>();
			effectPool.Add(key, copies);
		}
		copies.RemoveAll(copy => copy == null);
		GameObject hidden = copies.Find(copy => !copy.activeSelf);
		if (hidden != null)
		{
			return hidden;
		}

		foreach (string folder in EffectFolders)
		{
			GameObject prefab = Resources.Load(folder + key) as GameObject;
			if (prefab != null)
			{
				GameObject copy = Instantiate(prefab) as GameObject;
				copy.name = key;
				copies.Add(copy);
				return copy;
			}
		}
		Debug.LogWarning("Effect not found : " + key);
		return null;
	}
}
