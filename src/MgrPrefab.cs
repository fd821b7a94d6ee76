using UnityEngine;
using System;

public class MgrPrefab : MonoBehaviour
{
	/// <summary>
	/// Makes the prefab found at path under parent and hands it to done.
	/// </summary>
	public void Create(Transform parent, string path, Action<GameObject> done)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(path));
		go.transform.parent = parent;
		done(go);
	}
}
