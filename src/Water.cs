using UnityEngine;

/// <summary>
/// A Soil or Water area; _Color is the colour it tints the filth with.
/// </summary>
public class Water : MonoBehaviour
{
	public Color _Color = Color.white;
}
