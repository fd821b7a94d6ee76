/*
 * Greys out or restores everything under this object to show a locked or unlocked state: sprites,
 * Ferr2D terrains and particle start colours, and it toggles lockObject. The components are
 * gathered once in Awake, so children added later are not affected.
 */
using UnityEngine;

public class GroundColor : MonoBehaviour 
{

	public GameObject lockObject;
	public SpriteRenderer[] childSpriteRenderer;
	public Ferr2DT_PathTerrain[] childFerr2DT_PathTerrain;
	public ParticleSystem[] trainParticleSystem;
	void Awake () 
	{
		childSpriteRenderer = transform.GetComponentsInChildren<SpriteRenderer> ();
		childFerr2DT_PathTerrain = transform.GetComponentsInChildren<Ferr2DT_PathTerrain> ();
		trainParticleSystem = transform.GetComponentsInChildren<ParticleSystem> ();
	}

	public void GroundLock()
	{
		lockObject.SetActive (true);
		for (int i = 0; i < childSpriteRenderer.Length; i ++) 
		{
			// Sprites named White keep their colour when locking, but unlocking sets them to white
			// like all the others.
			if(childSpriteRenderer[i].gameObject.name != "White")
			{
				// A grey of 0.5 halves each RGB channel and keeps full alpha.
				childSpriteRenderer[i].color = new Color(0.5f,0.5f,0.5f,1f);
			}
		}

		for (int i = 0; i < childFerr2DT_PathTerrain.Length; i ++) 
		{
			childFerr2DT_PathTerrain[i].vertexColor = new Color(0.5f,0.5f,0.5f,1f);
			// The terrain mesh is rebuilt so the new vertex colour shows.
			childFerr2DT_PathTerrain[i].RecreatePath(true);
		}

		for (int i = 0; i < trainParticleSystem.Length; i ++) 
		{
			// startColor applies only to particles emitted after this change.
			trainParticleSystem[i].startColor = new Color(0.5f,0.5f,0.5f,1f);
		}
	}

	public void GroundUnlock()
	{
		lockObject.SetActive(false);
		for (int i = 0; i < childSpriteRenderer.Length; i ++) 
		{
			childSpriteRenderer[i].color = new Color(1f,1f,1f,1f);
		}
		
		for (int i = 0; i < childFerr2DT_PathTerrain.Length; i ++) 
		{
			childFerr2DT_PathTerrain[i].vertexColor = new Color(1f,1f,1f,1f);
			// The mesh is rebuilt so the new vertex colour shows, as in GroundLock.
			childFerr2DT_PathTerrain[i].RecreatePath(true);
		}

		for (int i = 0; i < trainParticleSystem.Length; i ++) 
		{
			trainParticleSystem[i].startColor = new Color(1f,1f,1f,1f);
		}
	}
}
