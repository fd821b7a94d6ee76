/*
 * Fireworks trigger whose caps show capSprite[0] at start. When the player enters, or isPlay is
 * set, the caps switch to capSprite[1] and a random firework sound plays. After 0.5 s the caps
 * hide and every particle system in m_particle plays. capSprite needs at least two entries.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
		public GameObject[] cap;
		public Sprite[] capSprite;
		public ParticleSystem[] m_particle;
		public bool isPlay = false;

		void Start ()
		{
				for (int i=0; i<=cap.Length-1; i++) {
						cap [i].GetComponent<SpriteRenderer> ().sprite = capSprite [0];	
				}
		}

		void Update ()
		{
				if (isPlay) {
						CapAnimation ();
						// Resetting the flag makes each setting of isPlay run the animation once.
						isPlay = false;	
				}
		}

		void OnTriggerEnter2D (Collider2D col)
		{
				if (col.gameObject.tag == "Player") {
						gameObject.SetActive (false);
						CapAnimation ();
				}
		}

		void CapAnimation ()
	{
		for (int i=0; i<=cap.Length-1; i++) {
			cap [i].GetComponent<SpriteRenderer> ().sprite = capSprite [1];
			Invoke ("ShowParticle", 0.5f);
		}
		// The integer range excludes 3, so 0 to 2 picks one of three sounds.
		int randomNum = Random.Range (0, 3);
		switch(randomNum){
		case 0:
			App.MgrAudio.MultPlay("fireworks_1");
			break;
		case 1:
			App.MgrAudio.MultPlay("fireworks_2");
			break;
		case 2:
			App.MgrAudio.MultPlay("fireworks_3");
			break;
		}
	}

	void ShowParticle ()
	{
		for (int i=0; i<=cap.Length-1; i++) {
			cap [i].SetActive (false);
		}
		for (int j=0; j<=m_particle.Length-1; j++) {
			m_particle [j].Play ();
		}
	}
}
