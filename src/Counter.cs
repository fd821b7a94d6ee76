/*
 * Counts loads of the named scene in PlayerPrefs and starts the looping music.
 */
using UnityEngine;

public class Counter : MonoBehaviour {
	public string sceneName;
	[System.NonSerialized]
	public int count;

	void Awake () {
		int saveCount = PlayerPrefs.GetInt(sceneName)+1;
		PlayerPrefs.SetInt(sceneName,saveCount);
		// Alternates each load: the first save stores 1, giving count 1; the second stores 2,
		// giving 0.
		count = PlayerPrefs.GetInt(sceneName)%2;
	}

	void Start () {
		App.MgrAudio.Play("game_sohappy_loop",true,0.3f,1f);
	}
}
