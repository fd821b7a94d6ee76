/*
 * When a Player-tagged collider enters the first ball's trigger, every ball in the array turns
 * solid and non-kinematic, so physics then moves the whole stack.
 */
using UnityEngine;

public class StackBall : MonoBehaviour {

    public GameObject[] ball;

	// Use this for initialization
	void Start () {
        Collider2DEvent.Get(ball[0]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                for (int i = 0; i < ball.Length; i++)
                {
                    ball[i].collider2D.isTrigger = false;
                    ball[i].rigidbody2D.isKinematic = false;
                }
            }
                
        };
	}
}
