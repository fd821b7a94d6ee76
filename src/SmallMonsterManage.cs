/*
 * Controls one small monster that is tapped to hop onto a free train slot, or long-pressed,
 * dragged and dropped onto a slot, and falls away if dropped out of range. _mosterPosition holds
 * its state: OnStation until first picked, OnFinger while held, Jump during the hop coroutine,
 * OnTrain once seated, Discard after a bad drop, Hide while sunk. Update reads the station's
 * monsterCan and monsterCannot flags to switch the collider and runs the long-press timer. The
 * press, release and click handlers wired in MonsterEvent share canClick, canPress and mypress
 * with the coroutines to decide which gesture wins.
 */
using UnityEngine;
using System.Collections;

public class SmallMonsterManage : MonoBehaviour {


	public SmallMonsterStation _smallMonsterStation;//Script To Script  monsterStation
	DragPullRing _dragPullRing;//拖动 拉环
  
	Animator anim;
	GameObject monster;
	public GameObject monsterPicture;
	GameObject cameraGameObject;
  
	float[] dis;//distance 
	int monsterOrde;//Pitcture  OrdeLayer
	bool mypress;//按下
	/// <summary>
	/// Stays true until the first tap or the first press held past 0.18 s; once false, taps are
	/// ignored and each release goes through JudgePosition.
	/// </summary>
	bool canClick;//可以点击(禁止计时器出现)
	/// <summary>
	/// Gates the press handler; cleared while sunk or jumping and set again once the monster
	/// settles on the train.
	/// </summary>
	bool canPress;//可以拖动
	float pressTime=0.0f;//按压计时器时间
	/// <summary>
	/// Slot the jump coroutine parents the monster to, taken from the station's random pick on a
	/// tap or from the nearest slot on a drop.
	/// </summary>
	Transform targetTransform;//期望getStation（SelectTransform) 返回的transform
	/// <summary>
	/// Set when a Monster-tagged collider with the same parent enters this trigger; cleared by a
	/// press and by ComeUp. ComeDown sinks the monster only while it is set.
	/// </summary>
	bool isCollider;

	public MonsterPosition _mosterPosition;

	public enum MonsterPosition{OnStation,Discard,OnFinger,Jump,OnTrain,Hide}


	void Start () {
	
		anim = monsterPicture.GetComponent<Animator>();
		monster = this.gameObject;		
		monsterOrde = monsterPicture.GetComponent<SpriteRenderer>().sortingOrder;

		canClick = true;
		canPress = true;
		//过站之前不能碰撞
		if (_mosterPosition == MonsterPosition.OnStation)
		{
			// A monster that starts at the station has no collider until monsterCan turns it on 2
			// s later.
			monster.collider2D.enabled = false;          
		}

		// Start needs an active object tagged PullRing carrying DragPullRing; without one the
		// lookup fails before MonsterEvent wires the handlers.
		_dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();

		MonsterEvent();
	
	}
	
	// Update is called once per frame
	void Update () {

        //消除可能带来的旋转角度
        transform.localRotation=Quaternion.identity;
       
		if(_mosterPosition==MonsterPosition.OnStation)
		{
			if(this._smallMonsterStation.monsterCan)
			{
				anim.SetBool("isHappy", true);
				// Update keeps starting this coroutine every frame until the first copy clears
				// monsterCan 2 s later and stops the others.
				StartCoroutine("SmallMonsterColliderTrue");
			}
			// monsterCannot is cleared 1 s later; until then this branch runs every frame, keeping
			// the collider off and starting another copy of the coroutine each time.
			if(this._smallMonsterStation.monsterCannot)
			{
				anim.SetBool("isHappy", false);
				monster.collider2D.enabled = false;
				StartCoroutine("SmallMonsterStationMonsterCannotFalse");
			}
		}
		MonsterPress();
		
	}

	/// <summary>
	/// 小怪物Collider为True 
	/// </summary>
	/// <returns>The small monster collider.</returns>
	IEnumerator SmallMonsterColliderTrue()
	{
		yield return new WaitForSeconds(2.0f);
		monster.collider2D.enabled = true;		
		// Clearing the flag stops Update from starting the coroutine again, and the copies it
		// started meanwhile are stopped, so none turns the collider on during a jump.
		this._smallMonsterStation.monsterCan = false;
		StopCoroutine("SmallMonsterColliderTrue");
	}
	/// <summary>
    /// 小怪物离开小火车之后消失Collider为 False 
	/// </summary>
	/// <returns>The small monster station monster cannot false.</returns>
	IEnumerator SmallMonsterStationMonsterCannotFalse()
	{
		yield return new WaitForSeconds(1.0f);	
		this._smallMonsterStation.monsterCannot = false;
	}

