/*
 * Runs a rail section that carries the train. When a Player-tagged object enters the right
 * trigger, the train is parented to the rail and player control is taken away. After bufferTime
 * the rail plays its forward motion, and a TrainBox entering the left trigger plays it in reverse.
 * Only one trigger is active at a time, so each pass flips direction. Timed Invokes push the train
 * up or down while it moves and hand control back after the move; _trainMove and m_Train are set
 * only by the right-trigger handler, so the left one relies on it having run first.
 */
using UnityEngine;

public class MoveManage : MonoBehaviour {

	public enum MoveMode
	{
		Horizontal,
		Vertical
	}
	public MoveMode _moveMode;
	public GameObject m_MoveRail;
	BodyMove _bodyMove;

	public GameObject m_leftTrigger;
	public GameObject m_rightTrigger;

	private TrainMove _trainMove;
	Transform m_Train;
	/// <summary>
	/// Seconds between the trigger hit and the rail starting; also added to moveTime before control
	/// returns.
	/// </summary>
	float bufferTime = 0.6f;

	void Start ()
	{
		_bodyMove = m_MoveRail.GetComponent<BodyMove> ();

		m_leftTrigger.SetActive (false);
		m_rightTrigger.SetActive (true);

		Collider2DEvent.Get (m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player") {
				m_Train = SceneManage._instance.m_Train.transform;
				_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove> ();
				m_rightTrigger.SetActive (false);
				m_leftTrigger.SetActive (true);
				// Pushes the train along -x with 5000 before the rail starts moving.
				_trainMove.TrainAddRelativeForce (-Vector2.right * 5000f, 1);
				Invoke ("MoveStart", bufferTime);
				TrainCannotControl ();
			}
		};
		Collider2DEvent.Get (m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "TrainBox") {
				m_leftTrigger.SetActive (false);
				m_rightTrigger.SetActive (true);
				_trainMove.TrainAddRelativeForce (Vector2.right * 5000f, 1);
				Invoke ("MoveBack", bufferTime);
				TrainCannotControl ();
			}
		};
	}

	void MoveStart ()
	{
		_bodyMove.MovePlayForward ();
		// Control returns at moveTime + bufferTime; with moveTime 2 that is 2.6 s after MoveStart,
		// 3.2 s after the trigger.
		Invoke ("TrainCanControl", _bodyMove.moveTime + bufferTime);
		// Upward force at the start and downward force when the move ends; MoveBack applies them
		// in the opposite order.
		TrainUpInertia ();
		Invoke ("TrainDownInertia", _bodyMove.moveTime);
		if (_moveMode == MoveMode.Horizontal)
			App.MgrAudio.Play ("machine_move",true,1f,0.5f);
		else if (_moveMode == MoveMode.Vertical)
			App.MgrAudio.Play ("bridge_change",false,1f,0.8f);
	}

	void MoveBack ()
	{
		_bodyMove.MovePlayReverse ();
		Invoke ("TrainCanControl", _bodyMove.moveTime + bufferTime);
		TrainDownInertia ();
		Invoke ("TrainUpInertia", _bodyMove.moveTime);
		if (_moveMode == MoveMode.Horizontal)
			App.MgrAudio.Play ("machine_move",true,1f,0.5f);
		else if (_moveMode == MoveMode.Vertical)
			App.MgrAudio.Play ("bridge_change",false,1f,0.8f);
	}

	void TrainUpInertia ()
	{
		_trainMove.TrainAddRelativeForce (Vector2.up * 4000f, 1);
	}

	void TrainDownInertia ()
	{
		_trainMove.TrainAddRelativeForce (-Vector2.up * 5000f, 1);
	}

	void TrainCannotControl ()
	{
		_trainMove.stopMove = true;
		_trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
		// While parented, the train follows the rail's transform as it moves.
		m_Train.parent = m_MoveRail.transform;
	}

	void TrainCanControl ()
	{
		_trainMove.stopMove = false;
		_trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
		m_Train.parent = null;
		// Only the horizontal sound is looped, so only it needs stopping here.
		if (_moveMode == MoveMode.Horizontal)
			App.MgrAudio.Stop ("machine_move");
	}


}
