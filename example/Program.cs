// The host's part, which the engine would play: it builds each scene from the game's own
// components, runs the frames of the stand-in engine in stubs/ and takes typed commands, one a line.
// Art is a blank placeholder: named materials, textures, sound clips of a set length and named
// animation clips. Screen points are pixels from the bottom left of an 800 by 600 screen.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads the commands from standard input until the input ends.
	/// </summary>
	public static void Main() => Run(Console.In);

	public static void Run(TextReader input)
	{
		Start();
		// Stops at the end of the input or at a line that reads "quit" once trimmed; every other
		// line goes to Command, which ignores blank ones.
		for (string line; (line = input.ReadLine()) != null && line.Trim() != "quit"; ) Command(line);
	}

	// Registers the scenes and starts the game in "MainMenu".
	public static void Start()
	{
		// Each name maps to a builder, which Engine.Load calls after it has destroyed the previous
		// scene's objects.
		Application.levels["MainMenu"] = MainMenu;
		Application.levels["SelectLevel"] = SelectLevel;
		// The arguments are width and depth, the player cubes, the finish tiles one cell below the
		// board (y -1) and any inner walls: Level 1-1 is a 3 by 3 board with one cube at (2, 0, 1)
		// and its finish under (0, 0, 1).
		Application.levels["Level 1-1"] = () => Level(3, 3, new[] { At(2, 0, 1) }, new[] { At(0, -1, 1) }, new Vector3[0]);
		Application.levels["Level 1-2"] = () => Level(3, 3, new[] { At(2, 0, 0), At(2, 0, 2) }, new[] { At(0, -1, 0), At(1, -1, 2) }, new[] { At(0, 0, 2) });
		Application.levels["Level 1-3"] = () => Level(4, 3, new[] { At(1, 0, 1) }, new[] { At(3, -1, 2) }, new Vector3[0]);
		Application.LoadLevel("MainMenu");
		// LoadLevel only records the name, so the first frame builds MainMenu at its end and the
		// second runs Start and Update on the new scene's behaviours.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Command(string line)
	{
		// Splitting drops repeated spaces, so names are rebuilt below with single spaces.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The words after the command form the object or key name; send and pref drop their last
		// word, the message or the value, so "pref Level 1-2 1" gives the name "Level 1-2".
		string name = string.Join(" ", words.Skip(1).SkipLast(words[0] == "send" || words[0] == "pref" ? 1 : 0));
		// Holds one entry per word after the command, with NaN where a word is not a number; swipe
		// needs exactly four entries and no NaN.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : float.NaN).ToArray();
		// Find looks only at active objects and returns the first one made, so of several objects
		// named "Wall" only one can be reached.
		GameObject target = GameObject.Find(name);
		// Commands are tried in turn, and a line that matches none, including a known command with
		// bad arguments, is reported as unknown. A key is held for one frame, since Frame clears
		// input at its end; "wait 0.1" runs frames of 1/64 second until their sum reaches 0.1,
		// which takes 7 frames.
		if ((words[0] == "click" || words[0] == "touch" || words[0] == "send") && target == null) Console.WriteLine("no object named " + name);
		else if (words[0] == "click" || words[0] == "touch") Press(words[0] == "touch", ScreenPoint(target), ScreenPoint(target));
		else if ((words[0] == "swipe" || words[0] == "touchswipe") && numbers.Length == 4 && !numbers.Any(float.IsNaN))
			Press(words[0] == "touchswipe", At(numbers[0], numbers[1], 0), At(numbers[2], numbers[3], 0));
		else if (words[0] == "key" && Enum.TryParse(name, out KeyCode key)) { Input.keysDown.Add(key); Engine.Frame(); }
		else if (words[0] == "wait" && numbers.Length == 1 && numbers[0] >= 0) { for (float t = 0; t < numbers[0]; t += Engine.frameTime) Engine.Frame(); }
		else if (words[0] == "platform" && Enum.TryParse(name, out RuntimePlatform platform)) Application.platform = platform;
		else if (words[0] == "send" && words.Length > 2) target.SendMessage(words[^1]);
		else if (words[0] == "pref" && words.Length > 2 && int.TryParse(words[^1], out int value)) PlayerPrefs.SetInt(name, value);
		else if (words[0] == "show") Show();
		else if (words[0] == "prefs") foreach (var pref in PlayerPrefs.ints) Console.WriteLine(pref.Key + " = " + pref.Value);
		else Console.WriteLine("unknown command: " + string.Join(" ", words));
	}

	// A press in one frame and its release in the next, by the mouse or by one finger.
	static void Press(bool touch, Vector3 from, Vector3 to)
	{
		// The press uses from and the release uses to, so click passes the same point twice and
		// swipe moves between the two.
		foreach (bool up in new[] { false, true })
		{
			// For the mouse, the position stays where the release left it, because Frame does not
			// clear it.
			Vector3 position = up ? to : from;
			// A new one-touch array is set each frame; Frame copies a single touch into the mouse
			// position and button flags and clears the touches when it ends.
			if (touch) Input.touches = new[] { new Touch { phase = up ? TouchPhase.Ended : TouchPhase.Began, position = position } };
			else { Input.mousePosition = position; Input.mouseDown = !up; Input.mouseUp = up; }
			Engine.Frame();
		}
	}

	static Vector3 ScreenPoint(GameObject target)
	{
		// GUI elements are hit by their screen rectangle, other objects by their world position
		// projected through the main camera.
		GUIElement element = (GUIElement)target.GetComponent(typeof(GUIElement));
		if (element == null) return Camera.main.WorldToScreenPoint(target.transform.position);
		Rect r = element.screenRect;
		// This is the centre of the rectangle: a label at (320, 300), 160 by 40 pixels, is clicked
		// at (400, 320).
		return At(r.x + r.width / 2, r.y + r.height / 2, 0);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		// Objects come in the order they were made.
		foreach (GameObject g in Engine.Active().ToList())
		{
			string line = "  " + g.name + " " + g.transform.position;
			// Vector3 != allows a small tolerance, so only an actual turn is printed.
			if (g.transform.eulerAngles != At(0, 0, 0)) line += " turned " + g.transform.eulerAngles;
			if (g.GetComponent(typeof(CameraFade)) is CameraFade fade) line += " fade " + fade.alpha.ToString("0.##");
			if (g.guiText != null) line += " text \"" + g.guiText.text + "\"";
			if (g.GetComponent(typeof(GUITexture)) is GUITexture texture) line += " texture " + texture.texture.name;
			if (g.renderer != null) line += " material " + g.renderer.material.name + " " + g.renderer.material.color;
			// A box collider gets a click point only when its centre falls on the 800 by 600
			// screen; walls out of view get none.
			if (g.GetComponent(typeof(GUIElement)) is GUIElement element) line += " click " + element.screenRect;
			else if (g.GetComponent(typeof(BoxCollider)) != null)
			{
				Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
				if (p.x >= 0 && p.x <= 800 && p.y >= 0 && p.y <= 600) line += $" click at {p.x} {p.y}";
			}
			Console.WriteLine(line);
		}
	}

	static Vector3 At(float x, float y, float z) => new Vector3(x, y, z);

	/// <summary>
	/// A parent makes the object hide and be destroyed along with it; the position stays as given
	/// and is not relative to the parent.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static GameObject Cube(string name, Vector3 position, string material, string tag = "Untagged")
	{
		GameObject g = Make(name, position, tag);
		// A box collider of size 1 makes the cube a target for ray casts, such as the move and
		// finish checks in PlayerControl.
		g.AddComponent<BoxCollider>();
		g.AddComponent<Renderer>().material = new Material(material);
		return g;
	}

	static GUIText Label(string name, string text, float x, float y, Transform parent = null)
	{
		// The rectangle is 160 by 40 pixels, with (x, y) as its bottom left corner.
		GUIText label = Make(name, At(0, 0, 0), parent: parent).AddComponent<GUIText>();
		label.text = text;
		label.screenRect = new Rect(x, y, 160, 40);
		return label;
	}

	static GUITexture Button(string name, string texture, float x, float y, Transform parent)
	{
		GUITexture button = Make(name, At(0, 0, 0), parent: parent).AddComponent<GUITexture>();
		button.texture = new Texture(texture);
		button.screenRect = new Rect(x, y, 160, 40);
		return button;
	}

	static void Sounds(GameObject g)
	{
		g.AddComponent<AudioSource>();
		AudioControl sounds = g.AddComponent<AudioControl>();
		// Clip lengths are in seconds and set how long each sound counts as playing.
		sounds.AudioClick = new AudioClip("click", 0.2f);
		sounds.AudioWin = new AudioClip("win", 1.5f);
		sounds.AudioRotateCube = new AudioClip("rotate cube", 0.25f);
		sounds.AudioRotateCam = new AudioClip("rotate camera", 0.3f);
	}

	static GameObject MainCamera(Vector3 position)
	{
		// The MainCamera tag is how Camera.main finds it, as the first active object with that
		// tag.
		GameObject camera = Make("Main Camera", position, "MainCamera");
		camera.AddComponent<Camera>();
		Sounds(camera);
		camera.AddComponent<CameraFade>();
		camera.AddComponent<Fade>();
		return camera;
	}

	static GameObject MenuLabel(string name, float x, float y)
	{
		// The text is the name in upper case, so "Play" shows "PLAY", while the object keeps its
		// name for click commands.
		GUIText label = Label(name, name.ToUpperInvariant(), x, y);
		Sounds(label.gameObject);
		label.gameObject.AddComponent<GUIMainMenuControl>()._GUIText = label;
		return label.gameObject;
	}

	static void MainMenu()
	{
		GameObject camera = MainCamera(At(0, 0, -10));
		GameObject music = Make("Music", At(0, 0, 0));
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().songs = new[] { new AudioClip("song 1", 20), new AudioClip("song 2", 20), new AudioClip("song 3", 20) };
		MenuLabel("Play", 320, 300);
		GameObject buy = MenuLabel("BuyFullVersion", 320, 200);
		// Hidden before the first frame, so its behaviours get Start only once it is shown,
		// because Frame starts only behaviours of active objects.
		buy.SetActive(false);
		DemoMainMenu demo = camera.AddComponent<DemoMainMenu>();
		demo.isDemo = true;
		demo.goBuyItem = buy;
		GameObject title = Make("Title", At(0, 5, 0));
		title.AddComponent<Renderer>().material = new Material("Title");
		NewBehaviourScript pulse = title.AddComponent<NewBehaviourScript>();
		pulse.Color1 = new Color(1, 1, 1);
		pulse.Color2 = new Color(1, 0.8f, 0);
	}

	static void SelectLevel()
	{
		GameObject camera = MainCamera(At(0, 0, -10));
		Animation zones = camera.AddComponent<Animation>();
		// Each zone clip is one second long.
		foreach (string clip in new[] { "zone1-2", "zone1-3", "zone1-4", "zone2-3", "zone3-4" }) zones.AddClip(clip, 1);
		camera.AddComponent<SelectLevel_Animation>();
		GameObject overlay = Make("BuyOverlay", At(0, 0, 0));
		// The overlay itself stays active; its text and button start hidden.
		Label("BuyText", "THIS ZONE IS IN THE FULL VERSION", 320, 480, overlay.transform).gameObject.SetActive(false);
		Button("BuyButton", "Buy", 600, 20, overlay.transform).gameObject.AddComponent<BuyDialogBoxClick>().gameObject.SetActive(false);
		DemoSelectLevelControl demo = camera.AddComponent<DemoSelectLevelControl>();
		demo.isDemo = true;
		demo.goBuyItem = overlay;
		GUISelectLevelControl control = camera.AddComponent<GUISelectLevelControl>();
		control.NotFoundedMaterial = new Material("NotFound");
		control.LockedMaterial = new Material("Locked");
		control.NotComplitedMaterial = new Material("NotCompleted");
		Label("ZoneName", "ZONE 1", 320, 540).gameObject.tag = "ZoneName";
		Label("LeftArrow", "<", 20, 280).gameObject.AddComponent<SelectLevel_Left_arrow>();
		Label("RightArrow", ">", 620, 280).gameObject.AddComponent<SelectLevel_Right_arrow>();
		Label("Back", "BACK", 20, 20).gameObject.AddComponent<SelectLevel_BackControl>();
		Material complete = new Material("Complete");
		// Builds two zones of four levels; of their names, only "Level 1-1" to "Level 1-3" are
		// registered as scenes in Start.
		for (int zone = 1; zone <= 2; zone++)
			for (int n = 1; n <= 4; n++)
			{
				// x is 3n - 7.5, giving -4.5, -1.5, 1.5 and 4.5, and y is 0 for zone 1 and -4 for
				// zone 2; from the camera at (0, 0, -10) these are clicked at screen x 220, 340,
				// 460 or 580 and y 300 or 140.
				GameObject level = Cube("Level " + zone + "-" + n, At(3 * n - 7.5f, 4 - 4 * zone, 0), "Level", "CubeLevel");
				level.AddComponent<SelectLevel_Properties>().CompleteMaterial = complete;
				// The inner object sits at the cube's centre as its child, so it hides and is
				// destroyed along with the cube.
				GameObject inner = Make(level.name + " inner", level.transform.position, parent: level.transform);
				inner.AddComponent<Renderer>().material = new Material("LevelInner");
				inner.AddComponent<SelectLevel_LevelEffects>();
			}
	}

	// A board of width by depth cells with walls around it; the finish tiles lie a cell below.
	static void Level(int width, int depth, Vector3[] cubes, Vector3[] finishes, Vector3[] innerWalls)
	{
		// For a 3 by 3 board the centre is (1, 0, 1) and the camera starts at (9, 8, 1), and
		// CameraControl turns it about that centre.
		Vector3 center = At((width - 1) / 2f, 0, (depth - 1) / 2f);
		MainCamera(center + At(8, 8, 0)).AddComponent<CameraControl>().RotationCenter = center;
		// Only the ring at -1 and at width or depth gets walls, which makes 16 of them around a 3
		// by 3 board.
		for (int x = -1; x <= width; x++)
			for (int z = -1; z <= depth; z++)
				if (x < 0 || z < 0 || x == width || z == depth) Cube("Wall", At(x, 0, z), "Wall");
		foreach (Vector3 wall in innerWalls) Cube("Wall", wall, "Wall");
		for (int i = 0; i < cubes.Length; i++) Cube("Cube " + (i + 1), cubes[i], "Cube", "PlayerCube").AddComponent<PlayerControl>();
		// CubeFinish is the tag that PlayerControl looks for straight below a cube after a move.
		for (int i = 0; i < finishes.Length; i++) Cube("Finish " + (i + 1), finishes[i], "Finish", "CubeFinish");
		Make("LevelControl", At(0, 0, 0)).AddComponent<_LevelControl>().AltFinishMaterail = new Material("FinishAlt") { color = new Color(1, 0.8f, 0) };
		GameObject ui = Make("UI", At(0, 0, 0), "UIScene");
		UIControl uiControl = ui.AddComponent<UIControl>();
		// The pause label is a child of UI and starts hidden; UIControl.MenuShowHide toggles it.
		uiControl.goMenu = Label("Menu", "PAUSED", 320, 300, ui.transform).gameObject;
		uiControl.goMenu.SetActive(false);
		GameObject dialog = Make("UIDialogBox", At(0, 0, 0));
		dialog.AddComponent<UIDialogBoxControl>();
		// All of the dialog's children start hidden; UIDialogBoxControl shows or hides them
		// together.
		Label("DialogText", "LEVEL COMPLETE", 320, 340, dialog.transform).gameObject.SetActive(false);
		GUITexture next = Button("NextLevel", "NextRestricted", 320, 260, dialog.transform);
		BTN_NextLevelControl nextControl = next.gameObject.AddComponent<BTN_NextLevelControl>();
		nextControl.PressedTexture = new Texture("NextPressed");
		nextControl.PassedTexture = new Texture("NextPassed");
		// The button starts with the restricted texture.
		nextControl.RestrictedTexture = next.texture;
		next.gameObject.SetActive(false);
		uiControl.goNextLevel = next.gameObject;
	}
}
