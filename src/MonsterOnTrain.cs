/*
 * Each frame, re-collects the SmallMonsterManage children, calls ComeUp on the last one in the
 * array and ComeDown on all the others; a single child only gets ComeUp.
 */
using UnityEngine;
public class MonsterOnTrain : MonoBehaviour
{
	public SmallMonsterManage[] parentChild;
	void Start()
	{

	}
	
	void Update()
	{
		IDOrde ();
	}

	void IDOrde (){
		// Queried every frame, so added or removed children are picked up at once.
		parentChild =  transform.GetComponentsInChildren<SmallMonsterManage>();
		if (parentChild.Length != 0){

			if (parentChild.Length < 2){
				parentChild[0].ComeUp();
			}
			else {
				parentChild[parentChild.Length-1].ComeUp();
				
				for (int i = 0 ; i < parentChild.Length-1; i ++){
					parentChild[i].ComeDown();
				}
			}

		}
	}
}
