/*
 * Drifts a balloon by pushing it left and right every 7 seconds and up and down every 5 seconds.
 * The first click pops it, plays a sound, destroys it after a second and drops a random candy.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {
	
	private Animator anim;
	public GameObject[] candy;

	bool canClick = false;
	int rightSign = 1;
	int upSign = 1;
	
	void Start () {
		anim = GetComponent<Animator>();
		// The int overload of Random.Range gives a start delay of 0, 1 or 2 seconds.
		InvokeRepeating("BallonRight",Random.Range(0,3),7f);
		InvokeRepeating("BallonUp",Random.Range(0,3),5f);
		canClick = true;

		UIEventListener.Get(this.gameObject).onClick += (GameObject go) => {
			if(canClick){
				OnClickBallon();
				canClick = false;
			}
		};
	}
	
	void BallonRight(){
		// The sign flips before the push, so the first push goes left; BallonUp likewise pushes
		// down first.
		if( rightSign > 0 ){
			rightSign = -1;
		}else{
			rightSign = 1;
		}
		rigidbody2D.AddRelativeForce(Vector2.right*20f*rightSign);
	}
	void BallonUp(){
		if(upSign > 0){
			upSign = -1;
		}else{
			upSign = 1;
		}
		rigidbody2D.AddRelativeForce(Vector2.up*30f*upSign);
	}
	private void OnClickBallon(){
		anim.SetBool("isBreak",true);
		Destroy(gameObject, 1f);
		App.MgrAudio.MultPlay("ballon_break",1f,1f);

		// The int overload returns 0 to 3, so candy needs at least four entries.
		Instantiate(candy[Random.Range(0,4)], transform.position + new Vector3(0f,0.1f,0), transform.rotation);
	}
}
