/*
 * Drives food items. Every item ignores the wheels. Sweets also ignore the train box bed and all
 * other food. Each item plays at most one hit sound, is destroyed on reaching the object named
 * FoodLimit, and non-sweet food is removed 3 seconds after touching terrain.
 */
using UnityEngine;
using System.Collections;

public class DestoryFood : MonoBehaviour {
	public enum FoodKind
	{
		LeftFood,
		RightFood,
		Sweet
	}

	public FoodKind _foodKind = FoodKind.Sweet;

	private GameObject[] trainWheel;
	private GameObject[] trainBoxBed;
	private GameObject[] foods;
	private GameObject[] monsters;
	private bool isaudio;
	void Start () {
		trainWheel = GameObject.FindGameObjectsWithTag("Wheel");
		for(int i=0;i<trainWheel.Length;i++){
			Physics2D.IgnoreCollision(collider2D,trainWheel[i].collider2D);
		}

		trainBoxBed = GameObject.FindGameObjectsWithTag("TrainBoxBed");
		// Only sweets pass through the bed; other food can land on it.
		if(_foodKind == FoodKind.Sweet){
			for(int i=0;i<trainBoxBed.Length;i++){
				Physics2D.IgnoreCollision(collider2D,trainBoxBed[i].collider2D);
			}
		}
	}
	void Update () {
	
		// Searched every frame so newly spawned food is also ignored.
		foods = GameObject.FindGameObjectsWithTag("Food");
		if(_foodKind == FoodKind.Sweet){
			for(int i=0;i<foods.Length;i++){
				Physics2D.IgnoreCollision(collider2D,foods[i].collider2D);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name == "FoodLimit"){
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{	
		
		if(col.collider.tag == "Player" || col.collider.tag == "TrainBox")
		{
			// isaudio allows one sound per item across all the hit branches.
			if(_foodKind == FoodKind.Sweet && !isaudio){
				App.MgrAudio.MultPlay("cartoon_hit4",1f,1f);	
				isaudio = true;
			}
		}
		if(col.gameObject.tag == "Food" && !isaudio){
			if(_foodKind == FoodKind.LeftFood){
				App.MgrAudio.MultPlay("cartoon_hit1",1f,1f);	
			}
			if(_foodKind == FoodKind.RightFood){
				App.MgrAudio.MultPlay("cartoon_hit2",1f,1f);

			}
			isaudio = true;
		}

		if(col.gameObject.tag == "Terrain" && _foodKind != FoodKind.Sweet)
		{	
			Destroy(gameObject,3f);
		}
	}

	 /// <summary>
	 /// After 0.5 seconds, stops this item colliding with the bed and food, using the arrays last
	 /// filled by Start and Update.
	 /// </summary>
	 public IEnumerator DestoryFoods() {
		yield return new WaitForSeconds(0.5f);
		
		for(int i=0;i<trainBoxBed.Length;i++){
			Physics2D.IgnoreCollision(collider2D,trainBoxBed[i].collider2D);
		}
		for(int i=0;i<foods.Length;i++){
			Physics2D.IgnoreCollision(collider2D,foods[i].collider2D);
		}
	}
}
