using UnityEngine;
using System.Collections;

/// <summary>
/// Loads levels after a delay, stopping the looping sounds of the scene left. Fade types fade out
/// first and fade in after, except LoadingCacheStreamFadeInAsync, whose scene fades itself in;
/// streaming, loading screens and caching all come down to one synchronous load here.
/// </summary>
public class MgrLevel : MonoBehaviour
{
	public void Load(string level, float delay, LoadType type)
	{
		StartCoroutine(LoadAfter(level, delay, type));
	}

	IEnumerator LoadAfter(string level, float delay, LoadType type)
	{
		yield return new WaitForSeconds(delay);
		bool fade = type.ToString().Contains("Fade");
		if (fade)
		{
			bool dark = false;
			FadeScene.FadeOut(() => dark = true);
			while (!dark) yield return null;
		}
		App.MgrAudio.StopLoops();
		Application.LoadLevel(level);
		if (fade && type != LoadType.LoadingCacheStreamFadeInAsync)
		{
			FadeScene.FadeIn();
		}
	}
}
