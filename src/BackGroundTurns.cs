/*
 * Moves this object 70.4 units right in world space each time a Player enters the assigned
 * trigger.
 */
using UnityEngine;

public class BackGroundTurns : MonoBehaviour {
	public GameObject m_Trigger;

	// Use this for initialization
	void Start () {
        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				transform.position += new Vector3(70.4f,0,0);
			}
		};
	}
}
