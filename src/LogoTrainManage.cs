/*
 * Plays the logo intro. The train drives left while in Move. The first collider to enter
 * stopTrigger starts the brake sparks and the AnimationPlay timeline, which stops the train, plays
 * the catch-ball and horn animations, drives off again and loads Title. Any key skips straight to
 * Title.
 */
using UnityEngine;
using System.Collections;

public class LogoTrainManage : MonoBehaviour 
{
	public enum TrainState
	{
		Move,
		Stop
	}
	public TrainState _trainState;
	public GameObject trainBodyHead;
	public GameObject trainBodyMiddle;
	public GameObject trainBodyRear;
	public GameObject COMofHead;
	public GameObject COMofMiddle;
	public GameObject COMofRear;
	public GameObject[] Wheels;
	public Animator[] brakeSpark;
	public float speed;
	public Animator trainheadAnim;
	public Animator catchballAnim;
	public GameObject stopTrigger;

	void Start () 
	{
		// Centres of mass come from the marker objects' local positions.
		trainBodyHead.rigidbody2D.centerOfMass = COMofHead.transform.localPosition;
		trainBodyMiddle.rigidbody2D.centerOfMass = COMofMiddle.transform.localPosition;
		trainBodyRear.rigidbody2D.centerOfMass = COMofRear.transform.localPosition;
		trainheadAnim.enabled = false;
		catchballAnim.enabled = false;
		App.MgrAudio.Play("train_come", false, 1, 1);
		Collider2DEvent.Get(stopTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
		{
			if(other != null)
			{
				App.MgrAudio.Play("brake-squeel", false, 1, 1);
				// The trigger is turned off so the stop sequence fires once.
				stopTrigger.SetActive(false);
				StartCoroutine("AnimationPlay");
				brakeSpark[0].Play("BigBrake Animation", -1 , 0);
				brakeSpark[1].Play("SmallBrake Animation", -1 , 0);
				brakeSpark[2].Play("SmallBrake Animation", -1 , 0);
			}
		};
	}
	void OnGUI()
	{
		if (Input.anyKeyDown)
		{
			App.MgrLevel.Load("Title", 0, LoadType.StreamFadeAsync);
			// Stops the timeline so it doesn't call its own Title load later.
			StopCoroutine("AnimationPlay");
		}
	}
	
	void FixedUpdate () 
	{
		if(_trainState == TrainState.Move)
		{
			PCControlMove (speed);
		}
		else if(_trainState == TrainState.Stop)
		{
			StopMove();
		}
	}

	void PCControlMove (float speed) 
	{
		for(int i = 0; i < Wheels.Length; i ++)
		{
			// A negative x moves the train left; y stays physics-driven.
			Wheels[i].rigidbody2D.velocity = new Vector2(-speed,Wheels[i].rigidbody2D.velocity.y );
			// Frees wheel rotation, undoing the lock set in StopMove.
			Wheels[i].rigidbody2D.fixedAngle = false;
		}
	}
	
	void StopMove()
	{
		for(int i = 0; i <= Wheels.Length -1; i ++)
		{
			// Fixing wheel rotation brakes the train; PCControlMove frees the wheels again.
			Wheels[i].rigidbody2D.fixedAngle = true;
		}
	}

	/// <summary>
	/// From trigger to Title load takes 0.6 + 1 + 0.6 + 1 + 2 = 5.2 s.
	/// </summary>
	IEnumerator AnimationPlay()
	{
		yield return new WaitForSeconds(0.6f);
		_trainState = TrainState.Stop;
		yield return new WaitForSeconds(1f);
		App.MgrAudio.Play("train_get-coin", false, 1, 1);
		catchballAnim.enabled = true;
		yield return new WaitForSeconds(0.6f);
		App.MgrAudio.Play("cartoon_train-horn", false, 1, 1);
		trainheadAnim.enabled = true;
		yield return new WaitForSeconds(1f);
		_trainState = TrainState.Move;
		App.MgrAudio.Play("train_come", false, 1, 1);
		yield return new WaitForSeconds(2f);
		App.MgrAudio.Stop("train_come");
		App.MgrLevel.Load ("Title", 0, LoadType.StreamFadeAsync);
	}
}
