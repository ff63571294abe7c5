// The start: does the engine host's part on the stand-in of stubs/. It builds each level's objects,
// reads one input line per frame from standard input, runs the frames and prints what a player sees.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main opens one level and turns every line of standard input into a Step call, which sets the
/// static Input fields and then runs Engine.Frame once or more. Open registers the four level
/// builders in Engine.levels before loading, so that Engine.Load, and later Application.LoadLevel
/// from the scripts, can rebuild a scene by number. Builders create scene objects through Add and
/// wire the scripts' fields to each other. Objects made with new GameObject and not passed to Add
/// stay out of Engine.scene, so no frame or GameObject.Find reaches them until Object.Instantiate
/// copies them in.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		// Level defaults to 0 and platform to WindowsEditor; an unreadable argument makes
		// int.Parse or Enum.Parse throw.
		Open(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? Enum.Parse<RuntimePlatform>(args[1]) : RuntimePlatform.WindowsEditor);
		for (string line; (line = Console.ReadLine()) != null; ) Step(line);
	}

	public static void Open(int level, RuntimePlatform platform) {
		Application.platform = platform;
		// Load indexes this dictionary, so a level number with no builder throws.
		Engine.levels[0] = Game;
		Engine.levels[1] = GameOver;
		Engine.levels[2] = OtherGames;
		Engine.levels[3] = AdControls;
		Engine.Load(level);
	}

	// One input line: down X Y [NAME], up X Y, frames N, touch X Y DX DY, lift, key KEY, hit NAME, show.
	public static void Step(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string pointed = null, hit = null;
		int frames = 1;
		// A first word not listed here sets no input but still runs one frame.
		switch (w[0]) {
			case "down":
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Input.mouseDown = true;
				// Words after the coordinates make the name of the object sent OnMouseDown, joined
				// with spaces so a name like Main Camera survives.
				pointed = string.Join(" ", w.Skip(3));
				break;
			case "up":
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Input.mouseUp = true;
				break;
			case "frames":
				frames = int.Parse(w[1]);
				break;
			case "touch":
				// The touch stays until lift; Engine.Frame zeroes its deltaPosition after the
				// first frame, so the move counts once.
				Input.touches = new[] { new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), deltaPosition = new Vector2(float.Parse(w[3]), float.Parse(w[4])) } };
				break;
			case "lift":
				Input.touches = new Touch[0];
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				break;
			case "hit":
				hit = string.Join(" ", w.Skip(1));
				break;
			case "show":
				Show();
				return;
		}
		// Only a frames line runs more than one frame, and it sets neither pointed nor hit;
		// clearing them still keeps any later frame from resending OnMouseDown or
		// OnCollisionEnter.
		for (int i = 0; i < frames; i++) {
			Engine.Frame(pointed, hit);
			pointed = hit = null;
		}
	}

	static void Show() {
		// Lists the scene as the last frame left it, then the texts that frame's OnGUI calls
		// passed to GUI.Box and GUI.Button.
		Console.WriteLine("level " + Engine.level + ", timeScale " + Time.timeScale);
		foreach (var g in Engine.scene) {
			var t = g.transform;
			Console.WriteLine("  " + g.name + " at " + Text(t.position) + " rotation " + Text(t.eulerAngles) + " scale " + Text(t.localScale) + (g.guiText != null ? " text \"" + g.guiText.text + "\"" : ""));
		}
		foreach (var text in Engine.gui) Console.WriteLine("  GUI: " + text.Replace("\n", " "));
	}

	static string Text(Vector3 v) {
		// Up to two decimals with no trailing zeros: 2 prints as 2, 359.5 as 359.5 and 0.125 as
		// 0.13.
		return "(" + v.x.ToString("0.##") + ", " + v.y.ToString("0.##") + ", " + v.z.ToString("0.##") + ")";
	}

	/// <summary>
	/// Add is the only way a builder puts an object in Engine.scene, so only these objects get
	/// frames and can be found by name.
	/// </summary>
	static GameObject Add(string name, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		Engine.scene.Add(g);
		return g;
	}

	static void Label(string name) {
		Add(name).AddComponent<GUIText>().text = "0";
	}

	static void Marker(string name, float x, float y) {
		var marker = Add(name, x, y);
		marker.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		marker.AddComponent<markerScript>();
	}

	// Level 0, the game.
	static void Game() {
		GameObject explorerMode = new GameObject("explorerMode"), toCube = new GameObject("toCube"), toCamera = new GameObject("toCamera"), play = new GameObject("play");
		// Each of the three buttons carries its own ExplorerScript pointing at the same toCube and
		// toCamera originals.
		foreach (var button in new[] { toCube, toCamera, play }) {
			var explorer = button.AddComponent<ExplorerScript>();
			explorer.toCube = toCube;
			explorer.toCam = toCamera;
		}
		GameObject startScreen2 = new GameObject("startScreen2"), startScreen3 = new GameObject("startScreen3");

		// The camera starts 20 behind the cube, which Add leaves at the origin.
		var camera = Add("Main Camera", 0, 0, -20);
		camera.AddComponent<Camera>();
		var cam = camera.AddComponent<camScript>();
		cam.xVel = 5;
		cam.yVel = 10;
		cam.zVel = 25;
		cam.negZVel = 10;
		cam.exMode = explorerMode;
		cam.toCube = toCube;
		cam.toCam = toCamera;
		cam.play = play;
		cam.ss3 = startScreen3;

		var cube = Add("Cube").AddComponent<cubeScript>();
		cube.gameObject.AddComponent<AudioSource>();
		// The clips carry only a name, which AudioSource.PlayOneShot prints as "sound NAME".
		cube.pop = new AudioClip { name = "pop" };
		cube.beep = new AudioClip { name = "beep" };
		cube.tap = new AudioClip { name = "tap" };

		Marker("cielingMarker", 0, 15);
		Marker("floorMarker", 0, -15);
		Marker("rWallMarker", 15, 0);
		Marker("lWallMarker", -15, 0);
		Label("score");
		Add("room").AddComponent<roomScript>();
		Add("wall1", 0, 0, 30).AddComponent<wallScript>();
		Add("wall2", 0, 0, 50).AddComponent<wallScript>();

		// Only startScreen1 is added to the scene; every screen script gets the same two
		// originals.
		foreach (var screen in new[] { Add("startScreen1"), startScreen2, startScreen3 }) {
			var script = screen.AddComponent<startScreenScript>();
			script.ss2 = startScreen2;
			script.ss3 = startScreen3;
		}
	}

	// Level 1, game over.
	static void GameOver() {
		var background = Add("background");
		var script = background.AddComponent<gameOverBGScript>();
		script.light = background.AddComponent<Light>();
		script.light.intensity = .4f;
		script.guiSkin = new GUISkin();
		Label("score");
		Label("highScore");
		Add("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		Add("otherGames").AddComponent<otherGamesClick>();
	}

	// Level 2, other games.
	static void OtherGames() {
		foreach (var icon in new[] { "cube", "hooper", "triangle" }) Add(icon).AddComponent<iconClick>();
	}

	// Level 3, the ad controls.
	static void AdControls() {
		Add("AdmobVNTISObject").AddComponent<AdmobVNTIS>();
		Add("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		Add("clickToShowBanner").AddComponent<clickToShowBanner>().gameObject.AddComponent<GUIText>();
		Add("clickToHideBanner").AddComponent<clickToHideBanner>();
		Add("clickToShowMargin").AddComponent<clickToShowMargin>();
		Add("clickToShowMarginAndThenAlign").AddComponent<clickToShowMarginAndThenAlign>();
		Add("clickToShowRules").AddComponent<clickToShowRules>();
		Add("clicktoloadinterstitial").AddComponent<clicktoloadinterstitial>();
	}
}
