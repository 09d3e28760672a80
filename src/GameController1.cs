using UnityEngine;

public class GameController1 : MonoBehaviour {

	// Tagged target1 and off until play starts.
	public GameObject drone;

	// Run by name from TextScript.GotIt, a second after the briefing is closed.
	void StartGame ()
	{
		drone.SetActive (true);
		foreach (AgentSetting agent in FindObjectsOfType<AgentSetting> ()) {
			agent.Invoke ("Ending", 0);
		}
	}
}
