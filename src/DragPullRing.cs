/*
 * Controls a pull ring that the player drags down and that springs back when released. Hovering
 * stops its tween and coroutines, turns the Animator off and enables DragObject; dragging out
 * tweens it back to defaultPosY, with a sound and animation chosen by how far it was pulled. When
 * the ring reaches limitTrigger it locks, and after 1.5 s it tweens up to hidePosY.
 * PullRingJoinFalse then re-arms the collider and flags, so the next PullRingJoin call can bring
 * the ring back in. Reaching topLimit only ends the drag.
 */
using UnityEngine;
using System.Collections;

public class DragPullRing : MonoBehaviour 
{
	public Camera m_camera;
	bool isInto;
	public GameObject limitTrigger;
	public GameObject topLimit;
	/// <summary>
	/// Set when the ring reaches limitTrigger; it switches the release sound to steam, and
	/// PullRingJoinFalse clears it.
	/// </summary>
	public bool isLeave;
	Animator anim;
	/// <summary>
	/// Makes PullRingJoin run its show sequence once, until the hide cycle resets this flag in
	/// PullRingJoinFalse.
	/// </summary>
	bool pullRingJoin;
    public float hidePosY = 10f;
    public float defaultPosY = 4f;
    private DragObject m_Drag;
	void Start () 
	{
        m_Drag = GetComponent<DragObject>();
        // Dragging is off until onDragOver enables it.
        m_Drag.enabled = false;
		anim = GetComponent<Animator>();
		pullRingJoin = false;
		UIEventListener.Get(gameObject).onDragOver += delegate(GameObject go) 
		{
			GetComponent<TweenPosition>().enabled = false;
			// Both coroutines are started by name, so string StopCoroutine can stop them part way
			// through.
			StopCoroutine("AnimatorPlay");
			StopCoroutine("AnimatorComePlay");
			anim.enabled = false;
			m_Drag.enabled = true;
		};
		
		UIEventListener.Get(gameObject).onDragOut += delegate(GameObject go) 
		{
			BackToDefaultPosition();
            m_Drag.enabled = false;
		};

		Collider2DEvent.Get(limitTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
		{
			if(other.tag == "PullRing")
			{
                m_Drag.enabled = false;
				// With the collider off the ring can't be grabbed again until PullRingJoinFalse
				// turns it back on.
				GetComponent<BoxCollider2D>().enabled = false;
				Invoke("ToHidePosition", 1.5f);
				isLeave = true;
			}
		};

		Collider2DEvent.Get(topLimit).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
		{
			if(other.tag == "PullRing")
			{
                m_Drag.enabled = false;
			}
		};
	}
	
	public void PullRingJoin()
	{
		if(!pullRingJoin)
		{
			HideToDefaultPosition ();
			pullRingJoin = true;
		}
	}

	void BackToDefaultPosition()
	{
		// Only y is tweened back; x and z stay where they are.
		TweenPosition.Begin (gameObject, 0.3f, new Vector3 (this.transform.localPosition.x, defaultPosY, this.transform.localPosition.z));
		// A pull of at least 1 below defaultPosY counts as a full pull; with defaultPosY 4, a
		// world y of 3 or less plays the animation and the strong sound, and a shorter pull plays
		// only a softer whistle.
		if (this.transform.position.y <= defaultPosY - 1f)
        {
			StartCoroutine("AnimatorPlay");
			if(!isLeave)
			{
				App.MgrAudio.MultPlay("slide-whistle-up",0.7f,1.4f);
			}
			else 
			{
				App.MgrAudio.Play("train-steam", false, 1, 1);
			}
        }
        else
        {
			if(!isLeave)
			{
				App.MgrAudio.Play ("slide-whistle-up", false, 0.5f, 2);
			}
        }
		
	}

	void HideToDefaultPosition()
	{
		TweenPosition.Begin (gameObject, 0.5f, new Vector3 (this.transform.localPosition.x, defaultPosY, this.transform.localPosition.z));
		StartCoroutine ("AnimatorComePlay");
		App.MgrAudio.Play ("train-complete-alert", false, 1, 1);
	}

	void ToHidePosition()
	{
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(this.transform.localPosition.x, hidePosY, this.transform.localPosition.z));
		// The 0.5 s delay equals the tween time, so the reset happens as the ring arrives at
		// hidePosY.
		Invoke("PullRingJoinFalse",0.5f);
	}
	
	void PullRingJoinFalse()
	{
		GetComponent<BoxCollider2D>().enabled = true;
		pullRingJoin = false;
		isLeave = false;
	}

	IEnumerator AnimatorPlay()
	{
		yield return new WaitForSeconds (0.3f);
		anim.enabled = true;
		// Plays the clip from normalized time 0, then turns the Animator off again after 1.154 s.
		anim.Play ("PullRingAnimation", -1, 0);
		yield return new WaitForSeconds (1.154f);
		anim.enabled = false;
	}

	IEnumerator AnimatorComePlay()
	{
		yield return new WaitForSeconds (0.5f);
		anim.enabled = true;
		// Starts the same clip at normalized time 0.1667 and stops it after 0.9615 s.
		anim.Play ("PullRingAnimation", -1, 0.1667f);
		yield return new WaitForSeconds (0.9615f);
		anim.enabled = false;
	}
}
