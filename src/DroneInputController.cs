using UnityEngine;

public class DroneInputController : MonoBehaviour {

	public bool isMobile {
		get { return Application.isMobilePlatform; }
	}

	// MainMenu saves "controls" 2 for tilt; a missing key means 1, the joystick.
	public bool useAccelerometer {
		get { return PlayerPrefs.GetInt ("controls", 1) == 2; }
	}
}
