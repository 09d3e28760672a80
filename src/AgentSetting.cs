/*
 * Three seconds after start, turns off this object's NavMeshAgent and EnemyCar components; Ending
 * turns only the agent back on.
 */
using UnityEngine;

public class AgentSetting : MonoBehaviour {
	
	
	
	void Start () 
	{
		// Invoke finds the method by its name string, so renaming Starting breaks this call.
		Invoke("Starting",3);
	}
	
	
	void Starting()
	{
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		gameObject.GetComponent<EnemyCar>().enabled = false;	
	}
	
	void Ending()
	{
		gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	
}
