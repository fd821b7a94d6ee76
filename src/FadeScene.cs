using UnityEngine;
using System;

/// <summary>
/// The screen fade: cover is 1 while the screen is dark and 0 while the scene shows.
/// </summary>
public class FadeScene : MonoBehaviour
{
	public const float fadeTime = 0.3f;
	public float cover;
	float target;
	Action onDark;

	public static void FadeIn()
	{
		App.Get<FadeScene>().target = 0;
	}

	public static void FadeOut(Action onDark)
	{
		FadeScene fade = App.Get<FadeScene>();
		fade.target = 1;
		fade.onDark = onDark;
	}

	void Update()
	{
		cover = Mathf.MoveTowards(cover, target, Time.deltaTime / fadeTime);
		if (cover == 1 && onDark != null)
		{
			Action done = onDark;
			onDark = null;
			done();
		}
	}
}
