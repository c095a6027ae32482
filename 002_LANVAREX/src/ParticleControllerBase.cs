/*
 * Pins a particle object to a target Transform every frame and lets subclasses react through
 * virtual hooks. Awake, OnEnable, Start and OnDestroy forward to AwakeInit, OnThisEnable, Init and
 * OnThisDestroy in Unity's lifecycle order. ParticlePositionFlush starts PositionSetting, which
 * follows the target in x and y and calls ParticleDeActivate once the target goes inactive.
 */
using System.Collections;
using UnityEngine;


public class ParticleControllerBase : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform property with a cached reference, refreshed in both Awake and
    /// OnEnable.
    /// </summary>
    private new Transform  transform;
    protected Transform    targetObject;
    private bool           isBack;

    protected Vector3      rightCache       = Vector3.right;
    protected Vector3      upCache          = Vector3.up;
    protected Vector3      forwardCache     = Vector3.forward;


	void Awake()
	{
        transform = base.transform;
        AwakeInit();
	}
	
	void OnEnable()
	{
        transform = base.transform;
        OnThisEnable();
	}
    protected virtual void OnThisEnable()
    {

    }
    // Use this for initialization
    void Start () 
    {
	    Init();
	}
	
    protected virtual void Init()
    {

    }
    public void ParticlePositionFlush(Transform target, bool isBackShow = false)
    {
        isBack = isBackShow;
        if (target != null)
        {
            if ((gameObject != null)&&(gameObject.activeSelf))
            {
                // forwardCache times zero is the zero vector, so this clears any local rotation
                // before following starts.
                transform.localEulerAngles = forwardCache * 0f;
                this.targetObject = target;
                if (targetObject)
                {
                    StartCoroutine(PositionSetting(targetObject, Vector3.zero));
                }
            }
        }
    }
    public void ParticlePositionFlush(Transform target,Vector3 showPos)
    {
        // This overload always clears isBack, so the particle follows at the front depth of -1005.
        isBack = false;
        if (target != null)
        {
            
            if ((gameObject != null)&&(gameObject.activeSelf))
            {
                
                transform.localEulerAngles = forwardCache * 0f;
                targetObject = target;
                if (targetObject)
                {
                    StartCoroutine(PositionSetting(targetObject, showPos));
                }
            }
            
        }
    }

    protected IEnumerator PositionSetting(Transform target, Vector3 showPos)
    {
        if (gameObject != null)
        {
            // Loops while the target stays active; when it turns inactive the loop ends and
            // ParticleDeActivate lets a subclass react.
            while (target.gameObject.activeSelf)
            {
                if (transform != null && target != null && target.gameObject.activeSelf)
                {
                    if (isBack)
                    {
                        // Only x and y track the target plus the offset, and z is fixed: a target
                        // at (2, 3) with showPos (1, 0) gives (3, 3, 0) with isBack and (3, 3,
                        // -1005) without it.
                        transform.position = rightCache * (target.position.x + showPos.x) + upCache * (target.position.y + showPos.y) + forwardCache * 0f;
                    }
                    else
                    {
                        transform.position = rightCache * (target.position.x + showPos.x) + upCache * (target.position.y + showPos.y) + forwardCache * -1005f;
                    }
                }
                yield return null;
            }
            ParticleDeActivate();
        }
        yield break;
    }
    protected virtual void ParticleDeActivate()
    {

    }
    void OnDestroy()
    {
        OnThisDestroy();
    }
    protected virtual void OnThisDestroy()
    {
        
        // Stops every coroutine on this component, so overrides should call base to keep that
        // behavior.
        StopAllCoroutines();
    }
    protected virtual void AwakeInit()
    {

    }
}
