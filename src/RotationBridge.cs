/*
 * A bridge that swings as the player crosses it. The left trigger enables the spring joint and
 * plays a sound, and the right trigger disables the joint. Its road collider plays a hit sound on
 * striking terrain.
 */
using UnityEngine;

public class RotationBridge : MonoBehaviour {
		public GameObject m_leftTrigger;
		public GameObject m_rightTrigger;
		public SpringJoint2D _springJoint;
		public GameObject roadCollider;
		void Start ()
		{
				Collider2DEvent.Get (m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
						if (other.tag == "Player") {
								_springJoint.enabled = true;
								App.MgrAudio.Play("rotate_down");
						}
				};
				Collider2DEvent.Get (m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
						if (other.tag == "Player") {
								_springJoint.enabled = false;
						}
				};
		Collider2DEvent.Get (roadCollider).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other) {
			// Requires train actualVelocity.x above 2, so slow contacts stay silent.
			if(other.gameObject.tag == "Terrain" && SceneManage._instance.m_Train.GetComponent<TrainMove>().actualVelocity.x>2f){
				App.MgrAudio.Play("bridge_hit");
			}
		};
	
}
}
