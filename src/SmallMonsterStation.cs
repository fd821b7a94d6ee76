/*
 * Holds six seat slots on the train for the small monsters, and two flags they poll. The first
 * object tagged Player to enter this trigger makes it look up slots 01 to 03 under MiddleBody and
 * 04 to 06 under RearBody, then disables its collider. SelectTransform picks a random empty slot
 * for a tapped monster.
 */
using UnityEngine;
using System.Collections;

public class SmallMonsterStation : MonoBehaviour {

	/// <summary>
	/// These flags are not saved with the scene, so they start false; the two public methods set
	/// them and SmallMonsterManage clears them.
	/// </summary>
	[System.NonSerialized]
	public bool  monsterCan,monsterCannot;//判断位置
	public Transform[] monsterTransform;
	public Transform assignTransform;//返回一个transform 分配给小怪物
  

	void Start () {

		Collider2DEvent.Get(this.gameObject).Event_TriggerEnter2D += (go, other) =>
		{
			if (other.tag == "Player")
			{
				FindMonsterTransform();
				this.gameObject.collider2D.enabled = false;//only Once
			}
		};
		
	}
	void FindMonsterTransform()//怪物到达相应的位置
	{
		
		// Replaces any slots assigned in the Inspector once the train arrives.
		monsterTransform = new Transform[6];
		for (int i = 0; i < monsterTransform.Length; i++)
		{
			if (i < 3)
			{
				// Child names are 1-based: i = 0 looks up Monstertransform_01, i = 3 looks up
				// Monstertransform_04 under RearBody.
				monsterTransform[i] = SceneManage._instance.m_Train.transform.FindChild("Ensemble").FindChild("MiddleBody").FindChild("Monstertransform_0" + (i + 1));
			}
			else
			{
				monsterTransform[i] = SceneManage._instance.m_Train.transform.FindChild("Ensemble").FindChild("RearBody").FindChild("Monstertransform_0" + (i + 1));
			}
		}

	}
    /// <summary>
    /// 小怪物回复正常状态（拖播中答应的气泡开关打开）
    /// </summary>
	public void MonsterStationWarmingUp()
	{
		monsterCan = true;
	}
    /// <summary>
    /// 小怪物回复正常状态（拖播中答应的气泡关闭）
    /// </summary>
	public void MonsterStationFinish()
	{
		monsterCannot = true;
	}

	//选择 transform back to monster
	public void SelectTransform()
	{
		ArrayList _arry = new ArrayList();
		//if childCount==0;then meet the conditions
		for (int i = 0; i < monsterTransform.Length; i++)
		{
			// A slot counts as free when it has no children, since a seated monster is parented to
			// it.
			if (monsterTransform[i].childCount == 0)
			{
				_arry.Add(monsterTransform[i]);
			}
		}
		Transform[] _tform = (Transform[])_arry.ToArray(typeof(Transform));//ganrantee not monsretransform.length=0;
		// When all six slots are taken it falls back to the full list, so two monsters can end up
		// on one slot.
		if (_tform.Length <= 0)
		{
			_tform = monsterTransform;
		}
		// Integer Range excludes its maximum, so the index is always within _tform.
		assignTransform = _tform[Random.Range(0,_tform.Length)];
	}



}
