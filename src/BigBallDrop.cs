/*
 * When the Player first enters the trigger, rotates the bar to 180 degrees over one second, then
 * disables the trigger.
 */
using UnityEngine;

public class BigBallDrop : MonoBehaviour {
	public GameObject rotationBar;
	public GameObject m_Trigger;

	// Use this for initialization
	void Start () {
       Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				TweenRotation.Begin(rotationBar,1f,Quaternion.Euler(0,0,180));
				m_Trigger.SetActive(false);
			}
		};
	}
}
