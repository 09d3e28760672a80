using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	// Set by TextScript.GotIt once the briefing is closed.
	public static bool isStart;
}
