/*
 * A bubble that pops after time seconds, or at once on touching a Player, TrainBox or Food object.
 * Popping enables its Animator and destroys the object 1 s later.
 */
using UnityEngine;

public class POPAnimation : MonoBehaviour
{
	[System.NonSerialized]
	public int time;
	Animator anim;
	void Start ()
	{
		anim = GetComponent<Animator> ();
		Invoke ("DrawAnimation", time);
	}

	void DrawAnimation ()
	{
		anim.enabled = true;
		Destroy (this.gameObject, 1f);

	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player" || col.tag == "TrainBox" || col.tag=="Food") {
			DrawAnimation ();
			// Cancels the timed pop so DrawAnimation is not queued again later.
			CancelInvoke ("DrawAnimation");
			// Disabling the collider stops further trigger events from this bubble.
			collider2D.enabled = false;
			App.MgrAudio.MultPlay("big_bubble_pop");
		}
	}

	void OnTriggerStay2D (Collider2D col)
	{
		if (col.tag == "Player" || col.tag == "TrainBox" || col.tag=="Food") {
			DrawAnimation ();
			CancelInvoke ("DrawAnimation");
		}
	}
}
