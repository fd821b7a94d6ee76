/*
 * Passes lock and unlock to the train selector, after the base behaviour.
 */
using UnityEngine;

public class MS_SelectTrain : MgrScene
{
	public SelectTrain _selectTrain;

	public override void Lock()
	{
		base.Lock();
		_selectTrain.TrainLock(true);
	}

	public override void Unlock()
	{
		base.Unlock();
		_selectTrain.TrainLock(false);	
	}
}
