using UnityEngine;

public class StationOperationStop : MonoBehaviour {

    public Transform[] monsterStationPosition;
    public StationWorkOnOff _stationWorkOnOff;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Exactly three positions are read; once all are empty the station is flagged to switch
        // itself off the next time the player leaves.
        if (monsterStationPosition[0].childCount == 0 &&
            monsterStationPosition[1].childCount == 0&&
            monsterStationPosition[2].childCount == 0)
        {
            _stationWorkOnOff.hideItSelf = true;
        }
	}
}
