/*
 * Scrolls a credit list upward on its own and lets the user drag it vertically, wrapping it
 * between two local heights. Awake_Init caches the credit root's transform, and Update needs that
 * cache. While no button is held, Update moves the credits up by scrollViewSpeed per second.
 * Pressing the left button pauses this, and holding it moves the credits by the vertical world
 * distance the pointer covered since the last frame. Releasing the button resumes the automatic
 * scroll.
 */
using UnityEngine;

public class UICreditPanel : UIPanelBase
{
    public GameObject creditRoot;
    Transform cachedCreditTransfom;
    bool isTouch;
    Vector3 initMousePos;

    public float scrollViewSpeed = 25;

    protected override void PopupClose(GameObject go)
    {
        base.PopupClose(go);
    }

    void OnEnable()
    {
        this.isTouch = false;
        // This places the panel's own transform. The credit root is moved separately.
        this.transform.localPosition = Vector3.right * 31 + Vector3.up * -320.0f;
    }

    public override void Awake_Init()
    {
        
        base.Awake_Init();
        this.cachedCreditTransfom = this.creditRoot.transform;
    }

    public override void Init()
    {
        base.Init();
    }

    private void Update()
    {
        if (this.isTouch == false)
        {
            // At scrollViewSpeed 25 and 60 frames per second, the credits move about 0.42 world
            // units per frame.
            this.cachedCreditTransfom.position += Vector3.up * (Time.deltaTime * this.scrollViewSpeed);
            this.SetOriginPosition();
        }

        if (Input.GetMouseButtonDown(0))
        {
            isTouch = true;
            this.initMousePos = Input.mousePosition;
            // ScreenToWorldPoint needs a depth. Both drag points use the same depth of 10, so
            // their difference stays consistent.
            this.initMousePos.z = 10.0f;
            this.initMousePos = UIManager.instance.GETCaemra.ScreenToWorldPoint(this.initMousePos);
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 movePos = Input.mousePosition;
            movePos.z = 10.0f;
            movePos = UIManager.instance.GETCaemra.ScreenToWorldPoint(movePos);
            Vector3 moveVec = movePos - this.initMousePos;
            moveVec.z = 0.0f;

            moveVec.x = 0.0f;

            // The start point is sampled again each frame, so each step adds only this frame's
            // movement: a pointer going from y 2.0 to 2.5 moves the credits 0.5.
            this.initMousePos = Input.mousePosition;
            this.initMousePos.z = 10.0f;
            this.initMousePos = UIManager.instance.GETCaemra.ScreenToWorldPoint(this.initMousePos);

            // The credits follow the drag; SetOriginPosition wraps them between the bounds.
            this.cachedCreditTransfom.position = new Vector3(this.cachedCreditTransfom.position.x, this.cachedCreditTransfom.position.y + moveVec.y, this.cachedCreditTransfom.position.z);
            this.SetOriginPosition();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isTouch = false;
        }
    }

    void SetOriginPosition()
    {
        // The bounds are checked in local space, but the credits were moved in world space. Moving
        // past 1400 restarts the credits at -320, and dragging below -320 jumps them to 1400.
        if (this.cachedCreditTransfom.localPosition.y >= 1400)
        {
            this.cachedCreditTransfom.localPosition = Vector3.right * 31 + Vector3.up * -320.0f;
        }
        else if (this.cachedCreditTransfom.localPosition.y <= -320.0f)
        {
            this.cachedCreditTransfom.localPosition = Vector3.right * 31 + Vector3.up * 1400.0f;
        }
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
