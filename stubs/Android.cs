// Stand-in for Unity's Android bridge and the device's Java side: C# classes of the same full name,
// called by reflection. The crop plug-in's crop screen takes the picture the run names.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal object instance;
		internal static T Wrap<T>(object instance) => (T)(object)new AndroidJavaObject { instance = instance };
		public void Call(string methodName, params object[] args) =>
			instance.GetType().GetMethod(methodName).Invoke(instance, Array.ConvertAll(args, a => a is AndroidJavaObject java ? java.instance : a));
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;
		public AndroidJavaClass(string className) => type = Type.GetType(className, true);
		public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));
		public T CallStatic<T>(string methodName) => Wrap<T>(type.GetMethod(methodName).Invoke(null, null));
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { }
		public void Invoke(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
	}
}

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		/// <summary>
		/// In this stub this is a fixed string; on a device, Unity's UnityPlayer holds the running
		/// Activity here.
		/// </summary>
		public static object currentActivity = "activity";
	}
}

namespace com.example.cropdev.cropproj
{
	public class Cropper
	{
		public static string picture;
		public static Cropper SharedObject() => new Cropper();

		public void ShowCropper(object activity, string folder, AndroidJavaProxy listener)
		{
			string crop = Path.Combine(folder, "crop" + DateTime.Now.Ticks + Path.GetExtension(picture));
			File.Copy(picture, crop);
			listener.Invoke("Onimagecroped", crop);
		}
	}
}
