/*
 * Flickers the light: two sines in [-2,2], scaled to [0,1], give an intensity between 1.5 and
 * 1.85.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour
{
    void Update()
    {
        float noise = Mathf.Sin(this.transform.position.x + (15.58213f * Time.time)) +
            Mathf.Sin(this.transform.position.y + (6.4624f * Time.time));
        noise *= 0.25f;
        noise += 0.5f;
        this.light.intensity = 1.5f + (0.35f * noise);
    } 
}
