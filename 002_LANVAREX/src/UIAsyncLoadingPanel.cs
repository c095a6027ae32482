/*
 * Loading panel whose progress bar is zeroed in Awake_Init, then advanced by increments or set
 * straight to full.
 */
using UnityEngine;

public class UIAsyncLoadingPanel : UIPanelBase
{
    public UIProgressBar progressBar;

    public override void Awake_Init()
    {
        base.Awake_Init();

        progressBar.value = 0f;
    }

    public override void Init()
    {
        base.Init();
    }

    // 프로그래스바 수치 조정
    public void progressBarValueRefresh( float value )
    {
        // Adds to the current value instead of replacing it, so four calls of 0.25 from zero reach
        // 1.
        progressBar.value += value;
    }

    // 프로그래스바 수치 조정
    public void progressBar100Refresh()
    {
        progressBar.value = 1f;
    }
}
