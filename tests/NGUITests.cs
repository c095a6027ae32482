using UnityEngine;
using Xunit;

public class NGUITests
{
    public class FinishCounter : MonoBehaviour
    {
        public int count;
        void Done() { count++; }
    }

    // NGUIHelper's tween starters: each tween starts at its "from", stands at its "to" once its duration has passed
    // (in real time, as NGUI tweens ignore the time scale by default), and then runs onFinished and the old
    // eventReceiver/callWhenFinished once.
    [Fact]
    public void TweenStartersReachTheirTargetsAndReportTheEndOnce()
    {
        PlayerLoop.Reset();
        GameObject go = new GameObject("Popup");
        UISprite sprite = go.AddComponent<UISprite>();
        FinishCounter receiver = go.AddComponent<FinishCounter>();
        TweenAlpha fade = go.AddComponent<TweenAlpha>();
        TweenScale pop = go.AddComponent<TweenScale>();
        TweenRotation spin = go.AddComponent<TweenRotation>();
        TweenPosition slide = go.AddComponent<TweenPosition>();
        int finished = 0;
        fade.eventReceiver = go;
        fade.callWhenFinished = "Done";
        EventDelegate.Add(fade.onFinished, () => finished++);
        EventDelegate.Add(slide.onFinished, () => finished++);
        Time.timeScale = 0f;

        NGUIHelper.SetTweenAlpha(fade, 1f, 0f, 0.5f);
        NGUIHelper.SetTweenScale(pop, Vector3.zero, Vector3.one * 2f, 0.5f);
        NGUIHelper.SetTweenRotate(spin, 0f, 90f, 0.5f);
        NGUIHelper.SetTweenPosition(slide, Vector3.zero, new Vector3(100f, 0f, 0f), 1f);
        Assert.Equal(1f, sprite.alpha);
        Assert.Equal(Vector3.zero, go.transform.localScale);

        PlayerLoop.Run(11, 0.05f);
        Assert.Equal(0f, sprite.alpha);
        Assert.Equal(Vector3.one * 2f, go.transform.localScale);
        Assert.Equal(90f, go.transform.localEulerAngles.z, 2);
        Assert.InRange(go.transform.localPosition.x, 1f, 99f);
        Assert.Equal(1, finished);
        Assert.Equal(1, receiver.count);

        PlayerLoop.Run(12, 0.05f);
        Assert.Equal(new Vector3(100f, 0f, 0f), go.transform.localPosition);
        Assert.Equal(2, finished);
        Assert.Equal(1, receiver.count);
        Time.timeScale = 1f;
    }

    // A tap reaches the handler that NGUIHelper.UIEventListenerChange put on a button, in place of the earlier one.
    [Fact]
    public void TapRunsTheReplacedClickHandler()
    {
        PlayerLoop.Reset();
        GameObject button = new GameObject("OkButton");
        string clicked = "";
        UIEventListener.Get(button).onClick = go => clicked += "old;";
        Singleton<NGUIHelper>.instance.UIEventListenerChange(button, go => clicked += go.name + ";");

        UICamera.Tap(button);
        Assert.Equal("OkButton;", clicked);
    }
}
