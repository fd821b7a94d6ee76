/*
 * Inspector-serializable group pairing a map object with its two fruit objects.
 */
using UnityEngine;

[System.Serializable]
public class MapOne {
	public GameObject map; 
	public GameObject fruit_1;
	public GameObject fruit_2;
}