	/// <summary>
	/// QTE检测到怪物,怪物从下方慢慢升起
	/// </summary>
	public void ComeUp()
	{
		// Only a hidden monster rises; isCollider is cleared in either case, so ComeDown acts only
		// after a new overlap.
		if (_mosterPosition == MonsterPosition.Hide)
        {            
			StartCoroutine("MonsterComeUp");           
		}
		isCollider = false;
	}

	/// <summary>
	/// QTE检测到怪物后，没有及时拉回，怪物下沉
	/// </summary>
	public void ComeDown()
	{
		if (_mosterPosition == MonsterPosition.OnTrain && isCollider)
		{
			isCollider = false;
			MonsterComeDown();
		}
	}
    /// <summary>
    /// 缓慢升起，怪物接受拖动
    /// </summary>
    /// <returns>The come up.</returns>
	IEnumerator MonsterComeUp()
	{
		// State and collider change before the 0.35 s wait, so a ComeDown in that window finds
		// OnTrain and can stop this coroutine.
		_mosterPosition = MonsterPosition.OnTrain;
		monster.collider2D.enabled = true;
		yield return new WaitForSeconds(0.35f);
		// Returns to the slot origin at scale 1.05, the same rest pose MonsterToTrainMove ends in.
		TweenPosition.Begin(monster, 0.2f, new Vector3(0, 0, 0));
		TweenScale.Begin(monster, 0.2f, new Vector3(1.05f, 1.05f, 1.05f));
		yield return new WaitForSeconds(0.25f);
		canPress = true;
		monster.GetComponent<UIDragObject>().enabled = true;

	}
	void MonsterComeDown()
	{
		// Stopping by name works because MonsterComeUp is started with the string form of
		// StartCoroutine.
		StopCoroutine("MonsterComeUp");
		_mosterPosition = MonsterPosition.Hide;
		monster.collider2D.enabled = false;
		// Sinks 1.2 below the slot at 0.8 scale with dragging off; Hide is the state ComeUp checks
		// before raising it again.
		TweenPosition.Begin(monster, 0.2f, new Vector3(0, -1.2f, 0));
		TweenScale.Begin(monster, 0.2f, new Vector3(0.8f, 0.8f, 1f));
		canPress = false;
		monster.GetComponent<UIDragObject>().enabled = false;
	}

    /// <summary>
    /// 小怪物进入拖动状态
    /// </summary>
	void MonsterPress()
	{
		// Called every frame from Update. While held with canClick true, pressTime grows; past
		// 0.18 s the press becomes a drag with scale 1.3, the onPress animation, sorting order 100
		// and a touch sound, and canClick is cleared. At 60 fps that takes 11 frames.
		if (mypress)
		{
			if (canClick)
			{
				pressTime += Time.deltaTime;
				if (pressTime > 0.18f)
				{
					TweenScale.Begin(monster, 0.02f, new Vector3(1.3f, 1.3f, 1f));//tween height=1.3
					anim.SetBool("onPress", true);//stop walk
					monsterPicture.GetComponent<SpriteRenderer>().sortingOrder = 100;//上升到最前面
					canClick = false;
					// Integer Range excludes 6, so the clip is monster_touch_1 to monster_touch_5.
					int rand = Random.Range(1, 6);
					App.MgrAudio.MultPlay("monster_touch_" + rand, 1.0f, 1.0f);
				}
			}
			else
			{
				// After the first long press, later holds get the lifted pose every frame with no
				// delay.
				TweenScale.Begin(monster, 0.02f, new Vector3(1.3f, 1.3f, 1f));//tween height=1.3
				anim.SetBool("onPress", true);//stop walk
				monsterPicture.GetComponent<SpriteRenderer>().sortingOrder = 100;//上升到最前面
			}


		}
	}
    /// <summary>
    /// 小怪物点击按压后 放开  响应的方法 Onpress事件中
    /// </summary>
	void MonsterEvent()
	{
/////////////////////////////////////////onPress//////////////////////////////////

		UIEventListener.Get(this.gameObject).onPress += (go, isDown) =>
		{
			if (isDown)  //pressing    //（规定1）
			{
                // 在规定过站前 和规定过站后的第一次按压才有效
				if (canPress)  //过 站 前 和 过 站 后 的 一 次 按 压
				{
					// Taking a monster from the station first calls PullRingJoin; then it is
					// unparented and loses its Rigidbody2D, so physics no longer moves it while
					// held.
					mypress = true;
					if (this._mosterPosition == MonsterPosition.OnStation)//如果怪物在小火车上则拉回
					{
						_dragPullRing.PullRingJoin();
					}
					anim.SetBool("isDiscard", false);
					_mosterPosition = MonsterPosition.OnFinger;//anyWhere
					// A null parent is what JudgePosition checks to tell a held monster from a
					// seated one.
					monster.transform.parent = null;

					if (monster.GetComponent<Rigidbody2D>() != null)
						Destroy(monster.rigidbody2D);
				}

                // Presses after the first gesture play the touch sound here, since MonsterPress
                // plays it only while canClick is true.
                if (!canClick)  //点击 且第一次按压放开后有效
                {
                     int rand = Random.Range(1, 6);
                     App.MgrAudio.MultPlay("monster_touch_" + rand, 1.0f, 1.0f);
                }
                isCollider = false;

			}

			else  // 放开  //定规2）放开点击才有效
			{
				mypress = false;
				pressTime = 0;
				// If the press removed the body, a kinematic, gravity-free Rigidbody2D is added
				// back; DiscardMonster later makes it fall.
				if (monster.GetComponent<Rigidbody2D>() == null)
				{
					monster.AddComponent<Rigidbody2D>();
					monster.GetComponent<Rigidbody2D>().isKinematic = true;
					monster.GetComponent<Rigidbody2D>().gravityScale = 0;
				}
                //只有 点击(不是自由行走） 且规定2）才有效
				if (!canClick) //规定1） 且 规定2 ）
				{
					// A release before any gesture leaves canClick true, so that gesture is
					// handled by onClick as a tap.
					JudgePosition();//规定3） then  
				}
			}

		};

		/////////////////////////////////////////onClick//////////////////////////////////
		UIEventListener.Get(this.gameObject).onClick += (go) =>
		{
			
		  // A tap counts only while canClick is true: the station picks a free slot first, then
		  // the monster jumps to it.
		  if (canClick)
		  {
					_smallMonsterStation.SelectTransform();
					MonsterJump();//腾空位置
					canClick = false;
		  }
		
		
			
		};
	}

