/*
 * Shows and enables the work-start trigger only while a Player-tagged collider is inside this
 * trigger. Once hideItSelf is set, the next exit also disables this collider, so the work trigger
 * can no longer reopen.
 */
using UnityEngine;

public class StationWorkOnOff : MonoBehaviour {

    public GameObject workStartTrigger;

    [System.NonSerialized]
    public bool hideItSelf;

	// Use this for initialization
	void Start () {
        workStartTrigger.SetActive(false);
        workStartTrigger.collider2D.enabled = false;
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            workStartTrigger.SetActive(true);
            workStartTrigger.collider2D.enabled = true;
        }
    }
	
	void OnTriggerExit2D (Collider2D col) {
        if (col.tag == "Player")
        {
            workStartTrigger.SetActive(false);
            workStartTrigger.collider2D.enabled = false;
            if (hideItSelf)
            {
                collider2D.enabled = false;
            }
        }
	}
}
