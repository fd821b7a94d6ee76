/*
 * Runs one station stop. When the train box enters this trigger, the train is put under scripted
 * control and nudged until its head sits just past a target marker. It is then frozen, the camera
 * tweens to the station view, and the food or monster station warms up. Update waits for the pull
 * ring's isLeave flag, finishes that station, and starts a coroutine that returns the camera and
 * player control. isPC gates the positioning phase and isWork gates the single finish.
 */
using UnityEngine;
using System.Collections;

public class StationManage : MonoBehaviour {

    public enum StationKind
    {
        Food,
        Monster
    }
    public StationKind _stationKind;

    public FoodStation _foodStation;

    public SmallMonsterStation _smallMonsterStation;

    private DragPullRing s_dragPullRing;
    private GameObject m_Camera;
    public Transform cameraTargetPosition;
    private Vector3 cameraBeforePos;
    private TweenPosition _cameraTween;
    private FollowTarget _cameraFollow;
    private TrainMove _trainMove;
    public Transform hopeTrainPosition;
    private Vector3 trainPos;
    private bool isPC;
    private bool isWork;
	// Use this for initialization
	void Start () 
    {
        s_dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();

        m_Camera = GameObject.FindWithTag("MainCamera");
        _cameraTween = m_Camera.GetComponent<TweenPosition>();
        _cameraFollow = m_Camera.GetComponent<FollowTarget>();
        cameraBeforePos = m_Camera.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Refreshed every frame to the follow camera's position, so the reverse tween ends where
        // following resumes; z keeps the camera's starting depth.
        _cameraTween.from = new Vector3(_cameraFollow.target.position.x + _cameraFollow.deviation.x, 
            _cameraFollow.target.position.y + _cameraFollow.deviation.y, cameraBeforePos.z);
        // isWork is cleared at once, so the finish runs once per arrival even while isLeave stays
        // true.
        if (s_dragPullRing.isLeave && isWork)
        {
            _trainMove.BackSmokePlay();
            isWork = false;
            if (_stationKind == StationKind.Food)
            {
                _foodStation.StationFinish();
            }
            else if (_stationKind == StationKind.Monster)
            {
                _smallMonsterStation.MonsterStationFinish();
            }
            StartCoroutine("StationFinishTimeOrder");
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "TrainBox")
        {
            _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
            isPC = true;
            isWork = true;
            collider2D.enabled = false;
        }
    }

    void FixedUpdate()
    {
        if (isPC)
        {
            trainPos = _trainMove.trainBodyHead.transform.position;
            _trainMove._trainControl = TrainMove.TrainControl.PCControl;
            _trainMove.stopMove = false;
            // With the marker at x = 10, a head at 9.5 drives forward at 4, one at 11 backs at -4,
            // and any x from 10 to 10.87 stops the train.
            if (trainPos.x < hopeTrainPosition.position.x)
            {
                _trainMove.pcControlSpeed = 4;
            }
            else if (trainPos.x > hopeTrainPosition.position.x + 0.87f)
            {
                _trainMove.pcControlSpeed = -4;
            }
            else
            {
                TrainCannotControl();
                CameraEnter();
                if (_stationKind == StationKind.Food)
                {
                    _foodStation.StationWarmingUp();
                }
                else if (_stationKind == StationKind.Monster)
                {
                    _smallMonsterStation.MonsterStationWarmingUp();
                }
                isPC = false;
            }
        }
    }

    IEnumerator StationFinishTimeOrder()
    {
        // From the ring release, the camera returns at 2 s, following resumes at 3.8 s and the
        // player regains control at 4 s.
        yield return new WaitForSeconds(2);
        _cameraTween.method = UITweener.Method.EaseIn;
        _cameraTween.PlayReverse();
        yield return new WaitForSeconds(1.8f);
        _cameraFollow.isFollow = true;
        yield return new WaitForSeconds(0.2f);
        TrainCanControl();
        StopCoroutine("StationTimeOrder");
    }

    void TrainCannotControl()
    {
        _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
        _trainMove.stopMove = true;
    }
    void TrainCanControl()
    {
        _trainMove.stopMove = false;
        _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
    }
    void CameraEnter()
    {
        _cameraFollow.isFollow = false;
        _cameraTween.to = cameraTargetPosition.position;
        _cameraTween.method = UITweener.Method.EaseOut;
        _cameraTween.PlayForward();
    }
}
