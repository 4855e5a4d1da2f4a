/*
 * These tests play the example's scenes through the same typed commands as the console program,
 * then check static game state, printed lines and what the host shows. Input, scene objects, GUI
 * records and the scripts' statics are all static and shared, so tests run one at a time and the
 * constructor resets the values that would carry over from an earlier test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a scene of the example through the stand-in's frames, as the player would.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Printed lines are captured so tests can look for "[ad]" and "[store page]".
		Console.SetOut(output);
		Scenes.Register();
		// xUnit builds a new instance for each test, so this reset runs before every test. Statics
		// such as the drift counters otherwise survive both scene loads and tests.
		PlayerPrefs.ints.Clear();
		Input.axes.Clear();
		DriftMode.DRIFT_MODE = 0;
		DriftMode.TIME_OUT = 0;
		TEXTS.WELCOME = 0;
	}

	static void Play(string scene, params string[] commands)
	{
		// A null scene carries on in the one already loaded.
		if (scene != null) PlayerLoop.Load(scene);
		foreach (string command in commands) Host.Do(command);
	}

	/// <summary>
	/// GameObject.Find skips inactive objects and gives null, which converts to false.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name);
	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static bool Any(string name) => PlayerLoop.objects.Any(o => o.name == name);

	[Fact]
	public void MenuShowsModesGoesBackAndLoadsDrift()
	{
		Play("MENU", "tap Start_Game");
		Assert.True(Shown("DAY") && Shown("NIGHT") && Shown("DRIFT"));
		Play(null, "back");
		Assert.False(Shown("DAY") || Shown("DRIFT"));
		// DRIFT is built inactive, so it can be tapped only once Start_Game has shown it. The
		// scene is still MENU afterwards, and DRIFT_MODE is reached only after the 3.2 s wait.
		Play(null, "tap Start_Game", "tap DRIFT");
		Assert.Contains("[ad]", output.ToString());
		Assert.Equal("MENU", PlayerLoop.scene);
		Assert.Contains("Box ", GUI.drawn);
		Play(null, "wait 3.2");
		Assert.Equal("DRIFT_MODE", PlayerLoop.scene);
	}

	[Fact]
	public void MoreOpensTheStorePageAndExitQuits()
	{
		Play("MENU", "tap More", "tap Exit");
		Assert.Contains("[store page]", output.ToString());
		Assert.True(Application.quit);
	}

	[Fact]
	public void NextShowsTheNextBodyAndSelectStartsPlay()
	{
		Play("GAME_DAY", "tap NEXT");
		Assert.True(Shown("BODY_2") && !Shown("BODY_1"));
		Play(null, "tap SELECT");
		Assert.False(CarChange.selectScreen || Shown("NEXT"));
	}

	[Fact]
	public void WelcomeGoesWhenTappedAndTheCounterShowsInPlay()
	{
		// One 0.02 s wait is a single frame, enough for OnGUI to record the welcome box.
		Play("GAME_NIGHT", "wait 0.02");
		Assert.Contains("Welcome", GUI.drawn.Single());
		// GUI.Button flips y against the 720-pixel screen height, so screen point 640, 300 is GUI
		// point 640, 420.
		Play(null, "tap 640 300");
		Assert.Empty(GUI.drawn);
		Play(null, "tap SELECT");
		Assert.Contains("Label Find Objects 0/50", GUI.drawn);
		Assert.False(Shown("LOGO") || Shown("LOGO2"));
	}

	[Fact]
	public void AxesDriveOnlyAfterSelectAndAFastTurnDrifts()
	{
		// Before SELECT the axes have no effect, so after 25 frames of full throttle the speed is
		// still 0.
		Play("GAME_DAY", "drive 1 0", "wait 0.5");
		Assert.Equal(0, CarControllerV2.Speed);
		Play(null, "tap SELECT", "wait 1");
		Assert.True(CarControllerV2.Speed > 20);
		Play(null, "drive 1 1", "wait 0.5");
		Assert.True(Math.Abs(CarControllerV2.driftAngle) > 2);
	}

	[Fact]
	public void DrivingOntoAPickupCountsOneFind()
	{
		// Driving straight along +z from the origin for 2 s meets the pickup at x 0, z 30, so one
		// of the three is gone.
		Play("GAME_DAY", "tap SELECT", "drive 1 0", "wait 2");
		Assert.Equal(1, TEXTS.FINDS);
		Assert.Equal(2, PlayerLoop.objects.Count(o => o.name == "Pickup"));
	}

	[Fact]
	public void CameraButtonsSwitchViewsAdsShowAndHomeLoadsMenu()
	{
		Play("GAME_DAY", "tap SELECT", "tap BUTTON_1");
		Assert.Equal(2, SmenaKamera.VIEW);
		Play(null, "tap BUTTON_2");
		Assert.Equal(1, SmenaKamera.VIEW);
		// 80 s is 4000 frames.
		Play(null, "wait 80");
		Assert.Contains("[ad]", output.ToString());
		Play(null, "tap HOME");
		Assert.Equal("MENU", PlayerLoop.scene);
	}

	[Fact]
	public void ViewTwoCountsNoFindEscapeLeavesItAndDriftModeHoldsViewOne()
	{
		Play("GAME_DAY", "tap SELECT", "tap BUTTON_1", "drive 1 0", "wait 2");
		Assert.Equal(0, TEXTS.FINDS);
		Play(null, "back", "wait 0.02");
		Assert.Equal(1, SmenaKamera.VIEW);
		Play("DRIFT_MODE", "tap SELECT", "tap BUTTON_1", "wait 0.02");
		Assert.Equal(1, SmenaKamera.VIEW);
	}

	[Fact]
	public void LightButtonTurnsTheHeadlightsOnAndOff()
	{
		Play("GAME_NIGHT", "tap SELECT", "tap LIGHT");
		Assert.True(CarControllerV2.headLightsOn && Shown("HEADLIGHTS"));
		Play(null, "tap LIGHT");
		Assert.False(CarControllerV2.headLightsOn || Shown("HEADLIGHTS"));
	}

	[Fact]
	public void DriftScoresAndTheEndWindowSavesABeatenBest()
	{
		// Full throttle with full steer for 2 s builds drift score. The 180 s coast then runs the
		// round to its end window.
		Play("DRIFT_MODE", "tap SELECT", "drive 1 1", "wait 2", "drive 0 0", "wait 180");
		int score = Find<DriftMode>("DriftMode").CURRENT_SCORE;
		Assert.True(score > 0);
		Assert.Contains($"Current Score:{score} | Best Score:{score}", Host.Show());
		Assert.Equal(score, PlayerPrefs.GetInt("BEST_DRIFT"));
		Play(null, "tap OK");
		Assert.Equal("MENU", PlayerLoop.scene);
	}

	[Fact]
	public void ClockPausesOnSelectBorrowsAMinuteAndKeepsAnUnbeatenBest()
	{
		PlayerPrefs.SetInt("BEST_DRIFT", 1000000);
		// No SELECT tap here, so the car stays on the select screen for these 5 s.
		Play("DRIFT_MODE", "wait 5");
		Assert.Equal("Time:2:59", Find<GUIText>("TIME").text);
		Play(null, "tap SELECT", "wait 60");
		Assert.StartsWith("Time:1:5", Find<GUIText>("TIME").text);
		Play(null, "wait 120");
		Assert.Equal("Best Score:1000000", Find<GUIText>("END_SCORE2").text);
		Assert.Equal(1000000, PlayerPrefs.GetInt("BEST_DRIFT"));
	}

	[Fact]
	public void DustAtModerateSpeedAndATapAfterTimeOutLeavesDriftMode()
	{
		Play("DRIFT_MODE", "tap SELECT", "drive 0.2 0", "wait 3");
		Assert.True(Any("Dust(Clone)"));
		Play(null, "drive 0 0", "wait 180", "tap 10 10");
		Assert.Equal("MENU", PlayerLoop.scene);
		Assert.Equal(0, DriftMode.DRIFT_MODE);
	}

	[Fact]
	public void ShellsFallInTheRectangleExplodeAndDentTheTerrain()
	{
		Play("GAME_DAY", "wait 0.02");
		GameObject shell = PlayerLoop.objects.Single(o => o.name == "Shell(Clone)");
		Vector3 at = shell.transform.position;
		Assert.True(Math.Abs(at.x) <= 40 && Math.Abs(at.z) <= 40);
		Play(null, "wait 3");
		Assert.False(shell);
		Assert.Contains(PlayerLoop.objects, o => o.name == "Explosion(Clone)" && o.transform.position.y < -99);
		// A heightmap index is the offset from the terrain's corner at -50 times 32 / 100. A shell
		// at x 0 maps to column 16.
		float[,] dent = Find<Terrain>("Terrain").terrainData.GetHeights((int)Math.Round((at.x + 50) * 0.32), (int)Math.Round((at.z + 50) * 0.32), 1, 1);
		Assert.True(dent[0, 0] < 0.5f);
	}

	[Fact]
	public void ViewTwoIsDrawnThroughTheThreeEffects()
	{
		Play("GAME_DAY", "tap SELECT", "tap BUTTON_1");
		GameObject camera2 = GameObject.Find("camera2");
		Material twirl = camera2.GetComponent<TwirlEffect>().material;
		Assert.Equal(new[] { camera2.GetComponent<SepiaToneEffect>().material, twirl, camera2.GetComponent<VortexEffect>().material }, camera2.GetComponent<Camera>().image.drawnWith);
		Vector2 rotation = (Vector2)twirl.values["_Rotation"];
		// The stored rotation is a cos/sin pair, so atan2 recovers its angle in degrees, checked
		// to 3 places.
		Assert.Equal(50, Math.Atan2(rotation.y, rotation.x) * 180 / Math.PI, 3);
		Assert.Equal(new Vector2(0.5f, 0.5f), twirl.values["_Center"]);
		Assert.Equal(new Vector2(0.3f, 0.3f), twirl.values["_Radius"]);
	}

	[Fact]
	public void AfterADriftRoundTimesOutHomeStillAnswersInAFreeRide()
	{
		// The tap at 10, 10 after time-out leaves DRIFT_MODE for the menu. A day ride is then
		// started, and HOME is checked from it.
		Play("DRIFT_MODE", "tap SELECT", "wait 180", "tap 10 10", "tap Start_Game", "tap DAY", "wait 3.2", "tap SELECT");
		Assert.Equal("GAME_DAY", PlayerLoop.scene);
		Play(null, "tap HOME");
		Assert.Equal("MENU", PlayerLoop.scene);
	}
}
