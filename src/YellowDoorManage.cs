/*
 * Drives a door from three trigger objects: the open trigger opens it and arms both close
 * triggers; either close trigger shuts it, re-arms only the open trigger and, 0.6 seconds later,
 * sets the door's x scale to -1 or 1.
 */
using UnityEngine;

public class YellowDoorManage : MonoBehaviour {
	public GameObject openTrigger;

	public GameObject closeTrigger;

	public GameObject backCloseTrigger;

	Animator _anim;
	void Start () {
		closeTrigger.SetActive(false);
		backCloseTrigger.SetActive(false);
		_anim = GetComponent<Animator>();
		 // Each handler reacts only to Player or TrainBox tags; disabling the trigger just used
		 // stops it firing again until it is re-armed.
		 Collider2DEvent.Get( openTrigger ).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other )
        {
            if( other.tag == "Player" || other.tag == "TrainBox")
			{
				_anim.SetBool("isOpen", true);
				App.MgrAudio.MultPlay( "door_open");
				openTrigger.SetActive(false);
				closeTrigger.SetActive(true);
				backCloseTrigger.SetActive(true);
			}
        };

        Collider2DEvent.Get( closeTrigger ).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other )
        {
            if( other.tag == "Player" || other.tag == "TrainBox")
			{
				_anim.SetBool("isOpen", false);
				App.MgrAudio.MultPlay( "door_close");
				openTrigger.SetActive(true);
				closeTrigger.SetActive(false);
				backCloseTrigger.SetActive(false);
				
				// The front close mirrors the door on x; the back close restores it.
				Invoke("ReverseDoor", 0.6f);
			}
        };

        Collider2DEvent.Get( backCloseTrigger ).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other )
        {
            if( other.tag == "Player" || other.tag == "TrainBox")
			{
				_anim.SetBool("isOpen", false);
				App.MgrAudio.MultPlay( "door_close");
				openTrigger.SetActive(true);
				closeTrigger.SetActive(false);
				backCloseTrigger.SetActive(false);
				Invoke("NoReverseDoor", 0.6f);
			}
        };

	}

	/// <summary>
	/// A scale of -1 on x mirrors the door; NoReverseDoor sets it back to 1.
	/// </summary>
	void ReverseDoor()
	{
		transform.localScale = new Vector3(-1, 1, 1);
	}

	void NoReverseDoor()
	{
		transform.localScale = new Vector3(1, 1, 1);
	}
}
