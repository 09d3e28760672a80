using UnityEngine;



namespace UnityStandardAssets.Utility

{

	public class SmoothFollow : MonoBehaviour

	{

		

		[SerializeField]
		private Transform target;

		[SerializeField]
		private float distance = 10f;

		[SerializeField]
		private float height = 5f;

		[SerializeField]
		private float rotationDamping;

		[SerializeField]
		private float heightDamping;
		public GameController1 controller;
		public float reverseDistance = 50f;
		public float speed = 4f;



		void Start()

		{

			controller = FindObjectOfType<GameController1> ();

		}

		
		// LateUpdate is called once per frame

		void LateUpdate()

		{
			if (!target) {

				if (GameObject.FindWithTag ("target1") != null)

					target = GameObject.FindWithTag ("target1").transform;

				// Without a target the camera backs away at speed units per second until
				// reverseDistance is spent: 50 at 4 takes 12.5 s.
				if (reverseDistance > 0) {
					reverseDistance -= Time.deltaTime * speed;
					transform.Translate (-Vector3.forward * Time.deltaTime * speed);
				}



				return;

			}



			// Only yaw is followed; the target's pitch and roll never tilt the camera.
			float wantedRotationAngle = target.eulerAngles.y;

			float wantedHeight = target.position.y + height;



			// The lerp factor is damping times deltaTime, so a damping of 0 holds yaw and height
			// where they are.
			float currentRotationAngle = transform.eulerAngles.y;

			float currentHeight = transform.position.y;


			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

			
			// Damp the height;
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			
			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);



			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;

			transform.position -= currentRotation * Vector3.forward * distance;



			// Set the height of the camera
			transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
			// Always look at the target

			transform.LookAt (target);

		}

	}

}
