/*
 * Starts the filth coroutine on every StickFilth once both the front and the rear wheel have
 * entered soil.
 */
using UnityEngine;

public class BodyFilthShow : MonoBehaviour {
	public StickFilth[] _stickFilth;
	private GameObject frontWheel;
	private GameObject rearWheel;
	private bool frontenter;
	private bool rearenter;

	// Use this for initialization
	void Start () {
		
		// The first array element is treated as the front wheel and the last as the rear.
		frontWheel = _stickFilth[0].gameObject;
		rearWheel = _stickFilth[_stickFilth.Length-1].gameObject;
		
		Collider2DEvent.Get(frontWheel).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Soil") {
				frontenter = true;
				if(rearenter){
					FilthShow();
				}
			}
		};

		Collider2DEvent.Get(rearWheel).Event_TriggerEnter2D += (GameObject go, Collider2D other) => 
		{
			if (other.tag == "Soil") {
				rearenter = true;
				if(frontenter){
					FilthShow();
				}
			}
		};
	}

	private void FilthShow(){
		for(int i=0;i<_stickFilth.Length;i++){
			StartCoroutine(_stickFilth[i].BodyFilthShow());
		}
		// Both flags reset, so both wheels must enter soil again before the next showing.
		frontenter = false;
		rearenter = false;
	}
}
