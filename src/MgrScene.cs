using UnityEngine;

/// <summary>
/// Base of the scenes with paid content: at Start it unlocks them when the game is bought and
/// locks them otherwise.
/// </summary>
public class MgrScene : MonoBehaviour
{
	void Start()
	{
		if (App.MgrUnlock.IsUnlock) Unlock();
		else Lock();
	}

	public virtual void Lock() { }

	public virtual void Unlock() { }
}
