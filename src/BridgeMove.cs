/*
 * Slides a bridge along local x between fromPostionX and toPostionX and carries the train with it
 * by the same amount each frame. Setting isStart moves it right and setting isBack moves it left.
 * When it leaves the range it snaps just inside the limit and gives control back to the player.
 * While isFollow is set, the train is held still under nobody's control.
 */
using UnityEngine;

public class BridgeMove : MonoBehaviour {
	public float fromPostionX;
	public float toPostionX;
	public float moveSpeed = 2f;
	public bool isStart = false;
	public bool isBack = false;
	private float itselfPostionX;
	public float delayTime = 1f;
	public bool isFollow = false;
	public GameObject m_Train;

	private TrainMove _trainMove;

	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		isStart = false;
		isBack = false;
		_trainMove = m_Train.GetComponentInChildren<TrainMove>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so nothing else can release the train while following.
		if(isFollow){
			_trainMove.stopMove = true;
			_trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
		}

		itselfPostionX = transform.localPosition.x;
		if(isStart){
			isBack = false;
			// The range check also ends the move: one frame past the limit falls into the else
			// branch.
			if(itselfPostionX >= fromPostionX && itselfPostionX <= toPostionX){
				RightMove();
			}else{
				isStart = false;
				isFollow = false;
				_trainMove.stopMove = false;
				_trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
				// Snaps just inside the range so a later move back starts inside it. For example,
				// with limits 0 and 5, overshooting to 5.03 snaps to 4.9999.
				transform.localPosition = new Vector3(toPostionX-0.0001f,transform.localPosition.y,transform.localPosition.z);
			}
		}
		
		if(isBack){
			isStart = false;
			if(itselfPostionX >= fromPostionX && itselfPostionX <= toPostionX){
				LeftMove();
			}else{
				isBack = false;
				isFollow = false;
				_trainMove.stopMove = false;
				_trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
				transform.localPosition = new Vector3(fromPostionX+0.00001f,transform.localPosition.y,transform.localPosition.z);
			}
		}
		
		
	}
	
	void RightMove(){
		transform.localPosition += new Vector3(Time.deltaTime*moveSpeed,0,0);
		// Adds the same distance to the train's world position, so the train rides along with the
		// bridge.
		m_Train.transform.position += new Vector3(Time.deltaTime*moveSpeed,0,0);
	}
	
	void LeftMove(){
		transform.localPosition += new Vector3(-Time.deltaTime*moveSpeed,0,0);
		m_Train.transform.position += new Vector3(-Time.deltaTime*moveSpeed,0,0);
	}
}
