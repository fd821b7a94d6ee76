/*
 * Holds the fence kinematic with both animators off until the player enters m_Trigger. Then the
 * animations start, and 0.8 s later physics takes over; the object is destroyed 2 s after that.
 */
using UnityEngine;

public class OrangeBridgeFenceFall : MonoBehaviour {

	public GameObject m_Trigger;
	public Animator frontFenceAnimtor,backFenceAnimtor;
	// Use this for initialization
	void Start () {
		frontFenceAnimtor.enabled = false;
		backFenceAnimtor.enabled = false;
		rigidbody2D.isKinematic = true;
		Collider2DEvent.Get (m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player"){
				frontFenceAnimtor.enabled = true;
				backFenceAnimtor.enabled = true;
				Invoke("FenceFall",0.8f);
				// Disabling the trigger makes the sequence run only once.
				m_Trigger.SetActive(false);
				App.MgrAudio.MultPlay("rusty_handle_turn");
			}
		};
	}

	void FenceFall(){
		// With isKinematic off, gravity and collisions move the body.
		rigidbody2D.isKinematic = false;
		Destroy (gameObject,2.0f);
	}


}
