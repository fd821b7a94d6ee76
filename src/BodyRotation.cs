/*
 * Tweens the z rotation to toAngle, or back to fromAngle, over rotationTime.
 */
using UnityEngine;

public class BodyRotation : MonoBehaviour {
	public float fromAngle = 0;
	public float toAngle = 180f;
	public float rotationTime = 1f;

	public void RotationPlay(){
		TweenRotation.Begin(gameObject,rotationTime,Quaternion.Euler(0,0,toAngle));
	}

	public void RotationRevert(){
		TweenRotation.Begin(gameObject,rotationTime,Quaternion.Euler(0,0,fromAngle));
	}
}
