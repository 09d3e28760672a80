/*
 * Opens a native Android cropper from the Unity player's current activity, passing a callback
 * proxy that stores the resulting path in a shared static field. Update polls that field each
 * frame, shows the file as a sprite and resets the "no path" sentinel.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class CropListenerTest : MonoBehaviour
{

	public static string filePath = "no path";
	public Image image;

	public void ShowCrop()
	{
		AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");


		AndroidJavaClass cropperClass = new AndroidJavaClass("com.example.cropdev.cropproj.Cropper");
		AndroidJavaObject cropperobj = cropperClass.CallStatic<AndroidJavaObject>("SharedObject");

		cropperobj.Call("ShowCropper", activity, Application.persistentDataPath, new Croplistener());		
	}

	void Update()
	{
		if (filePath != "no path") {
			// LoadImage resizes this placeholder 2x2 texture to the decoded image's dimensions.
			Texture2D texture = new Texture2D (2, 2);
			texture.LoadImage (File.ReadAllBytes (filePath));
			image.sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			filePath = "no path";
		}
	}

	void OnGUI()
	{
		GUI.Label (new Rect (0, 0, Screen.width,Screen.height), filePath);
	}
}
