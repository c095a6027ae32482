using UnityEngine;

/// <summary>
/// Sets the volume of the sounds under its object (sent by name with the SFX volume).
/// </summary>
public class SoundController : MonoBehaviour
{
	void MusicVolumeControll(float volume)
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
		{
			source.volume = volume;
		}
	}
}
