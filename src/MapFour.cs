/*
 * Inspector-serializable group of a map, three monster objects and a lock object.
 */
using UnityEngine;

[System.Serializable]
public class MapFour {
	public GameObject map; 
	public GameObject monster_1;
	public GameObject monster_2;
	public GameObject monster_3;
	public GameObject maplock;

}
