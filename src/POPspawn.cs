/*
 * Spawns a bubble from this position every gapTime seconds, starting immediately. Each bubble gets
 * exitTime as its pop delay, a random scale and a random push, and is parented here.
 */
using UnityEngine;

public class POPspawn : MonoBehaviour
{
		public GameObject POP;
		public float gapTime=0.7f;
		int size;
		public int exitTime=15;

		int minSiz = 6;
		int maxSiz = 10;
		public int maxForce = 2;
		public int minForce=-4;
		void Start ()
		{
		InvokeRepeating ("SpawnPop", 0f, gapTime);
	}

	void SpawnPop ()
	{
		GameObject Pop_go = (GameObject)Instantiate (POP, transform.position, transform.rotation);
		Pop_go.GetComponent<POPAnimation> ().time = exitTime;
		// Integer Random.Range excludes the maximum, so size is 6 to 9, giving scale 0.6 to 0.9.
		size = UnityEngine.Random.Range (minSiz, maxSiz);
		Pop_go.transform.localScale = new Vector3 (size * 0.1f, size * 0.1f, 1f);
		// x force is -100, -110 or -120; y is minForce to maxForce-1 times 10, so -40 to 10 with
		// the defaults.
		Pop_go.rigidbody2D.AddForce (new Vector2 (-Random.Range(10, 13) * 10, Random.Range(minForce, maxForce) * 10));
		Pop_go.transform.parent = transform;
	}
}
