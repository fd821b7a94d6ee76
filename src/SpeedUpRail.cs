using UnityEngine;

public class SpeedUpRail : MonoBehaviour {

    public GameObject firstObj;

    public GameObject secondObj;

    public SpriteRenderer rail;

    public SpriteRenderer[] sign;

    public float time = 0.5f;

    private int shownSign = 1;

	// Use this for initialization
	void Start () {
        // Change runs immediately and then every `time` seconds, so firstObj is the one shown
        // first; time is read only here, so changing it later has no effect.
        InvokeRepeating("Change", 0, time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Change()
    {
        // shownSign records which object is showing; each call flips it so the two objects
        // alternate.
        if (shownSign > 0)
        {
            shownSign = -1;
            firstObj.SetActive(true);
            secondObj.SetActive(false);
        }

        else
        {
            shownSign = 1;
            firstObj.SetActive(false);
            secondObj.SetActive(true);
        }
    }


    public void ChangeOrde()
    {
        // Raises the rail to 43 and the signs to 44 so the signs always draw just above the rail.
        rail.sortingOrder = 43;
        for (int i = 0; i < sign.Length; i++)
        {
            sign[i].sortingOrder = 44;
        }
    }
}
