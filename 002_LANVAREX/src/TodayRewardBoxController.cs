/*
 * A reward popup that shows a reward text, icon and amount set by the caller, and hides itself
 * three seconds after each time it is enabled. When it is disabled, it refreshes the today quest
 * panel. If AllQuestComplete then reports true, it runs the stored all-clear callback once and
 * drops it.
 */
using UnityEngine;


public class TodayRewardBoxController : UIPanelBase
{
    public System.Action todayQuestCompleteResponse;

    public UILabel rewardInfoLabel;
    public UISprite rewardSprite;
    public UILabel rewardAmount;

    /// <summary>
    /// Overridden with an empty body, so this panel adds no close behaviour of its own;
    /// AutoClosedRewardPanel is what hides it.
    /// </summary>
    protected override void PopupClose(GameObject go)
    {
    }

    /// <summary>
    /// Cancelling any pending call first makes each re-enable restart the three-second countdown
    /// instead of queueing a second close.
    /// </summary>
    private void OnEnable()
    {
        if (IsInvoking("AutoClosedRewardPanel"))
        {
            CancelInvoke("AutoClosedRewardPanel");
        }
        Invoke("AutoClosedRewardPanel", 3f);
    }

    private void OnDisable()
    {
        Singleton<CommandManager>.instance.Excute(UITodayQuestPanel.todayQuestFlush);

        if (UnitySingleton<TodayQuestController>.instance.AllQuestComplete() &&
            todayQuestCompleteResponse != null)
        {
            todayQuestCompleteResponse();
            todayQuestCompleteResponse = null;
        }
    }

    public void SetText(string text)
    {
        rewardInfoLabel.text = text;
    }

    public void SetIcon(string name)
    {
        rewardSprite.spriteName = name;
    }

    public void SetAmount(string amount)
    {
        rewardAmount.text = amount;
    }

    public void SetShowText(bool isAllClear)
    {
        if (isAllClear)
        {
            UnitySingleton<DataManager>.instance.SetText(rewardInfoLabel, 13001447); //All Clear
        }
        else
        {
            UnitySingleton<DataManager>.instance.SetText(rewardInfoLabel, 15000047); //Clear
        }
    }

    /// <summary>
    /// A null argument keeps any callback already stored, so this method cannot clear it. The
    /// callback is cleared only after it runs in OnDisable.
    /// </summary>
    public void SetTodayQuestAllClearAction(System.Action action = null)
    {
        if (action != null)
        {
            todayQuestCompleteResponse = action;
        }
    }

    private void AutoClosedRewardPanel()
    {
        gameObject.SetActive(false);
    }

    public override void Awake_Init()
    {
        isPopUpPanel = true;
        base.Awake_Init();
    }

    public override void Init()
    {
        base.Init();
    }
}
