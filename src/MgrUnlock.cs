using UnityEngine;
using System;

/// <summary>
/// The purchase that opens the paid trains and levels; only the store's answer unlocks.
/// </summary>
public class MgrUnlock : MonoBehaviour
{
	public bool IsUnlock { get { return Store.IsBought; } }

	/// <summary>
	/// True when the game is bought. Otherwise asks the store to buy it, calls onUnlock once the
	/// store reports the purchase (onFail if it does not), and returns false.
	/// </summary>
	public bool CheckUnlock(Action onUnlock, Action onFail = null)
	{
		if (IsUnlock) return true;
		Store.Buy(paid =>
		{
			Action then = paid ? onUnlock : onFail;
			if (then != null) then();
		});
		return false;
	}
}
