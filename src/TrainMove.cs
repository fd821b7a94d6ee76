/*
 * Moves a three-car train on rails from touch input. Long presses on either half of the screen set
 * a direction, PlayerControlled turns it into driveAcceleration or a brake request, and Dynamic
 * pushes the car bodies while they are under the speed cap. TrainControlManage then acts by mode:
 * player drive, scripted wheel speed, held still, or airborne. Each FixedUpdate runs Dynamic,
 * GetPlySpeed and TrainControlManage in that order, so Dynamic uses the previous step's mode and
 * drive. Other scripts steer the train through _trainControl, stopMove and pcControlSpeed.
 */
using UnityEngine;

public class TrainMove : MonoBehaviour {

    public enum TrainControl
    {
        PlayerControl,
        PCControl,
        NobodyControl,
        CannotControl
    }

    /// <summary>
    /// Set by other scripts; PlayerControl and CannotControl also swap with each other as the
    /// watched wheel leaves or touches Terrain.
    /// </summary>
    public TrainControl _trainControl;
    public GameObject trainBodyHead;
    public GameObject trainBodyMiddle;
    public GameObject trainBodyRear;
    public GameObject COMofHead;
    public GameObject COMofMiddle;
    public GameObject COMofRear;
    public GameObject[] Wheels;
    public GameObject[] MinorWheels;

    /// <summary>
    /// When true, StopMove locks every wheel's rotation; Dynamic drives only under PlayerControl
    /// with this false.
    /// </summary>
    public bool stopMove;
    public bool isSpeedUp;
    /// <summary>
    /// Head body's speed magnitude truncated to an int, used for sound, smoke and brake strength.
    /// </summary>
    public int plySpeed;
    //实际受到的促使火车前进的力
    public float driveAcceleration;
    //火车的实际速度
    public Vector2 actualVelocity;

    public float currentVelocity;

    private bool frontMove;
    private bool rightMove;
    private bool leftMove;

    public ParticleSystem _smoke;
    public ParticleSystem _backSmoke;
    public Animator[] brakeSpark;
    /// <summary>
    /// Lets the brake effect fire once per stop; Dynamic and PCControl mode re-arm it.
    /// </summary>
    private bool isBrake = true;

    private bool onLand;
	//在平行于铁轨的方向上最大的前进速度
	public float frontMaxSpeed = 10.0f;
    public float backMaxSpeed = 5f;
    public float speedUpTime = 3.0f;

    public float setAcceleration = 40f;

    [System.NonSerialized]
    public float pcControlSpeed = 2f;

    public bool canBack = true;

	// Use this for initialization
	void Start () {
        trainBodyHead.rigidbody2D.centerOfMass = COMofHead.transform.localPosition;
        trainBodyMiddle.rigidbody2D.centerOfMass = COMofMiddle.transform.localPosition;
        trainBodyRear.rigidbody2D.centerOfMass = COMofRear.transform.localPosition;

        canBack = true;

        OnLandListener();
	}

    void OnLandListener()
    {
        // Only Wheels[1] is watched, so Wheels needs at least two entries; Stay reasserts onLand
        // each contact step, so only an exit clears it.
        Collider2DEvent.Get(Wheels[1]).Event_ColliderEnter2D += delegate(GameObject go, Collision2D other)
        {
            if (other.gameObject.tag == "Terrain")
            {
                onLand = true;
            }
        };

        Collider2DEvent.Get(Wheels[1]).Event_ColliderStay2D += delegate(GameObject go, Collision2D other)
        {
            if (other.gameObject.tag == "Terrain")
            {
                onLand = true;
            }
        };

        Collider2DEvent.Get(Wheels[1]).Event_ColliderExit2D += delegate(GameObject go, Collision2D other)
        {
            if (other.gameObject.tag == "Terrain")
            {
                onLand = false;
            }
        };

        Collider2DEvent.Get(Wheels[1]).Event_TriggerEnter2D += delegate(GameObject go, Collider2D other)
        {
            if (other.tag == "Soil")
            {
                frontMaxSpeed = 4;
                // Above speed 7, each body gets a backward push of 20000 along its local x, with
                // gravity scale set to 1.
                if (plySpeed > 7)
                {
                    //阻力移动
                    TrainAddRelativeForce(-Vector2.right * 200f * 100, 1);
                }

            }
        };

    }
	
