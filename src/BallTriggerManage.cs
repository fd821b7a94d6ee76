/*
 * Handles balls that hit the train. A small ball that touches terrain, the player or a train box
 * waits a random 1 to 3 seconds, stops colliding with the train, food and monsters, then fades and
 * deactivates. A big ball plays a hit sound and, after 3 to 6 seconds, only stops colliding. The
 * food list is refreshed every frame because IgnoreCollision reads it.
 */
using UnityEngine;

public class BallTriggerManage : MonoBehaviour {

	public enum BallType
	{
		BigFigureBall,
		SmallColourBall
	}
	
	public BallType ballType = BallType.SmallColourBall;
	private GameObject[] train;
	private GameObject[] trainBox;
	private GameObject[] trainBoxBed;
	private GameObject[] trainWheel;
	private GameObject[] food;
	private GameObject[] monster;
	private GameObject[] soil;

	private SpriteRenderer _spriteRenderer;
	/// <summary>
	/// Alpha for the fade; it starts at 1 and drops by deltaTime each frame, so the fade lasts
	/// about one second (about 60 frames at 60 fps).
	/// </summary>
	private float colorA = 1f;
	bool isDestory = false;
	void Start(){
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}
	void Update(){
		food = GameObject.FindGameObjectsWithTag("Food");
		if(isDestory){
			DestroyCollision();
		}
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if(ballType == BallType.SmallColourBall){
			if(col.gameObject.tag == "Terrain" || col.collider.tag == "Player" || col.collider.tag == "TrainBox") {
				// Every qualifying contact schedules another call, so several bounces can queue
				// several calls.
				Invoke("DestoryTrue",Random.Range(1f,3f));
			}
			if(col.collider.tag == "Player" ||  col.collider.tag == "TrainBox")
			{
				App.MgrAudio.MultPlay("balloon",1f,1f);
			}
		}

		if(ballType == BallType.BigFigureBall){
			if(col.collider.tag == "Player" || col.collider.tag == "TrainBox" || col.collider.tag == "Food") {
				Invoke("IgnoreCollision",Random.Range(3f,6f));
			}
			if(col.collider.tag == "Player" ||  col.collider.tag == "TrainBox")
			{
				App.MgrAudio.MultPlay("ball_hit",1f,1f);
			}
		}
	}
	void DestoryTrue(){
		isDestory = true;
		IgnoreCollision();
	}
	void DestroyCollision(){
		colorA -= Time.deltaTime;
		if(colorA<=0){
				// Deactivation stops Update, which ends the fade.
				gameObject.SetActive(false);
		}
		_spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, colorA);
		
	}
		
	void IgnoreCollision()
	{
		train = GameObject.FindGameObjectsWithTag("Player");
		trainBox = GameObject.FindGameObjectsWithTag("TrainBox");
		trainBoxBed = GameObject.FindGameObjectsWithTag("TrainBoxBed");
		trainWheel = GameObject.FindGameObjectsWithTag("Wheel");
		monster = GameObject.FindGameObjectsWithTag("Monster");

		for(int i=0;i<train.Length;i++)
		{
			Physics2D.IgnoreCollision(collider2D, train[i].collider2D);
		}
		
		for(int i=0;i<trainBox.Length;i++)
		{
			Physics2D.IgnoreCollision(collider2D, trainBox[i].collider2D);
		}
		for(int i=0;i<trainBoxBed.Length;i++)
		{
			Physics2D.IgnoreCollision(collider2D, trainBoxBed[i].collider2D);
		}
		for(int i=0;i<trainWheel.Length;i++)
		{
			Physics2D.IgnoreCollision(collider2D, trainWheel[i].collider2D);
		}
		// An empty array just skips the loop.
		if(food.Length>0){
			for(int i=0;i<food.Length;i++)
			{
				Physics2D.IgnoreCollision(collider2D, food[i].collider2D);
			}
		}
		for(int i=0;i<monster.Length;i++)
		{
			Physics2D.IgnoreCollision(collider2D, monster[i].collider2D);
		}
	}
}
