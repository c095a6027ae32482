// Stand-in for iTween (tween library): MoveTo moves an object to a position or along a path (a curve through its nodes)
// over "time" seconds, or at "speed" units a second, after "delay", with an ease, in world or local space ("islocal"),
// then sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" (the moved object by default) and removes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// This holds only five of iTween's ease types. An "easetype" string that names any other type
    /// makes the Enum.Parse in MoveTo throw.
    /// </summary>
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, linear }

    Vector3[] points;
    float time = 1f, delay, elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    bool isLocal;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>
    /// This reads only the keys below. Other keys that iTween's MoveTo takes, such as "x", "y",
    /// "z", "looptype" or "orienttopath", have no effect here.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        Vector3 from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        List<Vector3> nodes = new List<Vector3> { from };
        if (args["path"] is Vector3[]) nodes.AddRange((Vector3[])args["path"]);
        else if (args["path"] is Transform[]) foreach (Transform t in (Transform[])args["path"]) nodes.Add(tween.isLocal ? t.localPosition : t.position);
        else if (args["position"] is Vector3) nodes.Add((Vector3)args["position"]);
        else if (args["position"] is Transform) nodes.Add(tween.isLocal ? ((Transform)args["position"]).localPosition : ((Transform)args["position"]).position);
        tween.points = nodes.ToArray();
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("speed")) tween.time = tween.PathLength() / Convert.ToSingle(args["speed"]);
        if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args["easetype"] is EaseType) tween.easeType = (EaseType)args["easetype"];
        else if (args["easetype"] is string) tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.onCompleteParams = args["oncompleteparams"];
    }

    void Update()
    {
        if (points == null) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Vector3 at = PointAt(Ease(t));
        if (isLocal) transform.localPosition = at; else transform.position = at;
        if (t < 1f) return;
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
        {
            if (onCompleteParams != null) onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
            else onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            default: return t;
        }
    }

    // A Catmull-Rom curve through the points, each span taking an equal share of t.
    Vector3 PointAt(float t)
    {
        int spans = points.Length - 1;
        if (spans < 1) return points[0];
        int i = Math.Min((int)(t * spans), spans - 1);
        float u = t * spans - i;
        Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, spans)];
        return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    float PathLength()
    {
        float length = 0f;
        Vector3 last = PointAt(0f);
        for (int s = 1; s <= 20 * points.Length; s++)
        {
            Vector3 next = PointAt(s / (20f * points.Length));
            length += Vector3.Distance(last, next);
            last = next;
        }
        return length;
    }
}
