using UnityEngine;



public class ParticleScript : MonoBehaviour

{

	public GameObject congratulations;



	/*

	 * 	this function assigns player some diamonds,

	 * 	if player has enough diamonds, the function gives the player the next car

	 * 	the function checks for the player's last car, from car5 to car1.

	 */

	public void Finished()

	{

		int diamonds = PlayerPrefs.GetInt ("diamonds", 0);

		diamonds++;

		PlayerPrefs.SetInt ("diamonds", diamonds);

		PlayerPrefs.Save ();

		

		// Six diamonds buy one car: e.g. 5 stored becomes 6, then drops to 0 and the next car
		// unlocks.
		if (diamonds >= 6) {

			diamonds -= 6;

			PlayerPrefs.SetInt ("diamonds", diamonds);



			// Checked from the highest key down, so only the car after the newest owned one is
			// granted; owning car5 grants car6.
			if (PlayerPrefs.HasKey ("car5")) {

				PlayerPrefs.SetInt ("car6", 1);

				congratulations.SetActive (true);

			} else if (PlayerPrefs.HasKey ("car4")) {

				PlayerPrefs.SetInt ("car5", 1);

				congratulations.SetActive (true);

			} else if (PlayerPrefs.HasKey ("car3")) {

				PlayerPrefs.SetInt ("car4", 1);

				congratulations.SetActive (true);

			} else if (PlayerPrefs.HasKey ("car2")) {

				PlayerPrefs.SetInt ("car3", 1);

				congratulations.SetActive (true);

			} else if (PlayerPrefs.HasKey ("car1")) {

				PlayerPrefs.SetInt ("car2", 1);

				congratulations.SetActive (true);

			} else if (!PlayerPrefs.HasKey ("car1")) {

				PlayerPrefs.SetInt ("car1", 1);

				congratulations.SetActive (true);

			}

			PlayerPrefs.Save ();

		}

		gameObject.SetActive (false);

	}



	void OnEnable()

	{

		gameObject.GetComponent<ParticleSystem> ().Play ();

	}

}
