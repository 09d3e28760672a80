using UnityEngine;

public class FakeCar : MonoBehaviour {

	// Set by TrafficManager, which faces the car toward it.
	public Transform currentWaypoint;
	public float speed = 10f;

	void Update ()
	{
		Vector3 offset = currentWaypoint.position - transform.position;
		float step = speed * Time.deltaTime;

		// Reached within this frame's step: take the next one and face it.
		if (offset.x * offset.x + offset.y * offset.y + offset.z * offset.z <= step * step) {
			transform.position = currentWaypoint.position;
			currentWaypoint = currentWaypoint.GetComponent<WaypointScript> ().getNext ();
			transform.LookAt (currentWaypoint);
		} else {
			transform.Translate (Vector3.forward * step);
		}
	}
}
