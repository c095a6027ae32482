// Stand-in for HUDText (NGUI HUD Text add-on): floating texts over a unit. Each Add shows an entry, which stays for its time,
// then fades out and is dropped; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    class Entry
    {
        public string text;
        public Color color, effectColor, gradientColor;
        public float stay, age, alpha = 1f;
    }

    const float FadeTime = 1f;
    readonly List<Entry> entries = new List<Entry>();

    // A number shows with its sign (zero adds nothing); anything else shows as its text.
    public void Add(object obj, Color c, float stayDuration, Color effectColor, Color gradientColor)
    {
        if (!enabled || obj == null) return;
        string text;
        if (obj is int || obj is float || obj is double || obj is long)
        {
            double value = System.Convert.ToDouble(obj);
            if (value == 0) return;
            text = value > 0 ? "+" + obj : obj.ToString();
        }
        else text = obj.ToString();
        entries.Add(new Entry { text = text, color = c, stay = stayDuration, effectColor = effectColor, gradientColor = gradientColor });
    }

    void Update()
    {
        for (int i = entries.Count - 1; i >= 0; i--)
        {
            Entry e = entries[i];
            e.age += Time.deltaTime;
            e.alpha = Mathf.Clamp01(1f - (e.age - e.stay) / FadeTime);
            if (e.alpha <= 0f) entries.RemoveAt(i);
        }
    }
}
