using UnityEngine;

public class ParticleOrde : MonoBehaviour {

	private ParticleSystem new_particle;
	private ParticleRenderer m_particle;
	public bool isnew;
	public int Orde=29;
	// Use this for initialization
	void Start () {
		// isnew selects the ParticleSystem renderer, otherwise the ParticleRenderer. Either way
		// the sorting order becomes Orde.
		if (isnew) {
			new_particle = GetComponent<ParticleSystem> ();
			new_particle.renderer.sortingOrder = Orde;
		} else {
			m_particle = GetComponent<ParticleRenderer> ();
			m_particle.renderer.sortingOrder = Orde;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
