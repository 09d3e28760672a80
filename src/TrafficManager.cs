/*
 * Spawns totalCars random car prefabs at random child waypoints. Each car appears one unit above
 * its waypoint, faces that waypoint's single target and drives toward it.
 */
using UnityEngine;



public class TrafficManager : MonoBehaviour

{

	public WaypointScript[] waypoints;

	public GameObject[] cars;

	public int totalCars = 20;



	void Start()

	{

		waypoints = this.GetComponentsInChildren<WaypointScript>();



		while (totalCars > 0) {

			WaypointScript waypoint = waypoints [Random.Range (0, waypoints.Length)];

			// Only waypoints with exactly one target and no car yet qualify; marking each one used
			// prevents two cars from stacking on it.
			if (totalCars > 0 && waypoint.targetWaypoints.Length == 1 && !waypoint.car) {

				waypoint.car = true;

				GameObject tmpCar = Instantiate (cars [Random.Range (0, cars.Length)], waypoint.transform.position + new Vector3 (0, 1, 0), Quaternion.identity);

				tmpCar.GetComponent<FakeCar> ().currentWaypoint = waypoint.targetWaypoints [0];

				tmpCar.transform.LookAt (waypoint.targetWaypoints [0].position);

				totalCars--;

			}

		}

	}

}
