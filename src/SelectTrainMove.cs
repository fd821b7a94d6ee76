/*
 * Drives a train made of three physics bodies and their wheels. Start moves each body's centre of
 * mass to a marker object. FixedUpdate sets every wheel's horizontal velocity to pcControlSpeed
 * while pcMove is set; otherwise it locks or frees wheel rotation according to stopMove. Update
 * fires the brake smoke once each time stopMove turns on and tunes the chimney smoke from this
 * object's own horizontal speed.
 */
using UnityEngine;


public class SelectTrainMove : MonoBehaviour
{
    public GameObject trainBodyHead, trainBodyMiddle, trainBodyRear;//火车头体
    public GameObject COMofHead, COMofMiddle, COMofRear;//火车头体COM物理中心
    public GameObject[] Wheels, MinorWheels;
    public bool stopMove, pcMove;
    public ParticleSystem _smoke, _backSmoke;
    public float pcControlSpeed = 2.0f;//pc端控速
    private bool isBrake = true;//smoke


    #region 移动物理模块
    void Start()
    {
        // centerOfMass is in the rigidbody's local space and localPosition is relative to the
        // marker's parent, so the two agree when each marker is a child of its body.
        trainBodyHead.rigidbody2D.centerOfMass = COMofHead.transform.localPosition;
        trainBodyMiddle.rigidbody2D.centerOfMass = COMofMiddle.transform.localPosition;
        trainBodyRear.rigidbody2D.centerOfMass = COMofRear.transform.localPosition;
    }
    void Update()
    {
        // isBrake works as a one-shot latch: the brake smoke plays on the first frame stopMove is
        // true and not again until stopMove has been false at least once, so stopping for 60
        // frames gives one burst.
        if (stopMove && isBrake)//给刹车加一个刹车的烟雾
        {
            BrakeParticle();
            isBrake = false;
        }
        else if (!stopMove) isBrake = true;
        TrainParticle();
    }

    void FixedUpdate()
    {
        //PC 更改      
        if (pcMove)
        {
            PCControlMove(pcControlSpeed);
        }
        else
        {
            StopMove();
        }
    }

    #endregion

    #region 粒子模块
    /// <summary>
    /// 冒烟
    /// </summary>
    private void TrainParticle()
    {
        // Speed bands use this object's x velocity: [3, 5) gives medium smoke, 5 and up faster
        // smoke with lifetime 1, anything below 3, reverse included, idle smoke. startLifetime is
        // set only in the fast band, so it stays 1 after slowing down.
        if (rigidbody2D.velocity.x >= 3 && rigidbody2D.velocity.x < 5)
        {
            _smoke.startSpeed = 1.2f;
            _smoke.emissionRate = 6;
        }
        else if (rigidbody2D.velocity.x >= 5)
        {
            _smoke.startSpeed = 1.4f;
            _smoke.startLifetime = 1;
            _smoke.emissionRate = 8;
        }
        else
        {
            _smoke.startSpeed = 0;
            _smoke.emissionRate = 3;
        }
    }
    private void BrakeParticle()
    {
        _backSmoke.Play();
    }
    #endregion

    #region 移动控制模块
    private void PCControlMove(float speed)
    {
        // Only x is overwritten each physics step; y is copied from the current velocity, so
        // gravity still acts vertically.
        for (int f = 0; f <= Wheels.Length - 1; f++)
        {

            Wheels[f].rigidbody2D.velocity = new Vector2(speed, Wheels[f].rigidbody2D.velocity.y);
        }
        for (int f = 0; f <= MinorWheels.Length - 1; f++)
        {

            MinorWheels[f].rigidbody2D.velocity = new Vector2(speed, MinorWheels[f].rigidbody2D.velocity.y);
        }
    }

    /// <summary>
    /// Runs every physics step while pcMove is off; fixedAngle true stops the wheels rotating, so
    /// stopMove acts as a brake and clearing it frees them again.
    /// </summary>
    private void StopMove()
    {
        if (stopMove)
        {
            for (int f = 0; f <= Wheels.Length - 1; f++)
            {

                Wheels[f].rigidbody2D.fixedAngle = true;
            }
            for (int f = 0; f <= MinorWheels.Length - 1; f++)
            {

                MinorWheels[f].rigidbody2D.fixedAngle = true;
            }
        }
        else
        {

            for (int f = 0; f <= Wheels.Length - 1; f++)
            {

                Wheels[f].rigidbody2D.fixedAngle = false;
            }
            for (int f = 0; f <= MinorWheels.Length - 1; f++)
            {

                MinorWheels[f].rigidbody2D.fixedAngle = false;
            }
        }
    }
    #endregion
}
