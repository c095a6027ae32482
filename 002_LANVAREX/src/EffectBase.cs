using UnityEngine;

/// <summary>
/// Base of the in-game effects: an effect is shown by activating its object and hidden by
/// deactivating it, so it can be shown again.
/// </summary>
public class EffectBase : MonoBehaviour
{
	tk2dSprite sprite;
	public tk2dSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dSprite>();
			}
			return sprite;
		}
	}

	void Awake()
	{
		AwakeInit();
	}

	void Start()
	{
		Init();
	}

	protected virtual void AwakeInit()
	{
		sprite = GetComponent<tk2dSprite>();
	}

	protected virtual void Init()
	{
		if (Sprite != null)
		{
			Sprite.color = Color.white;
		}
	}

	// Hook for effects that follow or count something each frame.
	protected virtual void Update()
	{
	}

	public virtual void ShowEffect()
	{
		gameObject.SetActive(true);
	}

	public virtual void HideEffect()
	{
		gameObject.SetActive(false);
	}
}
