/*
 * Returns to the Title level through the level manager's cached, fading async load.
 */
using UnityEngine;

public class Scene : MonoBehaviour {
		public Scene()
		{
		}
		public void ToBack()
		{
				App.MgrLevel.Load("Title", 0.0f, LoadType.LoadingCacheStreamFadeAsync);
		}
}
