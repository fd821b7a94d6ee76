/*
 * When an object tagged Player enters this trigger, the scene train's front maximum speed becomes
 * setSpeed.
 */
using UnityEngine;

public class TrainSpeedManage : MonoBehaviour {
	TrainMove _trainMove;
	public int setSpeed = 6;
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
			_trainMove.frontMaxSpeed = setSpeed;
		}
	}
}
