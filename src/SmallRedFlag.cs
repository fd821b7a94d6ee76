/*
 * Starts the flag's Animator and plays a sound when an object tagged Player enters m_Trigger, then
 * deactivates the trigger so it fires once.
 */
using UnityEngine;

public class SmallRedFlag : MonoBehaviour {
    public GameObject m_Trigger;
    Animator anim;


	void Start () {
	    anim = GetComponent<Animator>();
        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (go, other) =>
            {
                if(other.tag=="Player")
                {
                    m_Trigger.SetActive(false);
                    anim.enabled = true;
                    App.MgrAudio.Play("cartoon_mouse",false,1f,1f);
                }
            };
	}
}
