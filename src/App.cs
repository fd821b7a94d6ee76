using UnityEngine;

/// <summary>
/// The studio's managers, made on first use on one object that is kept across scene loads, and
/// made again once it is destroyed.
/// </summary>
public static class App
{
	static GameObject root;

	public static MgrLevel MgrLevel { get { return Get<MgrLevel>(); } }
	public static MgrPrefab MgrPrefab { get { return Get<MgrPrefab>(); } }
	public static MgrAudio MgrAudio { get { return Get<MgrAudio>(); } }
	public static MgrTool MgrTool { get { return Get<MgrTool>(); } }
	public static MgrUnlock MgrUnlock { get { return Get<MgrUnlock>(); } }

	public static T Get<T>() where T : Component
	{
		if (root == null)
		{
			root = new GameObject("App");
			Object.DontDestroyOnLoad(root);
		}
		T mgr = root.GetComponent<T>();
		return mgr != null ? mgr : root.AddComponent<T>();
	}
}
