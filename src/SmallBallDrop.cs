/*
 * Drops batches of ball copies at clonePosition, one every 0.5 s, parented to this object, while
 * the plug and trigger are active. When an object tagged Player leaves the trigger moving faster
 * than 1 along x, the plug and trigger are hidden and a new batch starts 3 s later.
 */
using UnityEngine;

public class SmallBallDrop: MonoBehaviour {

    public GameObject  m_Trigger;//触发器
    /// <summary>
    /// Counts balls in the current batch and is reset to 0 when the batch ends.
    /// </summary>
    int num;//已克隆数量
    public int smallBallNum=6;//克隆数量上限
    public GameObject smallBall;
    public Transform clonePosition;
    public GameObject plug;
    private TrainMove _trainMove;//火车
    

	void Start () {

        StartClone();
        Collider2DEvent.Get(m_Trigger).Event_TriggerExit2D += (go, other) =>
        {
            if(other.tag == "Player")
            {
                _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
                // Slower exits leave the plug in place and schedule no new batch.
                if (_trainMove.actualVelocity.x >1)
                {
                    plug.SetActive(false);
                    m_Trigger.SetActive(false);
                    Invoke("StartClone",3.0f);
                }
            }
        };
	   

	}

    void StartClone()
    {
        plug.SetActive(true);
        m_Trigger.SetActive(true);
        InvokeRepeating("CloneSmallBall",0.5f,0.5f);
    }

    /// <summary>
    /// With smallBallNum 6, calls at 0.5 to 3.0 s spawn one ball each and the seventh call at 3.5 s
    /// resets num and cancels the repeat.
    /// </summary>
    void CloneSmallBall()
    { 
        if (num < smallBallNum)
        {
            GameObject _smallBall = GameObject.Instantiate(smallBall, clonePosition.position, clonePosition.rotation) as GameObject; 
            _smallBall.transform.parent = transform; 
            num += 1; 
        }        
        else
        {
            num = 0;
            CancelInvoke("CloneSmallBall");
        }
    }


}
