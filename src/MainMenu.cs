/*
 * Runs the main menu screen. On start it shows a banner ad and turns on the toggle that matches
 * the saved "controls" value (1 is joystick, 2 is tilt). Escape shows or hides the quit dialog.
 * The buttons load the selection scenes behind a loading overlay or open store pages.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using UnityEngine.UI;



public class MainMenu : MonoBehaviour

{

	public GameObject loading;

	public GameObject quitDialog;

	public Toggle joystick;

	public Toggle tilt;



	// Use this for initialization

	void Start()

	{
        AdsManager.Instance.showBanner();
		PlayerPrefs.Save ();



		// A missing key reads as 1, so a first launch shows joystick selected; any other stored
		// value leaves both toggles as set in the scene.
		int controls = PlayerPrefs.GetInt ("controls", 1);

		if(controls == 1)

			joystick.isOn = true;

		else if(controls == 2)

			tilt.isOn = true;

	}



	// Update is called once per frame

	void Update()

	{

		if (Input.GetKeyDown (KeyCode.Escape)) {

            // The exit ad is requested only when Escape is about to open the dialog, not when it
            // closes it.
            if (!quitDialog.activeSelf)
            {
                AdsManager.Instance.ExitAd();
            }
			quitDialog.SetActive(!quitDialog.activeInHierarchy);}

	}



	public void Quit()

	{

		Application.Quit ();

	}



	public void Save()

	{

		loading.SetActive (true);

		SceneManager.LoadScene("CarSelection");

	}



	public void Play()

	{

		loading.SetActive (true);

		SceneManager.LoadScene ("DroneSelection");

	}



	public void Rate()

	{

		Application.OpenURL ("market://details?id=com.example.droneapp");

	}



	public void More()

	{

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.droneapp");

	}



	public void JoystickControl(bool isOn)

	{

		// Off events are ignored, so turning a toggle off never clears the stored scheme.
		if (isOn) {

			PlayerPrefs.SetInt ("controls", 1);

			PlayerPrefs.Save ();

		}

	}



	public void TiltControl(bool isOn)

	{

		if (isOn) {

			PlayerPrefs.SetInt ("controls", 2);

			PlayerPrefs.Save ();

		}

	}	





}
