using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	
	
	public Image loadingBar;
	
	public static string scene = "Game";


	AsyncOperation async;
	
	
	private void OnEnable()
	{
	// WaitForSeconds below runs on scaled time; a timeScale left at 0 would stall the load.
	Time.timeScale = 1; 
	StartCoroutine (StartGame ());
		
	}
	
	IEnumerator StartGame() // Make sure to always retutn an IEnumerator from void() functions with 'yield statements' inside of them.
	{

		yield return new WaitForSeconds (0.1f);

		
			async = Application.LoadLevelAsync (scene);
			async.allowSceneActivation = true;
			
	}
	
	private void Update()
	{
		if(async != null)
		if(!async.isDone  )
		if (loadingBar != null) // Have we asigned a loadingBar?
		{
			// progress already runs 0 to 1, matching fillAmount's range.
			loadingBar.fillAmount = async.progress;
			
			
		}
	}
}
