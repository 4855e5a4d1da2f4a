// The start: a console program that does the engine's part. It builds each scene's objects in code,
// runs the frames and takes the player's taps and keys as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Register must fill the scene table before Load looks a name up, since Load calls the builder
// stored under that name.
Scenes.Register();
PlayerLoop.Load("MENU");
// One frame runs before the first picture, so Start, Update and OnGUI have already run and
// GUI.drawn holds the menu's first frame.
PlayerLoop.Frame();
Console.WriteLine(Host.Show());
string line;
// The loop ends when Application.Quit has set quit or when input runs out, since ReadLine gives
// null at its end.
while (!Application.quit && (line = Console.ReadLine()) != null)
{
	// A bad command does not end the program. A missing word throws IndexOutOfRangeException and a
	// word that is not a number throws FormatException; the message is printed and the next line
	// is read.
	try { Host.Do(line); }
	catch (Exception e) { Console.WriteLine(e.Message); }
	Console.WriteLine(Host.Show());
}

/// <summary>Builds MENU, GAME_DAY, GAME_NIGHT and DRIFT_MODE with the objects the scripts reference.</summary>
public static class Scenes
{
	public static void Register()
	{
		// Application.LoadLevel(int) counts scenes in the order they are added here, so MENU is 0,
		// GAME_DAY 1, GAME_NIGHT 2 and DRIFT_MODE 3.
		PlayerLoop.scenes["MENU"] = MenuScene;
		PlayerLoop.scenes["GAME_DAY"] = () => PlayScene(false);
		// GAME_NIGHT builds the same objects as GAME_DAY, so the only difference is the name left
		// in PlayerLoop.scene.
		PlayerLoop.scenes["GAME_NIGHT"] = () => PlayScene(false);
		PlayerLoop.scenes["DRIFT_MODE"] = () => PlayScene(true);
	}

