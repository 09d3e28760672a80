// The host's part: it builds each scene as it loads and runs a second of frames a typed line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using com.example.cropdev.cropproj;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;

// Made absolute before the next line changes the working directory, so a relative picture path
// still means the folder the program was started in.
Cropper.picture = args.Length > 1 ? Path.GetFullPath(args[1]) : null;
Directory.SetCurrentDirectory(Application.persistentDataPath);
// Engine.Load clears objects, timers and pending loads before it calls build, so every scene the
// game switches to is rebuilt here.
Engine.build = Scenes.Build;
Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
Engine.Step();
Console.WriteLine(Scenes.show());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Any first word that Enum.TryParse accepts as a KeyCode, such as Escape, is seen by
	// GetKeyDown in the next frame only, because Step clears it. Any other word names a public
	// method, which is called on the first active behaviour that has it. The remaining words are
	// parsed as bools, so "JoystickControl false" works and a non-bool argument throws.
	if (words.Length > 0 && Enum.TryParse(words[0], out KeyCode key))
		Engine.pressed = key;
	else if (words.Length > 0)
		Engine.Send(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(c => c.GetType().GetMethod(words[0]) != null),
			words[0], words.Skip(1).Select(word => (object)bool.Parse(word)).ToArray());
	for (int frame = 0; frame < 60; frame++)
		Engine.Step();
	Console.WriteLine(Scenes.show());
}

// The game's scenes, built as Unity's scene files would; show tells what a player sees of the last.
public static class Scenes
{
	/// <summary>
	/// Each scene replaces this with a closure over its own objects, so every call reads their
	/// state at that moment.
	/// </summary>
	public static Func<string> show;

	public static void Build(string scene)
	{
		Console.WriteLine("Scene " + scene);
		show = () => "(empty)";
		if (scene == "MainMenu") {
			var menu = Make("Menu").AddComponent<MainMenu>();
			(menu.quitDialog, menu.loading) = (Make("QuitDialog", false), Make("Loading", false));
			// The bar is a child of the inactive Loading object, so it counts as active only once
			// Loading is shown.
			var bar = menu.loading.AddComponent<Loading>().loadingBar = Make("Bar", true, menu.loading).AddComponent<Image>();
			(menu.joystick, menu.tilt) = (Make("Joystick").AddComponent<Toggle>(), Make("Tilt").AddComponent<Toggle>());
			Make("Sound").AddComponent<Toggle>().gameObject.AddComponent<SoundScript>();
			show = () => $"quit dialog {menu.quitDialog.activeSelf}, joystick {menu.joystick.isOn}, tilt {menu.tilt.isOn}, "
				+ $"saved controls {PlayerPrefs.GetInt("controls", 1)}, volume {AudioListener.volume}, loading bar {bar.fillAmount:F2}";
		} else if (scene == "Game") {
			var briefing = Make("Briefing").AddComponent<TextScript>();
			var text = Make("Text", true, briefing.gameObject).AddComponent<Text>();
			(briefing.text, briefing.button) = ("Stop the enemy cars.", Make("GotIt", false));
			// The drone starts inactive, and its target1 tag finds it only after
			// GameController1.StartGame turns it on.
			var drone = Make("GameController").AddComponent<GameController1>().drone = Make("Drone", false);
			(drone.tag, drone.transform.position) = ("target1", new Vector3(0, 2, 10));
			drone.AddComponent<DroneInputController>();
			var rig = Make("MobileControlRig", true, drone);
			rig.AddComponent<MobileControlRig>();
			Make("Joystick", true, rig);
			var camera = Make("Camera").AddComponent<SmoothFollow>();
			// Both damping fields are private; GetField returns null and SetValue throws if either
			// one is renamed.
			foreach (var (field, damping) in new[] { ("rotationDamping", 3f), ("heightDamping", 2f) })
				typeof(SmoothFollow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, damping);
			var traffic = Make("Traffic").AddComponent<TrafficManager>();
			var points = Enumerable.Range(0, 4).Select(i => Make("Waypoint", true, traffic.gameObject).AddComponent<WaypointScript>()).ToArray();
			for (int i = 0; i < 4; i++) {
				// Integer division puts the points on a 40-unit square: i from 0 to 3 gives
				// (0,0,0), (0,0,40), (40,0,40) and (40,0,0).
				points[i].transform.position = new Vector3(i / 2 * 40, 0, (i + 1) / 2 % 2 * 40);
				points[i].targetWaypoints = new[] { points[(i + 1) % 4].transform };
			}
			(traffic.cars, traffic.totalCars) = (new[] { Make("Car") }, 2);
			traffic.cars[0].AddComponent<FakeCar>();
			// Once it is dropped from Engine.objects, the template is never found, started or
			// updated. The copies that Instantiate makes register themselves in the GameObject
			// constructor.
			Engine.objects.Remove(traffic.cars[0]); // a prefab
			var agent = Make("EnemyCar").AddComponent<NavMeshAgent>();
			agent.gameObject.AddComponent<EnemyCar>();
			agent.gameObject.AddComponent<AgentSetting>();
			var diamond = Make("Diamond", false);
			diamond.AddComponent<ParticleSystem>();
			diamond.AddComponent<ParticleScript>().congratulations = Make("Congratulations", false);
			// Because the diamond was built inactive, Add sent no OnEnable. Here its components
			// all get theirs at once, with the particle system already attached.
			diamond.SetActive(true);
			show = () => $"briefing \"{text.text}\" button {briefing.button.activeSelf}, drone {drone.activeSelf}, camera {camera.transform.position}, "
				+ $"cars {string.Join(" ", UnityEngine.Object.FindObjectsOfType<FakeCar>().Select(car => car.transform.position))}, "
				+ $"diamonds {PlayerPrefs.GetInt("diamonds")}, cars owned {Enumerable.Range(1, 6).Count(i => PlayerPrefs.HasKey("car" + i))}, enemy agent {agent.enabled}";
		} else if (scene == "CropListenerTest") {
			var test = Make("Canvas").AddComponent<CropListenerTest>();
			test.image = Make("Image").AddComponent<Image>();
			show = () => $"label {GUI.label}, image {test.image.sprite?.texture.data.Length ?? 0} bytes";
		}
	}

	static GameObject Make(string name, bool active = true, GameObject parent = null)
	{
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.SetActive(active);
		return made;
	}
}
