/*
 * Runs a box monster that pops out when the Player enters m_Trigger moving right faster than 1. It
 * enables its own collider for clicks and turns the trigger off, then plays its sound 0.6 s later.
 * A click hides it, stops that sound and plays a reaction, and 1 s later ColliderFalse re-arms the
 * trigger. The kind picks which pair of sounds is used.
 */
using UnityEngine;
using System.Collections;

public class MonsterBoxManage : MonoBehaviour 
{
	public enum BoxMonsterKind
	{
		purple,
		green,
		blue,
		cyan,
	}
	public BoxMonsterKind _boxMonsterKind;
	Animator anim;
	public GameObject m_Trigger;
	TrainMove _trainMove;

	void Start() 
	{
		anim = GetComponent<Animator>();
		anim.SetBool ("isCome", false);
		// The monster's own collider stays off while it is hidden, so it can't be clicked then.
		collider2D.enabled = false;
		Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other) 
		{
			if(other.tag == "Player")
			{
				_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
				// A train at x velocity 1 or less, or reversing, passes without the monster
				// appearing.
				if(_trainMove.actualVelocity.x >1)
				{
					anim.SetBool ("isCome", true);
					// Cancels a re-arm left pending by an earlier click, so it can't turn the
					// collider off just after the monster appears.
					CancelInvoke("ColliderFalse");
					collider2D.enabled = true;
					m_Trigger.SetActive (false);
					switch (_boxMonsterKind) 
					{
						case BoxMonsterKind.purple:
							StartCoroutine(AudioPlay("monster_1"));
							break;
						case BoxMonsterKind.green:
							StartCoroutine(AudioPlay("monster_2"));
							break;
						case BoxMonsterKind.blue:
							StartCoroutine(AudioPlay("monster_3"));
							break;
						case BoxMonsterKind.cyan:
							StartCoroutine(AudioPlay("monster_4"));
							break;
						default:
							break;
					}
				}
			}
		};

		UIEventListener.Get (gameObject).onClick += delegate(GameObject go) 
		{
			OnClickMonster();
			Invoke("ColliderFalse",1f);
		};
	}

	public void OnClickMonster()
	{
		// Hides the monster, then swaps its appear sound for the matching reaction sound.
		anim.SetBool ("isCome", false);	
		switch (_boxMonsterKind) {
		case BoxMonsterKind.purple:
			App.MgrAudio.Stop("monster_1");
			App.MgrAudio.Play ("mst_oh1", false, 1, 1);
			break;
		case BoxMonsterKind.green:
			App.MgrAudio.Stop("monster_2");
			App.MgrAudio.Play ("mst_oh2", false, 1, 1);
			break;
		case BoxMonsterKind.blue:
			App.MgrAudio.Stop("monster_3");
			App.MgrAudio.Play ("mst_oh3", false, 1, 1);
			break;
		case BoxMonsterKind.cyan:
			App.MgrAudio.Stop("monster_4");
			App.MgrAudio.Play ("mst_oh4", false, 1, 1);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Restores the trigger so the next pass can bring the monster out again.
	/// </summary>
	void ColliderFalse()
	{
		collider2D.enabled = false;
		m_Trigger.SetActive (true);
	}

	IEnumerator AudioPlay (string audioName)
	{
		yield return new WaitForSeconds(0.6f);
		App.MgrAudio.Play (audioName, false, 1, 1);
	}
}
