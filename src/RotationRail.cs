/*
 * A rail section whose spring joint turns on, with a track-change sound, when the player enters
 * the left trigger. It turns off again at the right trigger.
 */
using UnityEngine;

public class RotationRail : MonoBehaviour {
		public GameObject m_leftTrigger;
		public GameObject m_rightTrigger;
		public SpringJoint2D _springJoint;
		void Start ()
		{
				Collider2DEvent.Get (m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
						if (other.tag == "Player") {
								_springJoint.enabled = true;
								App.MgrAudio.Play ("track_change");
						}
				};
				Collider2DEvent.Get (m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) {
						if (other.tag == "Player") {
								_springJoint.enabled = false;
						}
				};
		}
}
