/*
 * Turns a rock into falling pieces when the Player passes its trigger. The rock shakes for 0.4
 * seconds, then the rock and its stones stop being kinematic and fall under gravity 1.5. A hit on
 * the player, a train box or terrain freezes the rock and enables the stones' colliders. After
 * half a second the stones fade and shrink until the rock is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CrushedStonesEffect : MonoBehaviour {
	public GameObject m_Trigger;
	public SpriteRenderer[] _spriteRenderer;
	public GameObject[] stone;

	private SpriteRenderer spriteRen;
	private bool isDestory = false;
	private TweenRotation _tween;
	private GameObject[] trainWheel;

	float existTime = 0.5f;
	private float myGravityScale = 1.5f;
	private float alpha = 1f;
	// Use this for initialization
	void Start () {
		// Kept kinematic until DropStones so nothing falls before the trigger.
		gameObject.rigidbody2D.isKinematic = true;
		gameObject.rigidbody2D.gravityScale = myGravityScale;
		for(int i=0;i<stone.Length;i++){
			stone[i].rigidbody2D.isKinematic = true;
			stone[i].rigidbody2D.gravityScale = myGravityScale;
			// Stone colliders stay off until impact; the rock's own collider handles the hit.
			stone[i].GetComponent<PolygonCollider2D>().enabled = false;
			_spriteRenderer[i] = stone[i].GetComponent<SpriteRenderer>();
		}

		_tween = GetComponent<TweenRotation>();
		// The rock's placed z angle serves as the base angle, and the tween shakes it by 10.
		_tween.from = new Vector3(0,0,gameObject.transform.localRotation.eulerAngles.z);
		_tween.to = new Vector3(0,0,gameObject.transform.localRotation.eulerAngles.z+10);
		_tween.enabled = false;

		// Stones never collide with wheels, even once their colliders are on.
		trainWheel = GameObject.FindGameObjectsWithTag("Wheel");
		for(int j=0;j<trainWheel.Length;j++){
			for(int i=0;i<stone.Length;i++){
				Physics2D.IgnoreCollision(stone[i].collider2D,trainWheel[j].collider2D);
			}
		}

        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Player") {
				_tween.enabled = true;
				// Shakes for 0.4 seconds before the drop.
				Invoke("DropStones",0.4f);
				m_Trigger.SetActive(false);
				App.MgrAudio.MultPlay("rock_crack",0.4f,1f);
			}
		};
	}

	void Update(){
		if(isDestory)
		{
			// Starts a new coroutine every frame, and each lowers alpha once after existTime. The
			// net effect is a fade of about one second that begins half a second after impact.
			StartCoroutine(DestoryTones());
	
		}
	}
	void DropStones(){
		_tween.enabled = false;
		gameObject.rigidbody2D.isKinematic = false;
		for(int i=0;i<stone.Length;i++){
			stone[i].rigidbody2D.isKinematic = false;
		}
	}

	IEnumerator DestoryTones()
	{
		yield return new WaitForSeconds(existTime);
		alpha-=(Time.deltaTime);
		if(alpha<=0)
		{
			Destroy(gameObject);
		}
		for(int j=0;j<stone.Length;j++){
			_spriteRenderer[j].color =new Color(_spriteRenderer[j].color.r, _spriteRenderer[j].color.g, _spriteRenderer[j].color.b, alpha);
			// Scale follows alpha, so the stones shrink as they fade.
			stone[j].transform.localScale = new Vector3(alpha,alpha,alpha);
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Player" || col.tag == "TrainBox" || col.tag=="Terrain" )
		{
			rigidbody2D.isKinematic = true;
			collider2D.enabled = false;
			for(int i=0;i<stone.Length;i++){
				stone[i].GetComponent<PolygonCollider2D>().enabled = true;
			}
			isDestory = true;
			// The int overload yields 0 or 1, choosing between the two hit sounds evenly.
			int randomValue = Random.Range(0,2);
			if(randomValue == 0){
				App.MgrAudio.Play("rocks_hit_1",false,1f,1f);
			}else{
				App.MgrAudio.Play("rocks_hit_2",false,1f,1f);
			}
		}
	}
}
