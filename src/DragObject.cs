using UnityEngine;

/// <summary>
/// The pull ring's drag: while enabled, its object follows NGUI's drag on y.
/// </summary>
public class DragObject : MonoBehaviour
{
	void OnDrag(Vector2 delta)
	{
		if (!enabled) return;
		Camera cam = Camera.main;
		float dy = cam.ScreenToWorldPoint(delta).y - cam.ScreenToWorldPoint(Vector2.zero).y;
		transform.position += new Vector3(0, dy, 0);
	}
}
