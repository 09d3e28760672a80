/*
 * Forwards the native cropper's result path into CropListenerTest's polled static field.
 */
using UnityEngine;
using UnityEngine.UI;

class Croplistener : AndroidJavaProxy
{
	public Croplistener() : base("com.example.cropdev.cropproj.Croplistener")
	{
	}

	void Onimagecroped(string path)
	{
		CropListenerTest.filePath = path;
	}
}
