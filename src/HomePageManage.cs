/*
 * Runs the title page. It shows the title that matches the system language, plays an intro and
 * then a looping track, and drives the wheels at a fixed speed. Its button loads SelectTrain.
 */
using UnityEngine;

public class HomePageManage : MonoBehaviour 
{
	public int trainSpeed =4;
	public GameObject englishTitle;
    public GameObject chineseTitle;
	public GameObject[] Wheels;
	public GameObject button;


	void Start () 
	{
		// Only SystemLanguage.Chinese shows the Chinese title; every other language gets the
		// English one.
		if(Application.systemLanguage == SystemLanguage.Chinese) 
		{
			chineseTitle.SetActive(true);
			englishTitle.SetActive(false);
		}
		else 
		{
            englishTitle.SetActive(true);
			chineseTitle.SetActive(false);
		}

		App.MgrAudio.Play("index_1", false, 1, 1);
		// The loop starts 11.054 s after the intro.
		Invoke("AudioLoop", 11.054f);

		UIEventListener.Get(button).onClick += delegate(GameObject go) 
		{
			OnClickButton();
			// The collider is turned off after the first click, so the load is requested once.
			button.collider2D.enabled = false;
		};

	}

	void AudioLoop()
	{
		App.MgrAudio.Play ("index_2_loop", true, 1, 1);
	}
	

	void FixedUpdate () 
	{
		for(int i = 0; i <= Wheels.Length -1; i ++)
		{
			// Sets x velocity on every physics step and keeps the physics-driven y.
			Wheels[i].rigidbody2D.velocity = new Vector2(trainSpeed,Wheels[i].rigidbody2D.velocity.y );
		}
	}

	void OnClickButton()
	{
		button.GetComponent<TweenScale>().enabled = false;
		App.MgrTool.TweenShake(button, 0);
		App.MgrAudio.Play("index_toy_steam_train", false, 1, 1);
		App.MgrLevel.Load("SelectTrain", 1.25f, LoadType.LoadingCacheStreamFadeAsync);
	}
}
