using UnityEngine;

/// <summary>
/// Base of every NGUI panel that UIManager shows. Awake_Init runs at Awake and Init at Start (after
/// the caller of ShowPanel has set the panel up). A popup panel (isPopUpPanel set before
/// base.Awake_Init) gets a dark background if its prefab has none; a tap on the background (the
/// prefab's or that one) closes the panel through PopupClose unless a panel event is playing.
/// AnimationEndSuccess ends the panel.
/// </summary>
public class UIPanelBase : MonoBehaviour
{
    /// <summary>True: UIManager.HideAllPanel drops the panel from its tracking.</summary>
    public bool bAllHide = true;
    public GameObject popUpBlackTexture;

    protected bool isPopUpPanel = false;
    protected bool isPanelEventPlaying = false;

    protected float baseBgAlpha
    {
        get { return popUpBlackTexture != null && popUpBlackTexture.GetComponent<UITexture>() != null ? popUpBlackTexture.GetComponent<UITexture>().alpha : 0f; }
        set { SetBG(value, -1); }
    }

    void Awake()
    {
        Awake_Init();
    }

    void Start()
    {
        Init();
    }

    public virtual void Awake_Init()
    {
        if (isPopUpPanel)
            SetBG(0.6f, -1);
        if (popUpBlackTexture != null)
            UIEventListener.Get(popUpBlackTexture).onClick = PopupClose;
    }

    public virtual void Init()
    {
        isPanelEventPlaying = false;
    }

    /// <summary>
    /// The screen-covering black background behind the panel (made on first use), at the given
    /// alpha and depth.
    /// </summary>
    protected GameObject SetBG(float alpha, int depth)
    {
        if (popUpBlackTexture == null)
        {
            popUpBlackTexture = new GameObject("PopUpBlackTexture");
            popUpBlackTexture.layer = gameObject.layer;
            popUpBlackTexture.transform.parent = transform;
            popUpBlackTexture.transform.localPosition = Vector3.zero;
            popUpBlackTexture.transform.localScale = Vector3.one;
        }
        UITexture texture = popUpBlackTexture.GetComponent<UITexture>();
        if (texture == null)
        {
            texture = popUpBlackTexture.AddComponent<UITexture>();
            texture.color = Color.black;
            texture.width = 4096;
            texture.height = 4096;
            popUpBlackTexture.AddComponent<BoxCollider>().size = new Vector3(4096f, 4096f, 1f);
        }
        texture.alpha = alpha;
        texture.depth = depth;
        return popUpBlackTexture;
    }

    protected virtual void PopupClose(GameObject go)
    {
        if (!isPanelEventPlaying)
            AnimationEndSuccess();
    }

    public virtual void PanelEventStart()
    {
        isPanelEventPlaying = true;
    }

    public virtual void PanelEventStop()
    {
        isPanelEventPlaying = false;
    }

    /// <summary>
    /// The panel's closing is done: it is destroyed.
    /// </summary>
    public virtual void AnimationEndSuccess()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Unloads the assets nothing uses any more.
    /// </summary>
    protected void MomoryReset()
    {
        Resources.UnloadUnusedAssets();
    }

    public virtual void OnDestroy()
    {
        MomoryReset();
    }
}
