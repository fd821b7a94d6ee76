using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One source per sound name; a looping sound that is already playing goes on as it is.
/// </summary>
public class MgrAudio : MonoBehaviour
{
	readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
	AudioSource multSource;

	public AudioSource Play(string name, bool loop = false, float volume = 1, float pitch = 1)
	{
		AudioSource source;
		if (!sources.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>("Audio/" + name);
			sources[name] = source;
		}
		if (loop && source.loop && source.isPlaying)
		{
			return source;
		}
		source.loop = loop;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		return source;
	}

	/// <summary>
	/// Plays over whatever plays, the same sound included.
	/// </summary>
	public void MultPlay(string name, float volume = 1, float pitch = 1)
	{
		if (multSource == null)
		{
			multSource = gameObject.AddComponent<AudioSource>();
		}
		multSource.pitch = pitch;
		multSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + name), volume);
	}

	/// <summary>
	/// Stops every looping sound; one-shot sounds finish.
	/// </summary>
	public void StopLoops()
	{
		foreach (AudioSource source in sources.Values)
		{
			if (source.loop) source.Stop();
		}
	}

	public void Stop(string name)
	{
		AudioSource source;
		if (sources.TryGetValue(name, out source))
		{
			source.Stop();
		}
	}
}