	// Update is called once per frame
    void FixedUpdate()
    {
        Dynamic();
        GetPlySpeed();
        TrainControlManage();
    }

    void Update() 
    {
        actualVelocity = trainBodyHead.rigidbody2D.velocity;
        TrainParticle();
        // Fires when the train is held, moving right faster than 1, backing is allowed and the
        // brake is armed; clearing isBrake keeps it to one burst.
        if (stopMove && isBrake && canBack && actualVelocity.x > 1)
        {
            BrakeParticle();
            isBrake = false;
        }

        TrainAudios();
    }

    /// <summary>
    /// 声音的处理
    /// </summary>
    void TrainAudios()
    {
        // Pitch and volume are rewritten from plySpeed every frame: 3 gives pitch 0.7 and volume
        // 0.21; 9 gives pitch 0.9 and volume 0.4; at 0 no pitch branch runs, so pitch keeps its
        // last value and volume is 0.
        AudioSource _audio = App.MgrAudio.Play("train_loop", true, 0);
        if (plySpeed >= 1 && plySpeed <= 7)
        {
            _audio.pitch = 0.7f;
        }
        else if (plySpeed >= 8 && plySpeed <= 11)
        {
            _audio.pitch = plySpeed * 0.1f;
        }
        else if (plySpeed >= 12)
        {
            _audio.pitch = 1.1f;
        }

        if (plySpeed <= 5)
        {
            _audio.volume = plySpeed * 0.07f;
        }
        else
        {
            _audio.volume = 0.4f;
        }
    }

    /// <summary>
    /// 火车控制方式的管理者
    /// </summary>
    void TrainControlManage()
    {
        switch (_trainControl)
        {
            case TrainControl.PlayerControl:
                PlayerControlled();
                StopMove();
                // Leaving the ground under player control hands the train to CannotControl, which
                // hands it back once the wheel lands.
                if (!onLand)
                {
                    _trainControl = TrainControl.CannotControl;
                }
                break;
            case TrainControl.PCControl:
                PCControlMove(pcControlSpeed);
                StopMove();
                isBrake = true;
                break;
            case TrainControl.NobodyControl:
                StopMove();
                break;
            case TrainControl.CannotControl:
                // The rail push below still runs in the landing step. rightMove pushes the head
                // forward and down and the rear down; leftMove pushes the head back harder.
                // Clearing stopMove lets Dynamic drive again after landing.
                if (onLand)
                {
                    _trainControl = TrainControl.PlayerControl;
                }
                //铁轨对火车的刚体施加力
                if (rightMove)
                {
                    trainBodyHead.rigidbody2D.AddRelativeForce(new Vector2(100, -200));
                    trainBodyRear.rigidbody2D.AddRelativeForce(-Vector2.up * 200);
                    for (int i = 0; i <= Wheels.Length - 1; i++)
                    {
                        Wheels[i].rigidbody2D.AddTorque(-40);
                    }
                }
                else if (leftMove)
                {
                    trainBodyHead.rigidbody2D.AddRelativeForce(new Vector2(-500, -200));
                    for (int i = 0; i <= Wheels.Length - 1; i++)
                    {
                        Wheels[i].rigidbody2D.AddTorque(40);
                    }
                }
                stopMove = false;
                break;
        }
    }

