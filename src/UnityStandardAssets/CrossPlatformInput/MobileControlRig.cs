using UnityEngine;

using UnityEngine.EventSystems;



namespace UnityStandardAssets.CrossPlatformInput

{

	
	[ExecuteInEditMode]
	public class MobileControlRig : MonoBehaviour

	{

		// this script enables or disables the child objects of a control rig

		// depending on the drone input settings.

		// Mobile devices without tilt control get the controls, others do not.

		
		private void OnEnable()

		{

			CheckEnableControlRig();

		}

		
		
		private void Start()
		{
			EventSystem sys = FindObjectOfType<EventSystem>();
			// On-screen controls get touches only through an EventSystem; one is created if the
			// scene lacks it.
			if (sys == null)
			{
				GameObject obj = new GameObject("EventSystem");
				obj.AddComponent<EventSystem>();
				obj.AddComponent<StandaloneInputModule>();
			}
			
		}

		private void CheckEnableControlRig()

		{

			// Children show only on mobile without tilt; needs a DroneInputController here or in a
			// parent.
			EnableControlRig (GetComponentInParent<DroneInputController>().isMobile && !GetComponentInParent<DroneInputController>().useAccelerometer);

		}

		
		
		private void EnableControlRig(bool enabled)

		{

			foreach (Transform t in transform) {
				
				t.gameObject.SetActive (enabled);
			}
		}

	}

}
