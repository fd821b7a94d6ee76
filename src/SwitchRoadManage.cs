/*
 * Runs a track-switch stop. A Player entering the left trigger turns on this collider, sets the
 * traffic light red and stops the bleeps loop. Reaching this collider freezes the train, moves the
 * camera one second later, and after a further 1.8 s animates the rocker bar and makes it
 * draggable. Releasing the pull ring while isWork is set locks the bar and runs TimeOrder, which
 * restores the camera, light, sound and control. The two SomethingAfterBar coroutines, started
 * elsewhere, set terrain colliders and sprite orders for each bar position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwitchRoadManage : MonoBehaviour {

    public GameObject m_LeftTrigger;

    private TrainMove _trainMove;

    private DragPullRing _dragPullRing;

    public Animator trafficLightAnim;

    public GameObject m_RockerBar;

    private RockerBarSwitch _rockerBarSwitch;

    private GameObject m_Camera;
    public Vector3 cameraTargetPosition;
    private Vector3 cameraBeforePos;
    private TweenPosition _cameraTween;
    private FollowTarget _cameraFollow;

    public GameObject[] targetTerrain;

    [System.NonSerialized]
    public bool isWork;

    /// <summary>
    /// Sorting orders for the red bar and the bar dock, one value each for the up state, used after
    /// the bar moves right, and the down state, used after it moves left.
    /// </summary>
    [System.Serializable]
    public class SpriteOrdeManage 
    {
        public SpriteRenderer redBarSprite;
        public int barUpOrde;
        public int barDownOrde;
        public SpriteRenderer rockerBarDockSprite;
        public int dockUpOrde;
        public int dockDownOrde;
    }

    public SpriteOrdeManage _spriteOrdeManage = new SpriteOrdeManage();

	// Use this for initialization
	void Start () 
    {
        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();

        m_Camera = GameObject.FindWithTag("MainCamera");
        _cameraTween = m_Camera.GetComponent<TweenPosition>();
        _cameraFollow = m_Camera.GetComponent<FollowTarget>();

        // The bar stays undraggable until RockerBarCan enables it after the camera move.
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = false;
        m_RockerBar.GetComponent<DragRecognizer>().enabled = false;
        _rockerBarSwitch = m_RockerBar.GetComponent<RockerBarSwitch>();

        cameraBeforePos = m_Camera.transform.position;

        //开启拉杆的条件
        Collider2DEvent.Get(m_LeftTrigger).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Player")
            {
                _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
                StartWork();
            }
        };
	}

    void Update()
    {
        //机关控制部分
        if (_dragPullRing.isLeave && isWork)
        {
            _trainMove.BackSmokePlay();
            RockerBarCannot();
            // isWork is cleared in the same frame, so a ring that stays released does not start
            // TimeOrder again.
            StartCoroutine("TimeOrder");
            isWork = false;
        }
    }

    void StartWork()
    {
        //开启触发器
        collider2D.enabled = true;
        //开启时开始让红绿灯变化
        trafficLightAnim.SetBool("isRed", true);
        App.MgrAudio.Stop("bleeps_loop");
        isWork = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            collider2D.enabled = false;
            TrainCannotControl();
            Invoke("CameraEnter", 1);
        }
    }

    /// <summary>
    /// Timeline from the ring release: camera returns at 2 s; following, green light and bleeps
    /// loop at 3.8 s; player control at 4.3 s; bleeps stop at 7.3 s.
    /// </summary>
    IEnumerator TimeOrder()
    {
        yield return new WaitForSeconds(2);
        CameraExit();
        yield return new WaitForSeconds(1.8f);
        _cameraFollow.isFollow = true;
        trafficLightAnim.SetBool("isRed", false);
        App.MgrAudio.Play("bleeps_loop", true);
        yield return new WaitForSeconds(0.5f);
        TrainCanControl();
        yield return new WaitForSeconds(3);
        App.MgrAudio.Stop("bleeps_loop");
        StopCoroutine("TimeOrder");
    }

    void CameraEnter()
    {
        _cameraFollow.isFollow = false;
        // The tween starts from the follow camera's current spot, and CameraExit plays it in
        // reverse back to that spot.
        _cameraTween.from = new Vector3(_cameraFollow.target.position.x + _cameraFollow.deviation.x, 
            _cameraFollow.target.position.y + _cameraFollow.deviation.y, cameraBeforePos.z);
        _cameraTween.to = cameraTargetPosition;
        _cameraTween.method = UITweener.Method.EaseOut;
        _cameraTween.PlayForward();
        StartCoroutine("RockerBarCan");
    }

    void CameraExit()
    {
        _cameraTween.method = UITweener.Method.EaseIn;
        _cameraTween.PlayReverse();
    }
    /// <summary>
    /// 开启拉杆动作
    /// </summary>
    /// <returns></returns>
    IEnumerator RockerBarCan()
    {
        yield return new WaitForSeconds(1.8f);
        _rockerBarSwitch.RockerBarTweenPlay();
        yield return new WaitForSeconds(0.5f);
        m_RockerBar.GetComponent<DragRecognizer>().enabled = true;
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = true;
    }
    /// <summary>
    /// 关闭拉杆动作
    /// </summary>
    void RockerBarCannot()
    {
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = false;
        m_RockerBar.GetComponent<DragRecognizer>().enabled = false;
    }

    void TrainCanControl()
    {
        _trainMove.stopMove = false;
        _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
    }
    void TrainCannotControl()
    {
        _trainMove.stopMove = true;
        _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
    }

    public IEnumerator SomethingAfterBarRight()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < targetTerrain.Length; i++)
        {
            // With the bar to the right, the target terrain pieces become triggers, so the train
            // passes through them; SomethingAfterBarLeft makes them solid again.
            targetTerrain[i].GetComponent<PolygonCollider2D>().isTrigger = true;
        }
        _spriteOrdeManage.redBarSprite.sortingOrder = _spriteOrdeManage.barUpOrde;
        _spriteOrdeManage.rockerBarDockSprite.sortingOrder = _spriteOrdeManage.dockUpOrde;
    }

    public IEnumerator SomethingAfterBarLeft()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < targetTerrain.Length; i++)
        {
            targetTerrain[i].GetComponent<PolygonCollider2D>().isTrigger = false;
        }
        _spriteOrdeManage.redBarSprite.sortingOrder = _spriteOrdeManage.barDownOrde;
        _spriteOrdeManage.rockerBarDockSprite.sortingOrder = _spriteOrdeManage.dockDownOrde;
    }
}
