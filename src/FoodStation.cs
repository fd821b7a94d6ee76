/*
 * Runs a food station with two buttons that each spawn their own food. A click spawns one piece if
 * at least half of foodGapTime has passed, and holding a button repeats the spawn every
 * foodGapTime until release. Pressing a button also calls PullRingJoin. Pieces are named by a
 * counter that cycles from 1 to foodMaxNum; when a new piece reuses a name, the older piece is
 * removed through its DestoryFood coroutine. StationWarmingUp opens the exit bars at 2 s and
 * enables the buttons and food physics at 3 s. It must run before ButtonCanClick, which reads the
 * parents it finds; StationFinish closes the bars and strips the physics 4 s later.
 */
using UnityEngine;

public class FoodStation : MonoBehaviour 
{
	public enum StationType
	{
		FruitStation,
		MealStation,
		CandyStation,
	}
	public StationType _stationType=StationType.MealStation;
	DragPullRing _dragPullRing;
	public GameObject leftButton;
	public GameObject rightButton;
	public string leftButtonAudio;
	public string rightButtonAudio;
	Animator leftButtonAnim;
	Animator rightButtonAnim;
	public GameObject Food_1;
	public GameObject Food_2;
	public Transform foodSpawn_1;
	public Transform foodSpawn_2;
	public int foodMaxNum=5;
	/// <summary>
	/// Cycling name counters, seeded from the parents' child counts in ButtonCanClick.
	/// </summary>
	int foodNum_1;
	int foodNum_2;
	public float foodGapTime=1f;
	/// <summary>
	/// Seconds since the last click spawn; Update stops adding once a timer reaches foodGapTime.
	/// </summary>
	float leftFoodTime;
	float rightFoodTime;
	Transform foodTransform_1;
	Transform foodTransform_2;
	GameObject[] allFood;
	public 	BodyRotation[] _mealExit;
	public BodyMove[] _candyExit;
	public GameObject[] exitCollider;
	void Start () 
	{
		for(int i = 0; i < exitCollider.Length; i ++)
		{
			exitCollider[i].SetActive(false);
		}
		// Needs an object tagged PullRing that carries DragPullRing.
		_dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();
		leftButton.GetComponent<CircleCollider2D>().enabled = false;
		rightButton.GetComponent<CircleCollider2D>().enabled = false;
		leftButtonAnim = leftButton.GetComponent<Animator>();
		rightButtonAnim = rightButton.GetComponent<Animator>();
		leftButtonAnim.enabled = false;
		rightButtonAnim.enabled = false;
		FoodExitBarClose();
	}

	void Update () 
	{
		if(leftFoodTime < foodGapTime)
		{
			leftFoodTime += Time.deltaTime;
		}
		if(rightFoodTime < foodGapTime)
		{
			rightFoodTime += Time.deltaTime;
		}
	}

	public void StationWarmingUp () 
	{
		// Found by name; new food is parented here, and their child counts seed the counters.
		foodTransform_1 = GameObject.Find("RearCenter").transform;
		foodTransform_2 = GameObject.Find("MiddleCenter").transform;
		Invoke("ButtonCanClick",3f);
		Invoke("FoodExitBarOpen", 2f);
		Invoke ("AddFoodRigidbody", 3f);
	}
	
	public void StationFinish () 
	{
		ButtonCannotClick();
		FoodExitBarClose();
		Invoke ("DestoyFoodRigidbody", 4f);
	}

	void AddFoodRigidbody()
	{
		// Gives every Food-tagged object in the scene a Rigidbody2D when the buttons become
		// active.
		allFood = GameObject.FindGameObjectsWithTag ("Food");
		if (allFood != null)
		{
			for(int i = 0; i < allFood.Length; i ++)
			{
				allFood[i].AddComponent<Rigidbody2D>();
				
			}
		}
	}

	void DestoyFoodRigidbody()
	{
		allFood = GameObject.FindGameObjectsWithTag ("Food");
		if (allFood != null)
		{
			for(int i = 0; i < allFood.Length; i ++)
			{
				Destroy(allFood[i].GetComponent<Rigidbody2D>());
			}
		}
	}

	void FoodExitBarOpen()
	{
		// Meal stations rotate their exit bars; candy and fruit stations slide them.
		if(_stationType == StationType.MealStation)
		{
			for(int i = 0; i < _mealExit.Length; i ++)
			{
				_mealExit[i].RotationPlay();
			}
		}

		if(_stationType == StationType.CandyStation || _stationType == StationType.FruitStation)
		{
			for(int i = 0; i < _candyExit.Length; i ++)
			{
				_candyExit[i].MovePlayForward();
			}
		}

		// The exit colliders are active only while the bars are open.
		for(int i = 0; i < exitCollider.Length; i ++)
		{
			exitCollider[i].SetActive(true);
		}
	}

	void FoodExitBarClose()
	{
		if(_stationType == StationType.MealStation)
		{
			for(int i = 0; i < _mealExit.Length; i ++)
			{
				_mealExit[i].RotationRevert();
			}
		}
		
		if(_stationType == StationType.CandyStation || _stationType == StationType.FruitStation)
		{
			for(int i = 0; i < _candyExit.Length; i ++)
			{
				_candyExit[i].MovePlayReverse();
			}
		}

		for(int i = 0; i < exitCollider.Length; i ++)
		{
			exitCollider[i].SetActive(false);
		}
	}