	/// <summary>
	/// Only objects made with shown get a Renderer, and Host.Show lists objects by their Renderers.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool shown = false)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (shown) o.AddComponent<Renderer>();
		return o;
	}

	// A button at its screen place, in front of the cameras (which stand at the origin).
	static GameObject Button(string name, float x, float y, bool active = true)
	{
		// At z 10 the button lies on the +z rays cast from cameras at the origin. Its 160 by 60
		// box is centred on x, y, so Start_Game at 640, 500 catches taps with x from 560 to 720
		// and y from 470 to 530.
		GameObject o = Obj(name, x, y, 10, true);
		o.AddComponent<BoxCollider>().size = new Vector3(160, 60, 1);
		// An inactive button is skipped by Raycast and GameObject.Find, so it cannot be tapped or
		// named until a script activates it.
		o.SetActive(active);
		return o;
	}

	static GameObject Prefab(string name)
	{
		GameObject o = Obj(name, shown: true);
		// While inactive, the prefab's scripts do not run and its Renderer is not listed. Its
		// clones are built active, so they appear as soon as they exist.
		o.SetActive(false);
		return o;
	}

	static GUIText Text(string name)
	{
		GUIText text = Obj(name).AddComponent<GUIText>();
		// The text stays out of the host's text line until a script enables it.
		text.enabled = false;
		return text;
	}

	static void MenuScene()
	{
		Obj("Main Camera").AddComponent<Camera>();
		Obj("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		Menu menu = Obj("Menu").AddComponent<Menu>();
		menu.Start_Game = Button("Start_Game", 640, 500);
		menu.More = Button("More", 640, 400);
		menu.Exit = Button("Exit", 640, 300);
		menu.DAY = Button("DAY", 250, 150);
		menu.NIGHT = Button("NIGHT", 500, 150);
		menu.DRIFT = Button("DRIFT", 750, 150, false);
		menu.RACE = Button("RACE", 1000, 150, false);
	}

	// The world lies below the screen's rays: terrain top at y -100, the buggy driving on it.
	static void PlayScene(bool drift)
	{
		// Camera.main is the first enabled camera in object order, so camera1 is the main camera
		// whenever both cameras are enabled.
		Camera camera1 = Obj("camera1").AddComponent<Camera>(), camera2 = Obj("camera2").AddComponent<Camera>();
		// OnRenderImage runs in the order the effects are added: sepia, then twirl, then vortex.
		camera2.gameObject.AddComponent<SepiaToneEffect>();
		camera2.gameObject.AddComponent<TwirlEffect>();
		camera2.gameObject.AddComponent<VortexEffect>();
		Obj("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		SmenaKamera views = Obj("Cameras").AddComponent<SmenaKamera>();
		views.camera1 = camera1;
		views.camera2 = camera2;
		views.Cameras = camera1.transform;
		views.BUTTON_1 = Button("BUTTON_1", 1180, 650);
		views.BUTTON_2 = Button("BUTTON_2", 1180, 550);
		views.HOME = Button("HOME", 100, 650);
		TEXTS texts = Obj("TEXTS").AddComponent<TEXTS>();
		texts.LOGO = Obj("LOGO", shown: true);
		texts.LOGO2 = Obj("LOGO2", shown: true);
		LightButton lights = Button("LIGHT", 100, 550).AddComponent<LightButton>();
		lights.Cameras = camera1.transform;
		lights.light = Obj("LIGHT_ICON", shown: true);

		// At y -99 the buggy's box spans y -99.5 to -98.5, clear of the terrain box, whose top is
		// at y -100.
		GameObject buggy = Obj("Buggy", 0, -99, 0, true);
		// The frame only moves bodies and never stops them at colliders, so gravity would pull the
		// buggy through the ground.
		buggy.AddComponent<Rigidbody>().useGravity = false;
		buggy.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		buggy.AddComponent<CarControllerV2>().headLights = Obj("HEADLIGHTS", shown: true);
		CarChange select = Obj("CarChange").AddComponent<CarChange>();
		select.cars = new[] { Obj("BODY_1", shown: true), Obj("BODY_2", shown: true), Obj("BODY_3", shown: true) };
		select.NEXT = Button("NEXT", 900, 80);
		select.SELECT = Button("SELECT", 380, 80);

		GameObject ground = Obj("Terrain", -50, -100, -50);
		TerrainData data = new TerrainData { size = new Vector3(100, 20, 100) };
		float[,] heights = new float[33, 33];
		// i / 33 and i % 33 walk all 1089 cells row by row, giving a flat heightmap at 0.5. The 33
		// matches TerrainData's heightmapResolution, which the deformer reads back.
		for (int i = 0; i < heights.Length; i++) heights[i / 33, i % 33] = 0.5f;
		data.SetHeights(0, 0, heights);
		ground.AddComponent<Terrain>().terrainData = data;
		ground.AddComponent<TerrainDeformer>();
		BoxCollider box = ground.AddComponent<BoxCollider>();
		// With the object at (-50, -100, -50), this box spans x -50 to 50, y -110 to -100 and z
		// -50 to 50, so its top face meets the terrain surface where falling shells trigger.
		box.center = new Vector3(50, -5, 50);
		box.size = new Vector3(100, 10, 100);

		if (drift)
		{
			DriftMode round = Obj("DriftMode").AddComponent<DriftMode>();
			round.score_gui = Text("SCORE");
			round.time_gui = Text("TIME");
			round.END_score_gui1 = Text("END_SCORE1");
			round.END_score_gui2 = Text("END_SCORE2");
			round.maincamera = camera1.gameObject;
			round.end_win = Obj("END_WINDOW", shown: true);
			round.ok_button = Button("OK", 640, 250);
			// Under END_WINDOW, the OK button is hidden through activeInHierarchy whenever the
			// window is inactive.
			round.ok_button.transform.parent = round.end_win.transform;
			round.end_win.SetActive(false);
			round.MOBILE = Obj("MOBILE", shown: true);
			round.MOBILE2 = Obj("MOBILE2", shown: true);
			dirt dust = Obj("dirt").AddComponent<dirt>();
			dust.ok_button = round.ok_button;
			dust.car = buggy;
			dust.dirts = Prefab("Dust");
			return;
		}
		// The pickups sit at x 0, 25 and 50 with z 30, so driving straight ahead from the origin
		// reaches the first one.
		for (int i = 0; i < 3; i++)
			Obj("Pickup", 25 * i, -99, 30, true).AddComponent<Collect>().Buggy = buggy.transform;
		GameObject shell = Prefab("Shell");
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<BoxCollider>().isTrigger = true;
		shell.AddComponent<Bomb>().explosion = Prefab("Explosion");
		Bombardment bombardment = Obj("Bombardment", 0, -50, 0).AddComponent<Bombardment>();
		bombardment.shell = shell;
		bombardment.width = 80;
		bombardment.depth = 80;
	}
}

/// <summary>Takes the typed commands and shows what the player would see.</summary>
public static class Host
{
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty line gives no first word, so it falls to the help text.
		switch (words.FirstOrDefault())
		{
			// This case must come before the plain tap, because "tap X Y" has three words and "tap
			// NAME" has two.
			case "tap" when words.Length == 3:
				Tap(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
				break;
			case "tap":
				GameObject target = GameObject.Find(words[1]);
				if (target == null) Console.WriteLine("no " + words[1] + " here");
				else Tap(target.transform.position - Camera.main.transform.position);
				break;
			case "back":
				// Escape is held for one frame and reported released on the next. Frame clears
				// released at its end.
				Input.held.Add(KeyCode.Escape);
				PlayerLoop.Frame();
				Input.held.Remove(KeyCode.Escape);
				Input.released.Add(KeyCode.Escape);
				PlayerLoop.Frame();
				break;
			case "drive":
				// The axes keep these values until the next drive; no frame runs here.
				Input.axes["Vertical"] = float.Parse(words[1]);
				Input.axes["Horizontal"] = float.Parse(words[2]);
				break;
			case "wait":
				// The loop runs seconds divided by deltaTime frames, so "wait 1" runs 50 frames.
				for (int i = 0; i < float.Parse(words[1]) / Time.deltaTime; i++) PlayerLoop.Frame();
				break;
			default:
				Console.WriteLine("commands: tap NAME, tap X Y, back, drive V H, wait SECONDS");
				break;
		}
	}

	// The tap's frame, and the next one that shows what it did.
	static void Tap(Vector3 at)
	{
		Input.mousePosition = at;
		// Frame clears tapped at its end, so the tap lasts only the first of the two frames.
		Input.tapped = true;
		PlayerLoop.Frame();
		PlayerLoop.Frame();
	}

	public static string Show()
	{
		// Only enabled Renderers on active objects count, and repeated names are merged, as in
		// "Pickup x3" for the three pickups.
		IEnumerable<string> shown = PlayerLoop.Live<Renderer>().Where(r => r.enabled).Select(r => r.gameObject.name)
			.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
		// Speed and drift angle are the statics from the buggy's last Update. They are shown only
		// while an active Buggy exists.
		return "== " + PlayerLoop.scene + ", seen by " + Camera.main.gameObject.name
			+ (GameObject.Find("Buggy") ? $" | speed {CarControllerV2.Speed:0} km/h, drift angle {CarControllerV2.driftAngle:0}" : "")
			+ "\nshown: " + string.Join(", ", shown)
			+ "\ngui: " + string.Join(" | ", GUI.drawn).Replace("\n", " ")
			+ "\ntext: " + string.Join(" | ", PlayerLoop.Live<GUIText>().Where(t => t.enabled).Select(t => t.text));
	}
}
