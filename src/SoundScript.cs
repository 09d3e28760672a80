/*
 * Drives a mute toggle. A "volume" value of 1 means muted, so 0 (also read for a missing key)
 * gives full listener volume. Start applies the saved state to the listener and the toggle;
 * OnClick stores and applies each change.
 */
using UnityEngine;

using UnityEngine.UI;



public class SoundScript : MonoBehaviour

{


	void Start()

	{

		if (PlayerPrefs.GetInt("volume") == 0) {
			
			AudioListener.volume = 1;
			
		} else {
			
			AudioListener.volume = 0;
			
		}

		if (PlayerPrefs.GetInt ("volume") == 1) {

			this.GetComponent<Toggle>().isOn = true;

		}else{

			this.GetComponent<Toggle>().isOn = false;


		}
	}



	public void OnClick(bool isOn)

	{
	
		if (isOn) {

			PlayerPrefs.SetInt ("volume", 1);

		} else {

			PlayerPrefs.SetInt ("volume", 0);

		}

		if (PlayerPrefs.GetInt("volume") == 0) {
			
			AudioListener.volume = 1;
			
		} else {
			
			AudioListener.volume = 0;
			
		}



		PlayerPrefs.Save ();

	}

}