    /// <summary>
    /// 点击跳上小火车
    /// </summary>
	void MonsterJump()
	{
		// Reads assignTransform, so SelectTransform must run first, as the click handler does.
		targetTransform = this._smallMonsterStation.assignTransform;
		_mosterPosition = MonsterPosition.Jump;
		StartCoroutine("MonsterToTrainMove");
		anim.SetBool("isHappy", false);
	}

	/// <summary>
	/// Acts only on a held, unparented monster. The drop area runs in y from slot 0 minus 2 to slot
	/// 0 plus 4 and in x from slot 5 minus 0.9 to slot 0 plus 0.9, so it is non-empty only when
	/// slot 0 lies right of slot 5. Inside, the monster jumps to a slot; outside it is discarded.
	/// </summary>
	void JudgePosition()
    {
        //已经不在跳动的状态
        if(_mosterPosition==MonsterPosition.OnFinger && monster.transform.parent==null)
        {
            //如果在响应范围内
            if (monster.transform.position.y < this._smallMonsterStation.monsterTransform[0].position.y+4 && monster.transform.position.y >this._smallMonsterStation.monsterTransform[0].position.y-2
                && monster.transform.position.x < this._smallMonsterStation.monsterTransform[0].position.x + 0.9f && monster.transform.position.x > this._smallMonsterStation.monsterTransform[5].position.x - 0.9f)
            {
                    for (int f = 0; f < this._smallMonsterStation.monsterTransform.Length; f++ )
                    {
                        // The last slot within 0.9 on x wins; if none matches and the gap rule
                        // below does not apply, targetTransform keeps its earlier value.
                        if (monster.transform.position.x<=(this._smallMonsterStation.monsterTransform[f].position.x+0.9f)&&monster.transform.position.x>(this._smallMonsterStation.monsterTransform[f].position.x-0.9f))//怪物坐标 在间隔（0.9f,-0.9f)选择跳动坐标
                        {	
							targetTransform = this._smallMonsterStation.monsterTransform[f];
						}
						// Example: slot 2 at x = 2 and slot 3 at x = -2 give the gap (-1.1, 1.1];
						// a drop at 0.5 is at or above the midpoint 0, so slot 2 is chosen.
						if (monster.transform.position.x <= (this._smallMonsterStation.monsterTransform[2].position.x - 0.9f) && monster.transform.position.x > (this._smallMonsterStation.monsterTransform[3].position.x + 0.9f))//（2,3）之间
						{
							if (monster.transform.position.x >= (this._smallMonsterStation.monsterTransform[2].position.x + this._smallMonsterStation.monsterTransform[3].position.x)*0.5f)
							{
								targetTransform = this._smallMonsterStation.monsterTransform[2];
							}
							else
							{
								targetTransform = this._smallMonsterStation.monsterTransform[3];
							}
                            
						}
                    }
                    StartCoroutine("MonsterToTrainMove");
                    _mosterPosition = MonsterPosition.Jump;
            }
            else//大于Y轴倍宽
            {
                _mosterPosition = MonsterPosition.Discard;
                anim.SetBool("isDiscard", true);
                DiscardMonster();
            }       
        
        }
    }
    /// <summary>
    /// 怪物坐对应坐标位置slerp起跳（有效）
    /// </summary>
    /// <returns>The to train move.</returns>
	IEnumerator MonsterToTrainMove()
	{	    
		// Takes about 1.45 s: 0.3 s crouch, 0.7 s arc with the picture raised 3 then lowered 2.7
		// while the root tweens to 1.8 above the slot, 0.25 s settle to the slot origin, then 0.2
		// s before drag and presses return.
		monster.collider2D.enabled = false;//禁止在空中碰撞
		monster.GetComponent<UIDragObject>().enabled = false;//禁止接收Drag(此时不是OnFinger)
		canClick = false;
		canPress = false;
		anim.SetBool("isJump", true);
		anim.SetBool("onPress", false);
		yield return new WaitForSeconds(0.3f);		
		// Parenting to the slot makes the following tweens run relative to it, so the monster
		// moves with the train.
		monster.transform.parent = targetTransform;//父物体变成火车//xyz归零

		//4个缓冲动画
		iTween.MoveBy(monsterPicture, iTween.Hash("y", 3f, "time", 0.35f, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(monsterPicture, iTween.Hash("y", -2.7f, "time", 0.35f, "delay", 0.35f, "easeType", iTween.EaseType.easeInCubic));
		TweenPosition.Begin(monster, 0.7f, new Vector3(0, 1.8f, 0));
		TweenScale.Begin(monster, 0.7f, new Vector3(1.05f, 1.05f, 1.05f));

		//做弹跳声音
		monsterPicture.GetComponent<SpriteRenderer>().sortingOrder = monsterOrde + 10;//坐标跳动时候，置于火车连接部之上
		// Integer Range excludes 3, so the clip is jump_tocar_1 or jump_tocar_2.
		int rand = Random.Range(1, 3);
		App.MgrAudio.MultPlay("jump_tocar_" + rand, 0.8f, 1.0f);

		yield return new WaitForSeconds(0.7f);
		monsterPicture.GetComponent<SpriteRenderer>().sortingOrder = monsterOrde + 1;//降序在火车上方
		monster.collider2D.enabled = true;
		anim.SetBool("isJump", false);
		TweenPosition.Begin(monster, 0.25f, new Vector3(0, 0, 0));
		yield return new WaitForSeconds(0.25f);
		_mosterPosition = MonsterPosition.OnTrain;
		SpringPosition.Begin(monsterPicture, new Vector3(0, 0, 0), 15);

		yield return new WaitForSeconds(0.2f);
		monsterPicture.GetComponent<SpriteRenderer>().sortingOrder = monsterOrde;//怪物原始图片降序调整
		monster.GetComponent<UIDragObject>().enabled = true;
		canPress = true;		
		StopCoroutine("MonsterToTrainMove");
	}
    /// <summary>
    /// 丢弃小怪物：动态图上更换为另外一个动画状态，jump=false
    /// </summary>
	void DiscardMonster()
	{
		// A release already adds a kinematic body, so the else branch is the usual path, turning
		// on gravity and dynamics so the monster falls.
		if (monster.GetComponent<Rigidbody2D>() == null)//添加rigidbody2d
			monster.AddComponent<Rigidbody2D>();
		else//更改rigidbody为饱满状态
		{
			monster.GetComponent<Rigidbody2D>().gravityScale = 1;
			monster.GetComponent<Rigidbody2D>().isKinematic = false;

		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
        //链接部和小怪物碰撞，并且在火车上发出声音
        if (col.tag == "Monster" && col.transform.parent == monster.transform.parent )
        {
            isCollider = true; //开始QTE
            if (_mosterPosition == MonsterPosition.OnTrain)//判断小怪物状态 发出声音
            {
                int rand = Random.Range(1, 8);
                App.MgrAudio.Play("monster_oh_" + rand, false, 1.0f, 1.0f);
            }
        }

        //和球碰撞
        if (col.tag == "Ball")
        {
            // A ball hit plays the jump animation and a sound in any state; JudgePosition is not
            // involved, and isJump is cleared 1 s later.
            anim.SetBool("isJump", true);
            int rand = Random.Range(1, 8);
            App.MgrAudio.Play("monster_oh_" + rand, false, 1.0f, 1.0f);
            Invoke("JumpAnimationFalse", 1);//碰撞后第一时间回复jump为false    
        }

     
	}
    void JumpAnimationFalse()
    {
        anim.SetBool("isJump", false);
   
    }




}
