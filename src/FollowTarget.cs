/*
 * Each LateUpdate, which runs after other scripts have moved the target, snaps this object to the
 * target's position plus deviation while keeping its own z. It then clamps x and y to the scene
 * borders.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour 
{
	public Transform target;
	public bool isFollow=true;
	public Vector2 deviation;
	/// <summary>
	/// x is the minimum and y is the maximum allowed world x.
	/// </summary>
	public Vector2 horizontalBorderForScene;
	/// <summary>
	/// The order is reversed here: x is the maximum and y is the minimum allowed world y.
	/// </summary>
	public Vector2 verticalBorderForScene;
	public bool isHorizontalBorder=true;
	public bool isVerticalBorder=true;
	
	void LateUpdate () 
	{
		if(isFollow)
		{
			if(target != null)
			{
				transform.position = new Vector3(target.position.x +deviation.x, target.position.y +deviation.y, transform.position.z);
			}
		}

		// Clamping runs even when isFollow is false or target is null; with borders (-5, 20), an x
		// of -7 becomes -5.
		if(isHorizontalBorder)
		{
			if(transform.position.x <= horizontalBorderForScene.x )
			{
				transform.position = new Vector3( horizontalBorderForScene.x , transform.position.y, transform.position.z);
			}
			
			if(transform.position.x >= horizontalBorderForScene.y )
			{
				transform.position = new Vector3(horizontalBorderForScene.y, transform.position.y, transform.position.z);
			}
		}
		
		if(isVerticalBorder)
		{
			if(transform.position.y >= verticalBorderForScene.x)
			{
				transform.position = new Vector3(transform.position.x, verticalBorderForScene.x, transform.position.z);
			}
			
			if(transform.position.y <= verticalBorderForScene.y)
			{
				transform.position = new Vector3(transform.position.x, verticalBorderForScene.y, transform.position.z);
			}
		}
	}
}
