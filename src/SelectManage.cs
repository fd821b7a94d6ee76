/*
 * Train-selection screen that works on four parallel slots, where train i pairs with stop trigger
 * i, click trigger i and level E_0(i+1). The trains drive in at trainSpeed and stop at their stop
 * triggers. Clicking one sends it on faster, records its level and disables further clicks. When a
 * Player reaches changeSceneTrigger, the recorded level loads.
 */
using UnityEngine;

public class SelectManage : MonoBehaviour {

	public SelectTrainMove[] _trainMove;
	public GameObject[] stopTrigger;
	public GameObject[] clickTrigger;
	public GameObject changeSceneTrigger;

	private int selectSceneNum;
	string sceneName;
	int randomNum;
	float trainSpeed=3.5f;
	void Start ()
	{
		// The integer range excludes 4, so one of four background loops plays.
		randomNum=Random.Range(0,4);
		switch(randomNum){
		case 0:
			App.MgrAudio.Play("sohappy_loop1", true);
			break;
		case 1:
			App.MgrAudio.Play("sohappy_loop2", true);
			break;
		case 2:
			App.MgrAudio.Play("sohappy_loop3", true);
			break;
		case 3:
			App.MgrAudio.Play("sohappy_loop4", true);
			break;
		}

		// Fixed at 4, so _trainMove, stopTrigger and clickTrigger each need four entries.
		for (int i=0; i<4; i++) {
			
			_trainMove [i].pcControlSpeed = trainSpeed;
			_trainMove [i].pcMove=true;
		}
		TrainStopTriggerEvent ();
		ChangeSceneTriggerEvent ();
		OnClickTrainTriggerEvent ();
	}

	void TrainStopTriggerEvent ()
	{
		Collider2DEvent.Get (stopTrigger [0]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				TrainStop (0);
			}
		};
		Collider2DEvent.Get (stopTrigger [1]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				TrainStop (1);
			}	
		};
		Collider2DEvent.Get (stopTrigger [2]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				TrainStop (2);
			}
		};
		Collider2DEvent.Get (stopTrigger [3]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				TrainStop (3);
			}
		};

	}

	void ChangeSceneTriggerEvent ()
	{
		Collider2DEvent.Get (changeSceneTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				// Loads the level set by the last click.
				App.MgrLevel.Load(sceneName, 0.0f, LoadType.LoadingFadeAsync);
			}
		};
	}
	
	void OnClickTrainTriggerEvent ()
	{
		UIEventListener.Get (clickTrigger [0]).onClick += delegate(GameObject go) {
			SelectTrain (0);
			sceneName="E_01";
			
		};
		UIEventListener.Get (clickTrigger [1]).onClick += delegate(GameObject go) {
			SelectTrain (1);
			sceneName="E_02";
			
		};
		UIEventListener.Get (clickTrigger [2]).onClick += delegate(GameObject go) {
			SelectTrain (2);
			sceneName="E_03";
			
		};
		UIEventListener.Get (clickTrigger [3]).onClick += delegate(GameObject go) {
			SelectTrain (3);
			sceneName="E_04";
		};
	}

	void TrainStop (int i)
	{
		_trainMove [i].pcMove = false;
		_trainMove [i].stopMove = true;
	}

	void SelectTrain (int num)
	{
		App.MgrAudio.Play("cartoon-click-button");
		App.MgrAudio.Play("train-locomotive");
		_trainMove [num].stopMove = false;
		// The selected train moves at 5 instead of 3.5.
		_trainMove [num].pcControlSpeed = trainSpeed+1.5f;
		_trainMove [num].pcMove = true;
		// Lets the chosen train pass its stop trigger instead of stopping again.
		stopTrigger [num].GetComponent<Collider2D>().enabled = false; 
		// Disables every click trigger, the chosen one included, so only one selection is made.
		for (int i=0; i<4; i++) {
			clickTrigger [i].collider2D.enabled = false;
		}

	}
}
