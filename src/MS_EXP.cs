/*
 * Three seconds after start, unless _IsFree is set, asks MgrUnlock whether play is allowed. If
 * CheckUnlock returns false, the train is set to NobodyControl and stopped. The callback it is
 * given restores PlayerControl and movement.
 */
using UnityEngine;

public class MS_EXP : MgrScene
{	
	public bool _IsFree;

	TrainMove _trainMove;
	void Start()
	{
		App.MgrTool.YieldMethod(3, () => 
		{
			// Free scenes leave the train's control as it is.
			if (_IsFree == true) return;

			if (App.MgrUnlock.CheckUnlock(() =>
			{
				SceneManage._instance.m_Train.GetComponent<TrainMove>()._trainControl = TrainMove.TrainControl.PlayerControl;
				SceneManage._instance.m_Train.GetComponent<TrainMove>().stopMove = false;
			}))
			{
				// nothing
			}
			else
			{
				SceneManage._instance.m_Train.GetComponent<TrainMove>()._trainControl = TrainMove.TrainControl.NobodyControl;
				SceneManage._instance.m_Train.GetComponent<TrainMove>().stopMove = true;
			}
		});
	}
}
