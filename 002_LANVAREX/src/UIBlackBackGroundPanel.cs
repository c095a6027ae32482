/*
 * Panel holding a black texture, which the booster panel gives a large collider to absorb clicks
 * while an ad plays.
 */
using UnityEngine;

public class UIBlackBackGroundPanel : UIPanelBase
{
    public UITexture blackTexture;

    public override void Awake_Init()
    {
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
