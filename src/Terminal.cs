/*
 * Ends the level in three triggered steps. The left trigger puts the train under scripted control
 * at moveSpeed. The middle trigger plays the arrival sound and, two seconds later, cheers. The
 * right trigger stops the train and loads the Title scene after three seconds.
 */
using UnityEngine;
using System.Collections;

public class Terminal : MonoBehaviour {

    public GameObject m_leftTrigger;
    public GameObject m_middleTrigger;
    public GameObject m_rightTrigger;
    private TrainMove _trainMove;

    public float moveSpeed = 5;
	// Use this for initialization
	void Start () {
	
        Collider2DEvent.Get(m_leftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
                _trainMove._trainControl = TrainMove.TrainControl.PCControl;
                _trainMove.stopMove = false;
                _trainMove.pcControlSpeed = moveSpeed;
            }
        };


        Collider2DEvent.Get(m_middleTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                StartCoroutine("AudioPlay");
            }
        };


        Collider2DEvent.Get(m_rightTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                // _trainMove is set only by the left trigger, so this step depends on the player
                // having passed that trigger first.
                _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
                _trainMove.stopMove = true;
                StartCoroutine("ChangeScene");
            }
        };

	}

    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(3);
        App.MgrLevel.Load("Title", 0f, LoadType.LoadingCacheStreamFadeAsync);
    }

    IEnumerator AudioPlay()
    {
        App.MgrAudio.Play("train_arrival");
        yield return new WaitForSeconds(2);
        App.MgrAudio.Play("cheers");
    }
}
