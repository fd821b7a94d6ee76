/*
 * Turns the engine's 2D trigger and collision messages on its object into C# events, each passing
 * the object itself and the other collider or collision, so a script elsewhere can listen. Get
 * returns the component already on the object or adds one, so every listener on that object shares
 * the same instance.
 */
using UnityEngine;

/// <summary>
/// Raises the engine's contact messages on its object as events, so another script can listen.
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
	public delegate void TriggerDelegate(GameObject go, Collider2D other);
	public delegate void CollisionDelegate(GameObject go, Collision2D other);

	public event TriggerDelegate Event_TriggerEnter2D, Event_TriggerExit2D;
	public event CollisionDelegate Event_ColliderEnter2D, Event_ColliderStay2D, Event_ColliderExit2D;

	public static Collider2DEvent Get(GameObject go)
	{
		Collider2DEvent e = go.GetComponent<Collider2DEvent>();
		return e != null ? e : go.AddComponent<Collider2DEvent>();
	}

	/// <summary>
	/// Each handler checks for null because an event with no subscribers is null; trigger stay has
	/// no event.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) { if (Event_TriggerEnter2D != null) Event_TriggerEnter2D(gameObject, other); }
	void OnTriggerExit2D(Collider2D other) { if (Event_TriggerExit2D != null) Event_TriggerExit2D(gameObject, other); }
	void OnCollisionEnter2D(Collision2D other) { if (Event_ColliderEnter2D != null) Event_ColliderEnter2D(gameObject, other); }
	void OnCollisionStay2D(Collision2D other) { if (Event_ColliderStay2D != null) Event_ColliderStay2D(gameObject, other); }
	void OnCollisionExit2D(Collision2D other) { if (Event_ColliderExit2D != null) Event_ColliderExit2D(gameObject, other); }
}