    void TrainParticle()
    {
        // Up to speed 7, smoke speed follows the head's x velocity; above that it is 7 or -7 by
        // direction, and unchanged while x velocity is between -1 and 1.
        if (plySpeed <= 7)
        {
            _smoke.startSpeed = actualVelocity.x;
        }
        else
        {
            if (actualVelocity.x > 1)
            {
                _smoke.startSpeed = 7;
            }
            if (actualVelocity.x < -1)
            {
                _smoke.startSpeed = -7;
            }
        }

        // Emission is 3.5 at speeds 0 to 4, equals plySpeed from 5 to 10 (8 gives 8), and is 10
        // above that.
        if (plySpeed <= 4)
        {
            _smoke.emissionRate = 3.5f;
            _smoke.startSize = 2.6f;
        }
        else if (plySpeed > 10)
        {
            _smoke.emissionRate = 10;
            _smoke.startSize = 3;
        }
        else
        {
            _smoke.emissionRate = plySpeed;
            _smoke.startSize = 3;
        }
    }

    /// <summary>
    /// 刹车的时候的特效
    /// </summary>
    void BrakeParticle()
    {
        BackSmokePlay();
        brakeSpark[0].Play("BigBrake Animation", -1, 0);
        brakeSpark[1].Play("SmallBrake Animation", -1, 0);
        brakeSpark[2].Play("SmallBrake Animation", -1, 0);
        //阻力移动
        TrainAddRelativeForce(-Vector2.up * plySpeed * 200, 1);
        if (plySpeed > 4)
        {
            App.MgrAudio.Play("brake-squeel", false, 0.8f);
            App.MgrAudio.MultPlay("brakes-air", 0.8f);
        }
        else
        {
            App.MgrAudio.Play("brake-squeel", false, 0.4f);
            App.MgrAudio.MultPlay("brakes-air", 0.4f , 2.0f);
        }
        
    }

    /// <summary>
    /// 倒车的粒子效果
    /// </summary>
    public void BackSmokePlay()
    {
        _backSmoke.Play();
    }

    /// <summary>
    /// 控制器判断之后动力学作用
    /// </summary>
    void Dynamic() 
    {
        // Only drive above 5 counts as forward, so zero drive also takes the reverse branch, where
        // it adds no force.
        if (driveAcceleration > 5)
        {
            //这是开始加速的前进
            frontMove = true;
        }
        else
        {
            //这是开始加速的后退
            frontMove = false;
        }
        //只有在用户控制的情况下可以开动
        if (_trainControl == TrainControl.PlayerControl && stopMove == false)
        {
            isBrake = true;
            if (frontMove)
            {
                // The push of driveAcceleration × 10 (400 at the default 40) is applied only while
                // no car's x velocity is above frontMaxSpeed. The wheel torque below runs either
                // way.
                if (trainBodyHead.rigidbody2D.velocity.x <= frontMaxSpeed)
                    if (trainBodyMiddle.rigidbody2D.velocity.x <= frontMaxSpeed)
                        if (trainBodyRear.rigidbody2D.velocity.x <= frontMaxSpeed)
                        {
                            trainBodyHead.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                            trainBodyMiddle.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                            trainBodyRear.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                        }
                for (int i = 0; i <= Wheels.Length - 1; i++)
                {
                    Wheels[i].rigidbody2D.AddTorque(-20);
                }
            }
            else if(canBack)
            {
                // Reverse drive is negative, so the same right vector pushes backward, and only
                // while no car moves left faster than backMaxSpeed.
                if (trainBodyHead.rigidbody2D.velocity.x >= -backMaxSpeed)
                    if (trainBodyMiddle.rigidbody2D.velocity.x >= -backMaxSpeed)
                        if (trainBodyRear.rigidbody2D.velocity.x >= -backMaxSpeed)
                        {
                            trainBodyHead.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                            trainBodyMiddle.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                            trainBodyRear.rigidbody2D.AddRelativeForce(Vector2.right * driveAcceleration * 10);
                        }


            }
        }
    }

