/*
 * While a TrainBox is inside this trigger, the train is stopped and cannot back up. On exit
 * backing is allowed again, and this uses the _trainMove found on enter.
 */
using UnityEngine;

public class OriginStation : MonoBehaviour {
	TrainMove _trainMove;
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "TrainBox"){
			_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove> ();
			_trainMove.canBack = false;
			_trainMove.stopMove = true;
		}

	}

	void OnTriggerExit2D(Collider2D col){
		if (col.tag == "TrainBox")
			_trainMove.canBack = true;
	}
}
