/*
 * Rocks two rigidbodies in opposite directions by swapping their gravity signs every time seconds,
 * and each frame moves three stands to follow their points' heights minus a fixed offset.
 */
using UnityEngine;

public class WaterBridgeWave : MonoBehaviour {
	public Rigidbody2D _rigidbody_1;
	public Rigidbody2D _rigidbody_2;
	public Transform[] point;
	public Transform[] stand;
	public int time = 1; 
	public int power = 5;
	float num = 61.3f;
	void Start () {
		_rigidbody_1.gravityScale = power;
		_rigidbody_2.gravityScale = -power;
		// With no delay, ChangeGravity runs at once and flips the signs set just above, so the
		// first body starts with negative gravity.
		InvokeRepeating("ChangeGravity",0, time);

	}

	void Update () {
		stand[0].localPosition = new Vector3(stand[0].localPosition.x,
		                                     point[0].position.y - num,stand[0].localPosition.z);
        stand[1].localPosition = new Vector3(stand[1].localPosition.x,
                                             point[1].position.y - num, stand[1].localPosition.z);
        stand[2].localPosition = new Vector3(stand[2].localPosition.x,
                                             point[2].position.y - num, stand[2].localPosition.z);
	}

	void ChangeGravity()
	{
		// Only the first body's sign is read; the second is always set to its opposite.
		if (_rigidbody_1.gravityScale > 0)
		{
			_rigidbody_1.gravityScale = -power;
			_rigidbody_2.gravityScale = power;
		}else
		{
			_rigidbody_1.gravityScale = power;
			_rigidbody_2.gravityScale = -power;
		}
	}
}
