using UnityEngine;

public class WaypointScript : MonoBehaviour {
	public Transform[] targetWaypoints;
	public bool car = false;
	
	void OnDrawGizmos() {
		// Draws the Sphere Handle in the Editor
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere(transform.position, 1f);
		Gizmos.color = Color.red;
		if(targetWaypoints != null && targetWaypoints.Length > 0) {
			foreach (Transform elem in targetWaypoints) {
				// Draws a line to each following Waypoint
				Gizmos.DrawLine(transform.position, elem.position);
			}
		}
	}

    /// <summary>
    /// Needs at least one entry in targetWaypoints.
    /// </summary>
    public Transform getNext()
    {
        if (targetWaypoints.Length == 1) {
            return targetWaypoints[0];
        }
        // Integer Random.Range excludes the upper bound, so every target has an equal chance.
        return targetWaypoints[Random.Range(0, targetWaypoints.Length)];
    }

}
