using UnityEngine;
using System.Collections;

/// <summary>
/// The game's music player. One object kept across levels plays its clips through its AudioSource;
/// clip 0 is the game's theme, set on the component in the level.
/// </summary>
public class GameSong : MonoBehaviour
{
	static GameSong instance = null;
	
	/// <summary>
	/// Seconds FadeOutAll takes to bring the volume down to silence.
	/// </summary>
	const float fadeTime = 2f;
	
	public System.Collections.Generic.List<AudioClip> clips = new System.Collections.Generic.List<AudioClip>();
	
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Clearing the static reference makes the static calls do nothing after destruction.
	/// </summary>
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	/// <summary>
	/// Registers the clip once and returns its index for PlaySound; a clip already there keeps its
	/// index. Returns -1 when no player exists or the clip is null.
	/// </summary>
	public static int AddClip(AudioClip clip)
	{
		if (instance == null || clip == null)
		{
			return -1;
		}
		
		int index = instance.clips.IndexOf(clip);
		if (index < 0)
		{
			instance.clips.Add(clip);
			index = instance.clips.Count - 1;
		}
		return index;
	}
	
	/// <summary>
	/// Plays the clip at index in place of what was playing, at full volume; a fade in progress is
	/// stopped. An index out of range is ignored.
	/// </summary>
	public static void PlaySound(int index)
	{
		if (instance == null || index < 0 || index >= instance.clips.Count)
		{
			return;
		}
		AudioSource source = instance.audio;
		instance.StopAllCoroutines();
		source.volume = 1;
		source.Stop();
		source.clip = instance.clips[index];
		source.Play();
	}
	
	/// <summary>
	/// Fades what plays down to silence over fadeTime seconds, then stops it.
	/// </summary>
	public static void FadeOutAll()
	{
		if (instance == null)
		{
			return;
		}
		
		instance.StopAllCoroutines();
		instance.StartCoroutine(instance.FadeOut());
	}
	
	IEnumerator FadeOut()
	{
		AudioSource source = audio;
		float startVolume = source.volume;
		float time = 0;
		while (time < fadeTime)
		{
			yield return null;
			time += Time.deltaTime;
			source.volume = Mathf.Lerp(startVolume, 0, time / fadeTime);
		}
		source.Stop();
	}
}
