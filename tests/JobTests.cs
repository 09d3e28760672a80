/*
 * Runs the example's scenes on the stub engine and checks the game from outside. Each test loads a
 * scene, steps frames, calls behaviour methods or writes PlayerPrefs, then asserts on scene
 * objects, PlayerPrefs and the captured console output. The constructor gives every test a fresh
 * temporary persistentDataPath as its working directory and redirects Console into a StringWriter.
 * Load builds a scene and steps once; Run steps sixty frames per simulated second.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine is static: one test at a time, each in a scene of the example.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this holds only that test's console output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// PlayerPrefs builds its file path from persistentDataPath on every call, so this fresh
		// folder gives each test empty prefs.
		Directory.SetCurrentDirectory(Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName);
		Engine.build = Scenes.Build;
		System.Console.SetOut(output);
	}

	static T Load<T>(string scene)
	{
		Engine.Load(scene);
		Engine.Step();
		// One Step has run Start by now, and the search sees only objects that are active in
		// hierarchy.
		return Object.FindObjectOfType<T>();
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
			Engine.Step();
	}

	[Fact]
	public void MenuStartAsksForTheBannerAndTicksTheSavedControls()
	{
		Assert.True(Load<MainMenu>("MainMenu").joystick.isOn);
		Assert.Contains("Ad asked for: banner", output.ToString());
		PlayerPrefs.SetInt("controls", 2);
		Assert.True(Load<MainMenu>("MainMenu").tilt.isOn);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWithTheExitAdAndClosesItWithout()
	{
		var menu = Load<MainMenu>("MainMenu");
		foreach (bool open in new[] { true, false }) {
			Engine.pressed = KeyCode.Escape;
			Engine.Step();
			Assert.Equal(open, menu.quitDialog.activeSelf);
		}
		// Splitting on the message gives two parts when it was printed once, so only opening the
		// dialog asks for the exit ad.
		Assert.Equal(2, output.ToString().Split("Ad asked for: exit").Length);
		menu.Quit();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndOpenTheStorePages()
	{
		var menu = Load<MainMenu>("MainMenu");
		menu.Play();
		menu.Rate();
		menu.More();
		Assert.True(menu.loading.activeSelf);
		Engine.Step();
		Assert.Equal("DroneSelection", Engine.scene);
		Assert.Contains("Open market://details?id=com.example.droneapp\nOpen https://play.google.com/store/apps/details?id=com.example.droneapp", output.ToString());
	}

	[Fact]
	public void OnScreenControlsShowOnlyOnAMobileWithTheSavedJoystick()
	{
		var menu = Load<MainMenu>("MainMenu");
		menu.TiltControl(true);
		menu.JoystickControl(false);
		var drone = Load<GameController1>("Game").drone;
		Application.isMobilePlatform = true;
		drone.SetActive(true);
		var stick = Object.FindObjectOfType<MobileControlRig>().transform.Cast<Transform>().Single().gameObject;
		Assert.False(stick.activeSelf);
		menu.JoystickControl(true);
		drone.SetActive(false);
		// The drone is switched off first, because SetActive(true) sends OnEnable only when the
		// object was not already active in hierarchy.
		drone.SetActive(true);
		Engine.Step();
		Assert.True(stick.activeSelf && Object.FindObjectOfType<UnityEngine.EventSystems.EventSystem>());
	}

	[Fact]
	public void SoundFollowsTheSavedVolumeAndTheToggle()
	{
		PlayerPrefs.SetInt("volume", 1);
		var sound = Load<SoundScript>("MainMenu");
		Assert.True(sound.GetComponent<UnityEngine.UI.Toggle>().isOn && AudioListener.volume == 0);
		sound.OnClick(false);
		Assert.True(PlayerPrefs.GetInt("volume", -1) == 0 && AudioListener.volume == 1);
	}

	[Fact]
	public void LoadingFillsTheBarUntilTheGameLoads()
	{
		var loading = Load<MainMenu>("MainMenu").loading;
		Time.timeScale = 0;
		loading.SetActive(true);
		Run(0.6f);
		Assert.InRange(loading.GetComponent<Loading>().loadingBar.fillAmount, 0.3f, 0.7f);
		Run(0.6f);
		Assert.Equal("Game", Engine.scene);
	}

	[Fact]
	public void BriefingTypesOutThenGotItStartsPlayASecondLater()
	{
		Screen.width = 640;
		var briefing = Load<TextScript>("Game");
		Screen.width = 1280;
		Assert.Equal(15, briefing.textComponent.fontSize);
		Run(5.7f);
		Assert.True(briefing.button.activeSelf && briefing.textComponent.text == briefing.text);
		briefing.GotIt();
		// Play starts between 0.9 and 1.1 s after GotIt; until then no active object carries the
		// target1 tag.
		Run(0.9f);
		Assert.False(GameObject.FindWithTag("target1"));
		Run(0.2f);
		Assert.True(GameObject.FindWithTag("target1") && WeaponLauncher.isStart);
	}

	[Fact]
	public void CameraBacksAwayUntilTheDroneAppearsThenFollowsIt()
	{
		var camera = Load<UnityStandardAssets.Utility.SmoothFollow>("Game").transform;
		Run(1);
		Assert.Equal(-4, camera.position.z, 0.1);
		var drone = Object.FindObjectOfType<GameController1>().drone;
		drone.SetActive(true);
		drone.transform.eulerAngles = new Vector3(0, 90, 0);
		Run(5);
		// Turned to y 90, the drone at (0, 2, 10) faces +x, and the camera settles 10 behind it on
		// x and 5 above it.
		Assert.Equal("(-10.0, 7.0, 10.0)", camera.position.ToString());
	}

	[Fact]
	public void TrafficFillsTheFreeOneTargetWaypointsAndDrivesTheNetwork()
	{
		// No Step has run yet, so the waypoints and the car count can change before any Start
		// runs.
		Engine.Load("Game");
		var points = Object.FindObjectsOfType<WaypointScript>();
		// FindObjectsOfType returns them in creation order, so these are the loop's waypoints.
		// Waypoint 3 now has two targets, and the test expects it to get no car.
		points[3].targetWaypoints = new[] { points[0].transform, points[2].transform };
		Object.FindObjectOfType<TrafficManager>().totalCars = 3;
		Engine.Step();
		Assert.False(points[3].car);
		var car = Object.FindObjectsOfType<FakeCar>().Single(c => c.transform.position.ToString() == "(0.0, 1.0, 0.0)");
		Assert.Same(points[1].transform, car.currentWaypoint);
		Run(4.1f);
		// From (0, 1, 0) the car covers about 40 units at speed 10, so it reaches point 1 within
		// 4.1 s. It then faces point 2 at (40, 0, 40), which is a yaw of 90.
		Assert.Same(points[2].transform, car.currentWaypoint);
		Assert.Equal(90, car.transform.eulerAngles.y, 1);
		Engine.Send(points[3], "OnDrawGizmos");
		Assert.Equal(Color.red, Gizmos.color);
	}

	[Fact]
	public void EnemyCarStopsAfterThreeSecondsAndItsAgentRestartsWithPlay()
	{
		var agent = Load<UnityEngine.AI.NavMeshAgent>("Game");
		Run(2.9f);
		Assert.True(agent.enabled);
		Run(0.2f);
		Assert.False(agent.enabled || agent.GetComponent<EnemyCar>().enabled);
		// StartGame fires on the next Step and queues Ending with no delay. Ending fires one step
		// later, because each Step runs only the timers listed when its pass began; three steps
		// cover both.
		Object.FindObjectOfType<GameController1>().Invoke("StartGame", 0);
		Run(0.05f);
		Assert.True(agent.enabled);
	}

	[Fact]
	public void SixthDiamondUnlocksTheCarAfterTheNewestOwned()
	{
		var diamond = Load<ParticleScript>("Game");
		Assert.True(diamond.GetComponent<ParticleSystem>().isPlaying);
		for (int i = 0; i < 5; i++)
			diamond.Finished();
		Assert.False(diamond.gameObject.activeSelf || diamond.congratulations.activeSelf || PlayerPrefs.HasKey("car1"));
		diamond.Finished();
		Assert.True(PlayerPrefs.GetInt("diamonds") == 0 && PlayerPrefs.HasKey("car1") && diamond.congratulations.activeSelf);
		PlayerPrefs.SetInt("car3", 1);
		PlayerPrefs.SetInt("diamonds", 5);
		// With car3 owned and five diamonds saved, one more diamond unlocks car4 and skips the
		// unowned car2.
		diamond.Finished();
		Assert.True(PlayerPrefs.HasKey("car4") && !PlayerPrefs.HasKey("car2"));
	}

	[Fact]
	public void CropIsShownOnTheImageOnce()
	{
		File.WriteAllText("photo.png", "picture");
		com.example.cropdev.cropproj.Cropper.picture = "photo.png";
		var test = Load<CropListenerTest>("CropListenerTest");
		test.ShowCrop();
		string crop = CropListenerTest.filePath;
		Engine.Send(test, "OnGUI");
		Assert.Equal(crop, GUI.label);
		// The next Step loads the crop into the image, after which filePath reads "no path".
		Engine.Step();
		Assert.Equal(File.ReadAllBytes(crop), test.image.sprite.texture.data);
		Assert.Equal("no path", CropListenerTest.filePath);
	}
}
