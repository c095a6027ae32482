/*
 * On every enable, waits delay seconds and then has the AudioManager singleton play audioClipName
 * five times, 0.2 seconds apart; the coroutine is started by its name.
 */
using UnityEngine;
using System.Collections;

public class ParticleSoundController : MonoBehaviour
{
	public string audioClipName;
	public float  delay;
	
	void OnEnable() 
	{
		StartCoroutine("PlaySound");
	}
	
	
	IEnumerator PlaySound()
	{
        yield return new WaitForSeconds(delay);

        int currentCount = 0;
        int maxCount = 5;
        while (currentCount < maxCount)
        {
            UnitySingleton<AudioManager>.instance.PlaySound(audioClipName, false, 0f);
            yield return new WaitForSeconds(0.2f);
            currentCount++;
        }
	}
}
