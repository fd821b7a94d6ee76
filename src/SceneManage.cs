/*
 * Scene-wide singleton. Start creates the train prefab at the path stored under "TrainName",
 * places it at trainSpawn, aims the camera at its middle, then fades in.
 */
using UnityEngine;

public class SceneManage : MonoBehaviour
{
		/// <summary>
		/// Set in Awake so other scripts can read it from Start on; m_Train is null until the
		/// prefab callback runs.
		/// </summary>
		public static SceneManage _instance;
		public GameObject mainCamera;	
		[HideInInspector]
		public GameObject m_Train;
		public Transform trainSpawn;

		void Awake ()
		{
				_instance = this;
		}

		void Start ()
		{
				string _path = PlayerPrefs.GetString ("TrainName");
				App.MgrPrefab.Create (null, _path, delegate(GameObject go) {
						m_Train = go;
						m_Train.transform.position = trainSpawn.position;
						mainCamera.GetComponent<FollowTarget> ().target = m_Train.GetComponent<TrainMove> ().trainBodyMiddle.transform;

						FadeScene.FadeIn ();
				});
		}
}