	void ButtonCanClick()
	{
		leftButton.GetComponent<CircleCollider2D>().enabled = true;
		rightButton.GetComponent<CircleCollider2D>().enabled = true;
		leftButtonAnim.enabled = true;
		// Both buttons start their animation at normalized time 0.22.
		leftButtonAnim.Play("Button Animation", -1 , 0.22f);
		rightButtonAnim.enabled = true;
		rightButtonAnim.Play("Button Animation", -1 , 0.22f);
		// With 3 existing children and foodMaxNum 5, the next piece is numbered 4.
		foodNum_1 = foodTransform_1.childCount;
		foodNum_2 = foodTransform_2.childCount;
	}

	void ButtonCannotClick()
	{
		leftButtonAnim.enabled = false;
		// The Animator is stopped, so the scale is set back to 1 by hand.
		leftButton.transform.localScale = new Vector3 (1f, 1f, 1f);
		rightButtonAnim.enabled = false;
		rightButton.transform.localScale = new Vector3 (1f, 1f, 1f);
		leftButton.GetComponent<CircleCollider2D>().enabled = false;
		rightButton.GetComponent<CircleCollider2D>().enabled = false;
		// Cancels any held repeat that is still running.
		LeftButtonOffPress();
		RightButtonOffPress();
	}
	
	#region LeftButton
	public void LeftButtonOnClick()
	{
		// With foodGapTime 1, a click spawns only if 0.5 s have passed since the last click spawn.
		if(leftFoodTime >= foodGapTime*0.5f)
		{
			leftFoodTime = 0;
			InstantiateFirstFood();
		}
	}
	
	public void LeftButtonOnPress()
	{
		// The first repeat comes after one full foodGapTime, then every foodGapTime until
		// LeftButtonOffPress.
		InvokeRepeating("InstantiateFirstFood", foodGapTime, foodGapTime);
		leftButtonAnim.enabled = false;
		_dragPullRing.PullRingJoin();
		App.MgrAudio.Play (leftButtonAudio, false, 1, 1);
	}

	public void LeftButtonOffPress()
	{
		CancelInvoke("InstantiateFirstFood");
	}

	void InstantiateFirstFood()
	{
		// With foodMaxNum 5, the counter goes 4, 5, then wraps to 1.
		if(foodNum_1 < foodMaxNum)
		{
			foodNum_1 ++;
		}
		else 
		{
			foodNum_1 = 1;
		}
		GameObject newFood_1;
		// Looks up the piece that already has this number anywhere in the scene; the coroutine
		// that removes it runs on this station.
		GameObject destoryFood = GameObject.Find("FristFood_" + foodNum_1.ToString());
		if(destoryFood != null)
		{
			StartCoroutine (destoryFood.GetComponent<DestoryFood>().DestoryFoods());
		}
		// Integer Random.Range excludes 17, so z is 0.5 to 1.6, which EulerAngles reads as
		// radians.
		newFood_1 = Instantiate(Food_1, foodSpawn_1.transform.position, Quaternion.EulerAngles(0,0,Random.Range(5,17)*0.1f)) as GameObject;
		newFood_1.name  = "FristFood_" + foodNum_1.ToString();
		// Parenting keeps the child count that seeds the counter in ButtonCanClick up to date.
		newFood_1.transform.parent = foodTransform_1;
	}
	#endregion
	
	#region RightButton
	public void RightButtonOnClick()
	{
		if(rightFoodTime >= foodGapTime*0.5f)
		{
			rightFoodTime = 0;
			InstantiateSecondFood();
		}
	}
	
	public void RightButtonOnPress()
	{
		InvokeRepeating("InstantiateSecondFood", foodGapTime, foodGapTime);
		rightButtonAnim.enabled = false;
		_dragPullRing.PullRingJoin();
		App.MgrAudio.Play (rightButtonAudio, false, 1, 1);
	}

	public void RightButtonOffPress()
	{
		CancelInvoke("InstantiateSecondFood");
	}

	/// <summary>
	/// Same cycle as InstantiateFirstFood, with its own counter, SecondFood_ names and the second
	/// parent.
	/// </summary>
	void InstantiateSecondFood()
	{
		if(foodNum_2 < foodMaxNum)
		{
			foodNum_2 ++;
		}
		else 
		{
			foodNum_2 = 1;
		}
		GameObject newFood_2;
		GameObject destoryFood = GameObject.Find("SecondFood_" + foodNum_2.ToString());
		if(destoryFood != null)
		{
			StartCoroutine (destoryFood.GetComponent<DestoryFood>().DestoryFoods());
		}
		newFood_2 = Instantiate(Food_2, foodSpawn_2.transform.position, Quaternion.EulerAngles(0,0,Random.Range(5,17) *0.1f)) as GameObject;
		newFood_2.name  = "SecondFood_" + foodNum_2.ToString();
		newFood_2.transform.parent = foodTransform_2;
	}
	#endregion
}
