/*
 * Types text into the child Text one character every characterRate seconds, then shows the button.
 * GotIt starts the game one second later.
 */
using UnityEngine;

using UnityEngine.UI;



public class TextScript : MonoBehaviour

{

	public Text textComponent;

	public GameObject button;

	private int index;

	public string text = string.Empty;

	public float characterRate = 0.3f;





	void Start()

	{

		textComponent = this.GetComponentInChildren<Text>();

		// Font size is 30 at 1280 pixels wide and scales linearly, e.g. 15 at 640.
		textComponent.fontSize = (int)(30 * Screen.width / 1280f);



		textComponent.text = string.Empty;

		InvokeRepeating ("UpdateText", 0, characterRate);

    }



	void UpdateText()

	{

		textComponent.text += text.Substring (index, 1);

		index++;



		if (index >= text.Length) {

			button.SetActive(true);

			CancelInvoke("UpdateText");

		}

	}



	public void GotIt()

	{

        FindObjectOfType<GameController1>().Invoke("StartGame", 1f);

        WeaponLauncher.isStart = true;

	}

}
