/*
 * Opens and closes a mouth by tweening target's Z rotation. The closed pose is fromAngle and the
 * open pose is toAngle, each reached over rotationTime, as the player passes two triggers. Only
 * one trigger is active at a time: the right one opens the mouth and arms the left, and the left
 * closes it and re-arms the right, each with its own sound.
 */
using UnityEngine;

public class OpenMouseManage : MonoBehaviour {
	public GameObject m_leftTrigger;
	public GameObject m_rightTrigger;
	public GameObject target;
	public float fromAngle=359.9f,toAngle=330f;
	public float rotationTime=1.0f;
	void Start ()
	{
		// Puts the target into the closed pose at start.
		TweenRotation.Begin(target,rotationTime,Quaternion.Euler(0,0,fromAngle));
		m_leftTrigger.SetActive (false);
		m_rightTrigger.SetActive (true);
		Collider2DEvent.Get (m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player") {
				TweenRotation.Begin(target,rotationTime,Quaternion.Euler(0,0,toAngle));
				m_rightTrigger.SetActive (false);
				m_leftTrigger.SetActive (true);
				App.MgrAudio.Play("mouth_open");
			}
		};
		Collider2DEvent.Get (m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
			if (other.tag == "Player") {
				TweenRotation.Begin(target,rotationTime,Quaternion.Euler(0,0,fromAngle));
				m_leftTrigger.SetActive (false);
				m_rightTrigger.SetActive (true);
				App.MgrAudio.Play("mouth_close");
			}
		};
	}
}
