/*
 * Places the object at fromPosition on start, then tweens its position to toPosition or back over
 * moveTime.
 */
using UnityEngine;

public class BodyMove : MonoBehaviour {
	public Vector2 fromPosition;
	public Vector2 toPosition;
	public float moveTime = 2f;
	
	// Use this for initialization
	void Start () {
		transform.localPosition = fromPosition;
	}
	
	public void MovePlayForward(){
		TweenPosition.Begin(gameObject,moveTime,toPosition);
	}
	
	public void MovePlayReverse(){
		TweenPosition.Begin(gameObject,moveTime,fromPosition);
	}
}
