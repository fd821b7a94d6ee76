/*
 * Inspector-serializable group of a map, one food object and a lock object.
 */
using UnityEngine;

[System.Serializable]
public class MapTwo {
	public GameObject map;
	public GameObject food;
	public GameObject maplock;
}
