/*
 * Plays a pop-in animation for this object, then for its words box, and finally opens the tutorial
 * panel's popup for the latest played text id. Each scale step is a coroutine whose completion
 * callback starts the next one: grow to 1.2, settle to 1, show and grow the words box, settle it,
 * then wait 0.2 s. If the text is empty or contains 0 or blank, the animation is skipped and the
 * popup opens at once.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutorialITweenController : MonoBehaviour
{
    public GameObject wordsBox;
    public GameObject words;
    private int latestPlayID;

    public void TweenScaleStart(bool forward, Transform target, float beginScale, float endScale, System.Action response = null)
    {
        StartCoroutine(TweenScaleEvent(forward, target, beginScale, endScale, response)); 
    }

    /// <summary>
    /// Sets x and y to the same scale and leaves z at 0. It then steps 0.075 per frame until it
    /// passes endScale. Going from 0.5 to 1.2 takes 10 frames and ends at 1.25. Going from 1.2 to 1
    /// takes 3 frames and ends at 0.975.
    /// </summary>
    private IEnumerator TweenScaleEvent(bool forward, Transform target, float beginScale, float endScale, System.Action response = null)
    {
        if (target == null)
        {
            yield break;
        }

        // Starting from beginScale snaps the target back to that value, so any overshoot from the
        // previous step is dropped.
        float scale = beginScale;
        target.transform.localScale = Vector3.right * scale +
                                      Vector3.up * scale;

        if (forward == true)
        {
            while (target.transform.localScale.x < endScale)
            {
                scale = scale + 0.075f;
                target.transform.localScale = Vector3.right * scale +
                                              Vector3.up * scale;
                yield return null;
            }
        }
        else
        {
            while (target.transform.localScale.x > endScale)
            {
                scale = scale - 0.075f;
                target.transform.localScale = Vector3.right * scale +
                                              Vector3.up * scale;
                yield return null;
            }
        }
        
        if (response != null)
        {
            response();
            response = null;
        }

        yield break;
    }

	// Use this for initialization
	void Start () 
    {
        latestPlayID = UnitySingleton<TutorialSavePointController>.instance.GetSavePointInt(LANVAREX.TutorialKey.TutorialLatestPlayTextID);
        string text = UnitySingleton<DataManager>.instance.GetTutorialText(latestPlayID);

        if (UtilManager.StringNullCheck(text) == true || text.Contains("0")
            || text.Contains("blank"))
        {
            this.gameObject.SetActive(false);
            Singleton<LobbyController>.instance.GETTutorialPanel.ShowChosunPopup(latestPlayID);  
            Singleton<LobbyController>.instance.GETTutorialPanel.ChosunScaleComplete();
            return;
        }

        TweenScaleStart(true, this.transform, 0.5f, 1.2f, TweenScaleFrontEventComplete);
	}

	public void TweenScaleFrontEventComplete()
    {
        TweenScaleStart(false, this.transform, 1.2f, 1f, WordBoxTweenScaleFrontComplete);
    }

    public void WordBoxTweenScaleFrontComplete()
    {        
        wordsBox.SetActive(true);
        TweenScaleStart(true, wordsBox.transform, 0.5f, 1.2f, WordBoxTweenScaleReverseComplete);
    }

    public void WordBoxTweenScaleReverseComplete()
    {
        TweenScaleStart(false, wordsBox.transform, 1.2f, 1f, TweenComplete);
    }

    public void TweenComplete()
    {        
        // Short pause after the last tween before the popup appears.
        Invoke("DelayShowWord", 0.2f);
    }

    void DelayShowWord()
    {
        Singleton<LobbyController>.instance.GETTutorialPanel.ShowChosunPopup(latestPlayID);
        Singleton<LobbyController>.instance.GETTutorialPanel.ChosunScaleComplete();
    }
}