    /// <summary>
    /// 摇控车控制方式
    /// </summary>
    /// <param name="speed"></param>
    void PCControlMove(float speed)
    {
        // Scripted mode sets each wheel's x velocity directly and keeps its y, so gravity still
        // acts; a negative speed backs the train.
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            Wheels[i].rigidbody2D.velocity = new Vector2(speed, Wheels[i].rigidbody2D.velocity.y);
        }
        for (int i = 0; i <= MinorWheels.Length - 1; i++)
        {
            MinorWheels[i].rigidbody2D.velocity = new Vector2(speed, MinorWheels[i].rigidbody2D.velocity.y);
        }
    }

    void StopMove()
    {
        if (stopMove)
        {
            // Freezing wheel rotation acts as the brake while stopMove is set; the else branch
            // frees the wheels again.
            for (int i = 0; i <= Wheels.Length - 1; i++)
            {
                Wheels[i].rigidbody2D.fixedAngle = true;
            }
            for (int i = 0; i <= MinorWheels.Length - 1; i++)
            {
                MinorWheels[i].rigidbody2D.fixedAngle = true;
            }
        }
        else
        {
            for (int i = 0; i <= Wheels.Length - 1; i++)
            {
                Wheels[i].rigidbody2D.fixedAngle = false;
            }
            for (int i = 0; i <= MinorWheels.Length - 1; i++)
            {
                MinorWheels[i].rigidbody2D.fixedAngle = false;
            }
        }
    }

    void GetPlySpeed() 
    {
        // Truncates, so 7.9 becomes 7; vertical motion counts too.
        plySpeed = (int)trainBodyHead.rigidbody2D.velocity.magnitude;
    }

    /// <summary>
    /// Every caller also resets all three bodies' gravity scale to the value passed; the force is
    /// in each body's local axes.
    /// </summary>
    public void TrainAddRelativeForce(Vector2 force, int gravityScale)
    {
        trainBodyHead.rigidbody2D.gravityScale = gravityScale;
        trainBodyMiddle.rigidbody2D.gravityScale = gravityScale;
        trainBodyRear.rigidbody2D.gravityScale = gravityScale;
        trainBodyHead.rigidbody2D.AddRelativeForce(force);
        trainBodyMiddle.rigidbody2D.AddRelativeForce(force);
        trainBodyRear.rigidbody2D.AddRelativeForce(force);
    }

    void PlayerControlled() 
    {
        if (rightMove)
        {
            driveAcceleration = setAcceleration;
            stopMove = false;
        }
        else if (leftMove)
        {
            // Pressing left while still moving right at 1 or more requests a brake; only below
            // that does it drive back with -setAcceleration (-40 by default).
            if (actualVelocity.x >= 1)
            {
                stopMove = true;
            }
            else
            {
                driveAcceleration = -setAcceleration;

            }
        }
        else 
        {
            driveAcceleration = 0;
        }
    }

    void OnFingerUp(FingerEvent fingerEvent)
    {
        GameObject _object = UICamera.currentObject;
        // Releases over objects on layers 8, 5, 10 or 11 are ignored. Any other release clears
        // both directions and, under player control, frees the brake.
        if (_object.layer != 8 && _object.layer != 5 && _object.layer != 10 && _object.layer != 11)
        {
            rightMove = false;
            leftMove = false;
            if (_trainControl == TrainControl.PlayerControl)
            {
                stopMove = false;
            }
        }
    }
    void OnLongPress(LongPressGesture gesture)
    {
        GameObject _object = UICamera.currentObject;
        if (_object.layer != 8 && _object.layer != 5 && _object.layer != 10 && _object.layer != 11)
        {
            // Screen split at half width: on a 1000-pixel screen, a press at x = 600 drives right
            // and one at 400 drives left.
            if (gesture.Position.x >= Screen.width * 0.5f)
            {
                rightMove = true;
                leftMove = false;
            }
            else
            {
                leftMove = true;
                rightMove = false;
            }
        }
    }
}
