using UnityEngine;

/// <summary>
/// Makes a sub panel's scale uniform, using the width or the height scale as chosen by
/// screenDirection, then widens the panel's clip region so it keeps covering the same area.
/// </summary>
public class UISubPanelController : MonoBehaviour
{
    public enum ScreenDirection
    {
        horizontal,
        vertical
    }

    public ScreenDirection screenDirection;

    private Transform parent;
    private Transform child;

    private float ScaleSize;            // 스크린의 가로, 세로중 짧은 길이
    private float rateX;                // X축을 늘릴 포지션 값을 구할 비율 (ex. 1280/800 -> scale.x/child.x)
    private float rateY;                // Y축을 늘릴 포지션 값을 구할 비율 (ex. 800/1280 -> scale.y/child.y)

    private UIPanel PanelScript;        // 패널 클리핑 값을 구하기위한 컴포넌트

    private bool isAutoScale = false;   // 매 프레임마다 확장되어있는 소팬넬 사이즈를 늘려주는 명령.

    System.Action response;

    void Start()
    {
        parent = this.transform.parent;
        child = this.transform.GetChild(0);
     
        PanelScript = GetComponent<UIPanel>();

        SetPanel();
    }

    /// <summary>
    /// A null callback leaves any callback already stored in place; a stored callback runs once at
    /// the end of SetPanel and is then cleared.
    /// </summary>
    public void ExternalSetPanel(System.Action callBack)
    {
        if (callBack != null)
        {
            response = callBack;
        }

        parent = this.transform.parent;
        child = this.transform.GetChild(0);

        PanelScript = GetComponent<UIPanel>();

        SetPanel();
    }

    public void ExternalSetPanelOne()
    {
        isAutoScale = true;
    }

    /// <summary>
    /// 서브 패널을 확장해주는 역활
    /// </summary>
    void SetPanel()
    {
        // 패널을 부모에서 잠시 분리시켜준다.
        this.transform.parent = null;
        // 이하를 패널과 같이 분리시켜준다.
        child.parent = null;

        // 스크린 방향일 경우.
        if (screenDirection == ScreenDirection.vertical)
        {
            // Vertical: the y scale becomes the uniform scale, and the clip width grows by y/x.
            // For example, x=0.5 and y=1 gives rateX=2.
            ScaleSize = this.transform.localScale.y;
            rateX = ScaleSize / this.transform.localScale.x;
            rateY = 1;
        }
        // 정상적인 스크린(hor);
        else if (screenDirection == ScreenDirection.horizontal)
        {
            // Horizontal: the x scale becomes the uniform scale, and the clip height grows by x/y.
            ScaleSize = this.transform.localScale.x;
            rateX = 1;
            rateY = ScaleSize/this.transform.localScale.y;
        }

        // 패널 스케일 값을 변경해준다.
        this.transform.localScale = new Vector4(ScaleSize, ScaleSize, ScaleSize, ScaleSize);
        // 패널을 다시 부모쪽으로 보내준다.
        this.transform.parent = parent;
        // 이하를 패널로 다시 넣어준다.
        child.parent = this.transform;
        // 패널 클리핑을 변경해 잘못된 부분을 고쳐준다.
        PanelScript.baseClipRegion = new Vector4(PanelScript.baseClipRegion.x, PanelScript.baseClipRegion.y, PanelScript.baseClipRegion.z * rateX, PanelScript.baseClipRegion.w * rateY);

        // The callback runs only after the scale and clipping are applied.
        if (response != null)
        {
            response();
            response = null;
        }
    }

    void Update()
    {
        if (isAutoScale)
        {
            // Once ExternalSetPanelOne has been called, the scale is forced back to one on every
            // frame, which overrides the scale SetPanel applied.
            this.transform.localScale = Vector3.one;
        }
    }

    void OnDestroy()
    {
        isAutoScale = false;
    }
}
