using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANVAREX;

/// <summary>
/// Music and sounds. The music plays on bgmSoundObj at the BGM volume; each sound gets a source
/// of its own (a stopped one is reused) at the SFXVOICE volume. UIOptionPanel sets both volumes.
/// In-game sounds can be switched off, and the title/opening music ships with the app.
/// </summary>
public class AudioManager : UnitySingleton<AudioManager>
{
	public enum PlayBGMType
	{
		OPENING,
		TITLE
	}

	public AudioSource bgmSoundObj;
	public List<AudioSource> souundObjectList = new List<AudioSource>();
	public float fadeOutTime = 1f;

	bool isInGameSoundOff = false;
	string loopBGMName;

	AudioSource BGMSource
	{
		get
		{
			if (bgmSoundObj == null)
			{
				bgmSoundObj = ((Component)this).gameObject.AddComponent<AudioSource>();
			}
			return bgmSoundObj;
		}
	}

	public void AudioManagerInitialize(System.Action initComplete)
	{
		BGMSource.volume = CustomPlayerPrefs.GetFloatData(DataKey.BGM);
		if (initComplete != null)
		{
			initComplete();
		}
	}

	#region Sound
	public void PlaySound(string soundName, bool isLoop = false, float delay = 0)
	{
		if (isInGameSoundOff)
		{
			return;
		}
		AudioSource source = souundObjectList.Find(s => s != null && !s.isPlaying);
		if (source == null)
		{
			source = ((Component)this).gameObject.AddComponent<AudioSource>();
			souundObjectList.Add(source);
		}
		source.clip = Resources.Load(SoundResourcesPath.SFXPath + soundName) as AudioClip;
		source.loop = isLoop;
		source.volume = CustomPlayerPrefs.GetFloatData(DataKey.SFXVOICE);
		// The delay of Play(ulong) is counted in samples of a 44.1 kHz clock.
		source.Play((ulong)(delay * 44100));
	}

	public void StopSound(string soundName)
	{
		foreach (AudioSource source in souundObjectList)
		{
			if (source != null && source.clip != null && source.clip.name.EndsWith(soundName))
			{
				source.Stop();
			}
		}
	}

	public bool IsPlaying(string soundName)
	{
		return souundObjectList.Exists(s => s != null && s.isPlaying && s.clip != null && s.clip.name.EndsWith(soundName));
	}

	public void AllStopSound()
	{
		foreach (AudioSource source in souundObjectList)
		{
			if (source != null)
			{
				source.Stop();
			}
		}
	}

	public void InGameSoundOff()
	{
		isInGameSoundOff = true;
		AllStopSound();
	}

	public void InGameSoundOn()
	{
		isInGameSoundOff = false;
	}
	#endregion

	#region BGM
	/// <summary>
	/// Plays introName; with a loopName the loop track follows once the intro ends, otherwise the
	/// intro itself loops when isLoop is set.
	/// </summary>
	public void PlayBGM(string introName, string loopName = null, bool isLoop = true)
	{
		StopAllCoroutines();
		loopBGMName = loopName;
		PlayBGMClip(Resources.Load(SoundResourcesPath.BGMPath + introName) as AudioClip, loopName == null && isLoop);
		if (loopName != null)
		{
			StartCoroutine("PlayLoopBGM");
		}
	}

	IEnumerator PlayLoopBGM()
	{
		while (BGMSource.isPlaying)
		{
			yield return null;
		}
		PlayBGMClip(Resources.Load(SoundResourcesPath.BGMPath + loopBGMName) as AudioClip, true);
	}

	void PlayBGMClip(AudioClip clip, bool isLoop)
	{
		BGMSource.Stop();
		BGMSource.clip = clip;
		BGMSource.loop = isLoop;
		BGMSource.volume = CustomPlayerPrefs.GetFloatData(DataKey.BGM);
		BGMSource.Play();
	}

	public void StopBGM()
	{
		StopAllCoroutines();
		BGMSource.Stop();
	}

	public void StopSoundBgmFadeOut()
	{
		StopAllCoroutines();
		StartCoroutine("BGMFadeOut");
	}

	IEnumerator BGMFadeOut()
	{
		float startVolume = BGMSource.volume;
		for (float time = 0; time < fadeOutTime; time += RealTime.deltaTime)
		{
			BGMSource.volume = startVolume * (1 - time / fadeOutTime);
			yield return null;
		}
		BGMSource.Stop();
	}

	/// <summary>
	/// The title and opening music, loaded from the app's own resources (not an asset bundle).
	/// </summary>
	public void PlayNoAssetBundleBGM(PlayBGMType type, bool isLoop)
	{
		StopAllCoroutines();
		PlayBGMClip(Resources.Load(SoundResourcesPath.BGMPath + (type == PlayBGMType.OPENING ? "Opening" : "Title")) as AudioClip, isLoop);
	}

	public void StopNoAssetBundleBGM()
	{
		StopBGM();
	}
	#endregion
}
