/*
 * Runs a one-time scripted stretch of track using four triggers, each switched on only when the
 * one before it fires. The first trigger takes over the train's speed, the second hands the train
 * to a constant push applied in FixedUpdate, and the third returns control to the player and swaps
 * the terrain's collision and draw order. The fourth trigger stays active and holds the train box
 * in place while it is inside.
 */
using UnityEngine;

public class AddForceToTrain : MonoBehaviour {
	private TrainMove _trainMove;
	public SpeedUpRail _speedUpRail;
	public GameObject m_FirstTrigger;
	public GameObject m_SecondTrigger;
	public GameObject m_ThirdTrigger;
	public GameObject m_ForthTrigger;
	public GameObject leftTerrain;
	public GameObject rightTerrain;

	/// <summary>
	/// Read every physics step; the second trigger sets it and the third clears it.
	/// </summary>
	bool isAddForce = false;
	// Use this for initialization
	void Start () {
		// Draws the right terrain at 21 until the third trigger raises it to 42.
		rightTerrain.GetComponent<Ferr2DT_PathTerrain>().renderer.sortingOrder = 21;

		// Only the first trigger starts active, so the steps can only fire in order.
		m_SecondTrigger.SetActive(false);
        m_ThirdTrigger.SetActive(false);
        m_ForthTrigger.SetActive(false);

		TriggerEvent();
	}

	void FixedUpdate () {
		if(isAddForce){
			// Applied every fixed step while the push phase lasts, not once.
			_trainMove.TrainAddRelativeForce(new Vector2(300,-50),0);
		}
	}

	private void TriggerEvent(){
		Collider2DEvent.Get(m_FirstTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				// _trainMove is set only here, so the later handlers depend on this trigger having
				// fired first, which the activation chain guarantees.
				_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
				_trainMove._trainControl = TrainMove.TrainControl.PCControl;
				_trainMove.pcControlSpeed = 18f;
				m_FirstTrigger.SetActive(false);
				m_SecondTrigger.SetActive(true);
			}
		};
		
		Collider2DEvent.Get(m_SecondTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				leftTerrain.GetComponent<PolygonCollider2D>().isTrigger = false;
				_trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
				isAddForce = true;
				m_SecondTrigger.SetActive(false);
				m_ThirdTrigger.SetActive(true);
			}
		};

		Collider2DEvent.Get(m_ThirdTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				rightTerrain.GetComponent<PolygonCollider2D>().isTrigger = true;
				rightTerrain.GetComponent<Ferr2DT_PathTerrain>().renderer.sortingOrder = 42;
				_speedUpRail.ChangeOrde();
				_trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
				isAddForce = false;
				_trainMove.TrainAddRelativeForce(Vector2.zero,1);

				m_ThirdTrigger.SetActive(false);
				m_ForthTrigger.SetActive(true);
			}
		};

		Collider2DEvent.Get(m_ForthTrigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			// Entering stops the train and blocks reversing; leaving restores reversing but leaves
			// stopMove set.
			if (other.tag == "TrainBox") {
				_trainMove.canBack = false;
				_trainMove.stopMove = true;
			}
		};
		
		Collider2DEvent.Get(m_ForthTrigger).Event_TriggerExit2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "TrainBox") {
				_trainMove.canBack = true;
			}
		};
	}
}
