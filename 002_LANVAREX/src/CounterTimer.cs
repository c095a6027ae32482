/*
 * Shows a whole-second countdown on a tk2dTextMesh and, once it runs out, sends the
 * CounterEndEvent message to this object or to its parent. StartTimer finds or spawns the text
 * mesh, resets currentCounterTime and restarts CounterStartPosCheck. That coroutine waits frame by
 * frame until the object's x is at or below setDistance, then starts CountDown. CountDown shows
 * the count and lowers it once per half second, starting itself anew after each wait.
 */
using UnityEngine;
using System.Collections;

public class CounterTimer : MonoBehaviour
{
    public string CounterEndEvent = "BombManTimeOverEvent"; // 카운터가 끝났을때 호출해줄 외부 이벤트.

    public float setDistance = 3.0f; // 캐릭터의 중앙 위치를 기준으로 시간초가 나와야할 길이.
    public float counterTime = 5.0f; // 카운터 시간 셋팅.(수정하면 바로 적용된다.)

    private float currentCounterTime; // 현재 남아있는 카운터 타임.
    public bool isParentCall = true;  // 부모 스크립트일때 CallParent, 자신의 스크립트일때 CallFunction.
    private tk2dTextMesh textMesh;

    public tk2dTextMesh GETTextMesh { get { return textMesh; } }

    void Awake()
    {
        textMesh = GetComponent<tk2dTextMesh>();

        if (textMesh == null)
        {
            textMesh = GetComponentInChildren<tk2dTextMesh>();
        }
    }

    /* 카운팅을 시작.*/
    public void StartTimer()
    {
        // counter는 자신이 생성하도록 한다. => 폭탄에서 생성하고 붙여준다.
        if (textMesh == null)
        {
            GameObject counter = UnitySingleton<EffectManager>.instance.ShowEffect("Public_Count",
                                                    transform.position,
                                                    1.0f);
            if (counter != null)
            {
                textMesh = counter.GetComponent<tk2dTextMesh>();
                // Parenting the spawned counter to this object makes the number follow it as it
                // moves.
                textMesh.transform.parent = transform;
                textMesh.text = Mathf.FloorToInt(counterTime).ToString();
            }
        }
        else
        {
            textMesh.text = Mathf.FloorToInt(counterTime).ToString();
        }
        currentCounterTime = counterTime;
        // The coroutines are started by name, so they can only be stopped by name; stopping both
        // keeps a repeated StartTimer from running two countdowns on one text.
        StopCoroutine("CounterStartPosCheck");
        StopCoroutine("CountDown");

        StartCoroutine("CounterStartPosCheck"); // 자신(폭탄)이 중앙 위치에 도달할떄 까지 검사후 카운팅.
    }

    IEnumerator CounterStartPosCheck()
    {
        // For example, with setDistance 3 an object at x 8 keeps waiting until its x drops to 3 or
        // less.
        while (transform.position.x > setDistance)
        {
            yield return null;
        }

        if (textMesh)
        {
            // The text object may have been hidden, so it is switched back on before counting
            // shows on it.
            if (!textMesh.gameObject.activeSelf)
            {
                textMesh.gameObject.SetActive(true);
            }
            textMesh.text = Mathf.FloorToInt(counterTime).ToString();
        }
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        // The limit is -1 so that 0 is still shown: with counterTime 5 the text reads 5, 4, 3, 2,
        // 1, 0 at half-second steps, and the event fires on the seventh pass, about three seconds
        // after counting starts.
        if (currentCounterTime <= -1.0f)
        {
            if (textMesh)
            {
                textMesh.text = string.Empty;
            }

            if (!UtilManager.StringNullCheck(CounterEndEvent))
            {
                // isParentCall picks the target: true sends the event through the parent, false
                // through this object.
                if (isParentCall)
                {
                    UtilManager.CallParentFunctionFromTarget(gameObject, CounterEndEvent);
                }
                else
                {
                    UtilManager.CallFunctionFromTarget(gameObject, CounterEndEvent);
                }
            }

            currentCounterTime = counterTime;
            StopCoroutine("CountDown");
        }
        else
        {
            if (textMesh)
            {
                textMesh.text = Mathf.FloorToInt(currentCounterTime).ToString();
            }
            currentCounterTime--;

        }
        yield return new WaitForSeconds(0.5f);

        StartCoroutine("CountDown");
    }
}
