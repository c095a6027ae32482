/*
 * Arms a collision check on the upgrade result card through GETIsCollision. On the first trigger
 * hit, it slows time to 0.65 and runs the upgrade panel's command with a callback, which triggers
 * the collision effect. Update then waits for the card's local x to reach -50 or less. At that
 * point it restores normal time and runs the command without a callback, which ends the move.
 */
using UnityEngine;

public class UIFinalCardController : MonoBehaviour {

    bool isCollision;
    bool isPosition;
    public bool GETIsCollision
    {
        set
        {
            isCollision = value;
        }
    }

    void OnEnable()
    {
        // Enabling the card disarms both stages, so a new run must be armed again.
        isCollision = false;
        isPosition = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(isCollision)
        {
            Time.timeScale = 0.65f;
            Singleton<CommandManager>.instance.Excute(UICardUpgradePanel.upgradePanelAlphaComplete, CollisionComplete);
            isCollision = false;
            isPosition = true;
        }
    }

    /// <summary>
    /// 카드 충돌이 일어났을 경우 아래 시점에서 충돌 이펙트 발동.
    /// </summary>
    private void CollisionComplete()
    {
    }

    /// <summary>
    /// 연출의 끝.
    /// </summary>
    public void CompleteITweenMove()
    {
        Singleton<CommandManager>.instance.Excute(UICardUpgradePanel.upgradePanelAlphaComplete);
    }

    void Update()
    {
        if (isPosition)
        {
            // For example, a card at local x = -60 passes this check, while one at -40 keeps
            // waiting.
            if (transform.localPosition.x <= -50)
            {
                Time.timeScale = 1.0f;
                CompleteITweenMove();

                isPosition = false;
            }
        }
    }
}
