using UnityEngine;
using System;
using System.Collections;

public class MgrTool : MonoBehaviour
{
	public void YieldMethod(float seconds, Action action)
	{
		StartCoroutine(After(seconds, action));
	}

	IEnumerator After(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	/// <summary>
	/// A button's feedback: after delay it rocks left and right and settles.
	/// </summary>
	public void TweenShake(GameObject go, float delay)
	{
		StartCoroutine(Shake(go, delay));
	}

	IEnumerator Shake(GameObject go, float delay)
	{
		yield return new WaitForSeconds(delay);
		float[] angles = { 10, -10, 0 };
		for (int i = 0; i < angles.Length && go != null; i++)
		{
			TweenRotation tween = TweenRotation.Begin(go, 0.08f, Quaternion.Euler(0, 0, angles[i]));
			if (tween.from.z > 180) tween.from.z -= 360;
			tween.to.z = angles[i];
			yield return new WaitForSeconds(0.08f);
		}
	}

	/// <summary>
	/// A press: the object grows to scale in half the time and shrinks back in the other half.
	/// </summary>
	public void TweenPress(GameObject go, float time, float scale)
	{
		StartCoroutine(Press(go, time, scale));
	}

	IEnumerator Press(GameObject go, float time, float scale)
	{
		Vector3 size = go.transform.localScale;
		TweenScale.Begin(go, time * 0.5f, size * scale);
		yield return new WaitForSeconds(time * 0.5f);
		if (go != null) TweenScale.Begin(go, time * 0.5f, size);
	}
}
