/*
 * Anything not tagged Ball entering the trigger starts the faucet sound and, 0.2 seconds later,
 * spawns a water particle copy at that collider, destroyed after two seconds. A TrainRear leaving
 * stops the sound. Start lifts the particle sorting order and ignores collisions with every
 * TrainBoxBed.
 */
using UnityEngine;
using System.Collections;

public class WaterSpray : MonoBehaviour {
	public GameObject waterParticle;

	ParticleSystem waterParticleSystem;
	//获取箱子底部
	GameObject[] trainBoxBed;
	void Start () {
		//小客车用这行
		waterParticleSystem = waterParticle.GetComponent<ParticleSystem>();

	    waterParticleSystem.GetComponent<Renderer>().sortingOrder = 50; //NGUI里有一个sort order 我们粒子特效也要设置sort order
	    trainBoxBed = GameObject.FindGameObjectsWithTag("TrainBoxBed");
	    // 水管和箱子底部忽略碰撞 
	    for (int i = 0; i < trainBoxBed.Length; i++)
	    {
	    	// This object and each TrainBoxBed need a Collider2D here.
	    	Physics2D.IgnoreCollision(GetComponent<Collider2D>(), trainBoxBed[i].GetComponent<Collider2D>()); 
	    }
	}

	void OnTriggerEnter2D(Collider2D col)
    {
        if (col != null)
        {

            if (col.tag != "Ball")
            {
                StartCoroutine(WaterParticleShow(col));
                App.MgrAudio.Play( "water_faucet_loop", false);
            }
        }
    }

	///关闭水声音
	void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "TrainRear")
        {
            App.MgrAudio.Stop( "water_faucet_loop");
        }
    }

	IEnumerator WaterParticleShow(Collider2D col)
	{
		float time = 0.2f;
		yield return new WaitForSeconds(time); // 这里的时间设置 主要是等动画出来到要出水的效果 0.2秒 可调整
		// The position is read after the wait, so the particle appears where the collider is by
		// then.
		GameObject particle = (GameObject)Instantiate(waterParticle, col.transform.position, waterParticle.transform.rotation);

		float destroy_time = 2f;
		Destroy(particle, destroy_time);



	}




}
