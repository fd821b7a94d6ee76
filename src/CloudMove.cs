/*
 * Moves a cloud right at speed and wraps it. With posX 20, reaching x 20 jumps it back to x -20.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {
	public int posX = 20;
	public float speed = 0.3f;
	void Update () {

		if(transform.localPosition.x >= posX){
			transform.localPosition = new Vector3(-posX, transform.localPosition.y, transform.localPosition.z);
		}else{
			transform.localPosition += new Vector3(Time.deltaTime*speed,0,0);
		}
	}
}
