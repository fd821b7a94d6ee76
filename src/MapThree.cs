/*
 * Inspector-serializable group of a map, two candies, two lights and a lock object.
 */
using UnityEngine;

[System.Serializable]
public class MapThree {
	public GameObject map;
	public GameObject candy_1;
	public GameObject candy_2;
	public GameObject light_1;
	public GameObject light_2;
	public GameObject maplock;
}
