/*
 * Passes lock and unlock to the map, after the base behaviour.
 */
using UnityEngine;

public class MS_SelectMap : MgrScene
{
	public SelectMap _selectMap;

	public override void Lock()
	{
		base.Lock();
		_selectMap.MapLock(true);
	}

	public override void Unlock()
	{
		base.Unlock();
		_selectMap.MapLock(false);
	}
}
