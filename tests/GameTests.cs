/*
 * Runs the game end to end under xUnit. Each test seeds PlayerPrefs, calls Program.Start, then
 * sends text commands such as click, wait, swipe and key through Program.Command. It then checks
 * the loaded level name, scene objects, saved prefs and the lines the game printed. The
 * constructor redirects Console.Out into a StringWriter and resets Engine before each test, and
 * Dispose puts the old writer back. Tests that start the game a second time call Engine.Reset
 * themselves first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as example/ does, with the saved ints that the device holds, and types
// its commands.
public class GameTests : IDisposable
{
	/// <summary>
	/// Holds everything the game prints during one test, and Printed reads it back. It is cleared
	/// only explicitly, so counts keep adding up across a restart inside a test.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Field initializers run before the constructor body, so this still holds the real console
	/// when SetOut swaps in the StringWriter, and Dispose can restore it.
	/// </summary>
	private readonly TextWriter console = Console.Out;

	/// <summary>
	/// Engine state is static, so without this reset scenes and objects from the previous test
	/// would still be live.
	/// </summary>
	public GameTests() { Console.SetOut(output); Engine.Reset(); }

	public void Dispose() => Console.SetOut(console);

	/// <summary>
	/// The values are written before Program.Start so the game sees them at startup, as though the
	/// device already held them.
	/// </summary>
	private static void Start(params (string key, int value)[] saved)
	{
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		Program.Start();
	}

	private static void Type(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	/// <summary>
	/// Trimming lets a line ending in a carriage return or padded with spaces still match, but a
	/// line that only contains the text does not count.
	/// </summary>
	private int Printed(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

	private static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

	private static Vector3 At(string name) => GameObject.Find(name).transform.position;

	/// <summary>
	/// Goes from the menu to the level select and clicks the level, asserting that it loaded. A
	/// level the saves leave at 0 fails here, because level 1-2 saved as 0 does not load.
	/// </summary>
	private static void EnterLevel(string level, params (string key, int value)[] saved)
	{
		Start(saved);
		// One second per wait is enough for the fade to finish, since the menu test shows the
		// scene switching between 0.6 s and 0.7 s.
		Type("click Play", "wait 1", "click " + level, "wait 1");
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuSavesDefaultsAndPlayFadesIntoLevelSelect()
	{
		Start();
		// With no saves, Start writes Joystick and SoundState as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Joystick"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundState"));
		Type("click BuyFullVersion");
		Assert.Equal(1, Printed("open url: market://details?id=com.examplestudio.CubeTrickFull"));
		CameraFade fade = Get<CameraFade>("Main Camera");
		// At 0.6 s the fade is still running and MainMenu is still loaded. Another 0.1 s switches
		// the scene, and alpha ends at 1.
		Type("click Play", "wait 0.6");
		Assert.Equal(1, Printed("sound: click"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Type("wait 0.1");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1f, fade.alpha);
	}

	[Fact]
	public void OneMusicPlayerPlaysTheSongsInTurn()
	{
		Start();
		// Going to the level select and back must not leave a second Music object, and the 40 s
		// wait lets the songs play through in the asserted order.
		Type("click Play", "wait 1", "click Back", "wait 1", "wait 40");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Single(Engine.Active(), g => g.name == "Music");
		string[] songs = output.ToString().Split('\n').Where(l => l.StartsWith("sound: song")).ToArray();
		Assert.Equal(new[] { "sound: song 2", "sound: song 3", "sound: song 1" }, songs);
	}

	[Fact]
	public void LevelSelectRestoresTheSavedZone()
	{
		Start(("CurrentZone", 3));
		Type("click Play", "wait 1");
		// CurrentZone 3 picks the clip zone1-3 and the ZONE 3 label, and level 1-1 is saved as 1
		// even though no value was seeded.
		Assert.Equal("zone1-3", Get<SelectLevel_Animation>("Main Camera").nameCurrentAnimation);
		Assert.Equal("ZONE 3", Get<GUIText>("ZoneName").text);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-1"));
		Assert.NotNull(GameObject.Find("Level 1-1 inner"));
	}

	[Fact]
	public void LevelsShowTheirSavedState()
	{
		// Level states as the asserts read them: 2 gives the inner object the Complete material, 0
		// removes the inner object, and a level with no key shows NotFound and gets no key
		// written.
		Start(("Level 1-2", 2), ("Level 1-3", 0));
		Type("click Play", "wait 1");
		Assert.Equal("Complete", Get<Renderer>("Level 1-2 inner").material.name);
		Assert.Null(GameObject.Find("Level 1-3 inner"));
		Assert.Equal("NotFound", Get<Renderer>("Level 1-4").material.name);
		Assert.False(PlayerPrefs.HasKey("Level 1-4"));
		Assert.Equal("LevelInner", Get<Renderer>("Level 1-1 inner").material.name);

		// A restart inside the test needs its own Reset. With level 1-1 at 2, the unsaved level
		// 1-2 still reads 0 and has no inner object.
		Engine.Reset();
		Start(("Level 1-1", 2));
		Type("click Play", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Level 1-2"));
		Assert.Null(GameObject.Find("Level 1-2 inner"));
	}

	[Fact]
	public void ZonesWrapAndTheDemoShowsTheBuyOverlay()
	{
		Start();
		// A rightward swipe from zone 1 wraps back to zone 4, where the demo shows BuyButton. A
		// leftward touch swipe wraps to zone 1 and removes it.
		Type("click Play", "wait 1", "swipe 300 100 500 100", "wait 1.2");
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentZone"));
		Assert.Equal("ZONE 4", Get<GUIText>("ZoneName").text);
		Assert.NotNull(GameObject.Find("BuyButton"));
		Type("touchswipe 500 100 300 100", "wait 1.2");
		Assert.Equal("ZONE 1", Get<GUIText>("ZoneName").text);
		Assert.Null(GameObject.Find("BuyButton"));
		// A 30-pixel swipe changes no zone, so RightArrow moves 1 to 2. LeftArrow, pressed while
		// that clip still runs, leaves CurrentZone at 2.
		Type("swipe 300 100 330 100", "wait 1.2", "click RightArrow", "click LeftArrow");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentZone"));
	}

	[Fact]
	public void ZoneClipsRunBackwardsDownAndRefuseWhileRunning()
	{
		Start(("CurrentZone", 3));
		// Going down from zone 3 plays zone2-3 at speed -1. SelectZone returns false while the
		// clip runs, and again for the zone already shown once it ends.
		Type("click Play", "wait 2", "click LeftArrow");
		SelectLevel_Animation zones = Get<SelectLevel_Animation>("Main Camera");
		Assert.Equal("zone2-3", zones.nameCurrentAnimation);
		Assert.Equal(-1f, Get<Animation>("Main Camera")["zone2-3"].speed);
		Assert.False(zones.SelectZone(2, 1));
		Type("wait 1.2");
		Assert.False(zones.SelectZone(2, 2));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentZone"));
	}

	[Fact]
	public void OnlyOpenLevelsLoadAndBackReturnsToTheMenu()
	{
		// A level saved as 0 does not load, but its click still plays the click sound, which makes
		// two clicks counting Play.
		Start(("Level 1-2", 0));
		Type("click Play", "wait 1", "click Level 1-2", "wait 1");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(2, Printed("sound: click"));
		// Escape, Back and a touch go through the same scene changes as the clicks.
		Type("key Escape", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Type("click Play", "wait 1", "click Back", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Type("click Play", "wait 1", "touch Level 1-1", "wait 1");
		Assert.Equal("Level 1-1", Application.loadedLevelName);
	}

	[Fact]
	public void TheDemoEntersLevelsFromZoneOneOnly()
	{
		// In zone 2 the demo ignores a level click and plays no sound. After moving to zone 1, the
		// same click loads the level.
		Start(("CurrentZone", 2));
		Type("click Play", "wait 1.2", "click Level 1-1", "wait 1");
		Assert.Equal("SelectLevel", Application.loadedLevelName);
		Assert.Equal(1, Printed("sound: click"));
		Type("click LeftArrow", "wait 1.2", "click Level 1-1", "wait 1");
		Assert.Equal("Level 1-1", Application.loadedLevelName);
	}

	[Fact]
	public void TheBuyButtonOpensTheStoreForItsPlatform()
	{
		Start(("CurrentZone", 2));
		Type("click Play", "wait 1.2", "click BuyButton");
		// Off Android the button opens the web store link. Once the platform is Android, a click
		// opens nothing and only a touch opens the market link.
		Assert.Equal(1, Printed("open url: http://play.google.com/store/apps/details?id=com.examplestudio.CubeTrickFull"));
		Type("platform Android", "click BuyButton");
		Assert.Equal(0, Printed("open url: market://details?id=com.examplestudio.CubeTrickFull"));
		Type("touch BuyButton");
		Assert.Equal(1, Printed("open url: market://details?id=com.examplestudio.CubeTrickFull"));
		Assert.Equal(1, Printed("open url: http://play.google.com/store/apps/details?id=com.examplestudio.CubeTrickFull"));
	}

	[Fact]
	public void ArrowKeysMoveTheCubesTogetherUntilTheyAreStopped()
	{
		// One key moves both cubes. A second RightArrow leaves them stopped at x = 2, and
		// LeftArrow then lowers each z by one.
		EnterLevel("Level 1-2", ("Level 1-2", 1));
		Color finish = Get<Renderer>("Finish 1").material.color;
		Type("key RightArrow", "wait 0.5");
		Assert.Equal(new Vector3(2, 0, 1), At("Cube 1"));
		Assert.Equal(new Vector3(2, 0, 2), At("Cube 2"));
		Assert.Equal(1, Printed("sound: rotate cube"));
		Type("key RightArrow", "wait 0.5", "key LeftArrow", "wait 0.5");
		Assert.Equal(new Vector3(2, 0, 0), At("Cube 1"));
		Assert.Equal(new Vector3(2, 0, 1), At("Cube 2"));
		Assert.NotEqual(finish, Get<Renderer>("Finish 1").material.color);
		// Escape shows Menu and sets timeScale to 0. A second Escape hides it and restores 1, and
		// ResetPositions returns Cube 2 to its start.
		Type("key Escape");
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.Equal(0f, Time.timeScale);
		Type("key Escape", "send LevelControl ResetPositions");
		Assert.Null(GameObject.Find("Menu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(new Vector3(2, 0, 2), At("Cube 2"));
	}

	[Fact]
	public void SwipesMoveTheCubesOrTurnTheCameraWithoutTheJoystick()
	{
		// With the joystick on, a diagonal swipe moves a cube. With Joystick 0 a horizontal swipe
		// turns the camera to state 2 instead, and diagonal swipes still move the cube.
		EnterLevel("Level 1-1");
		Type("swipe 100 100 300 300", "wait 0.5");
		Assert.Equal(new Vector3(2, 0, 1), At("Cube 1"));
		Type("pref Joystick 0", "swipe 300 100 100 300", "wait 0.5");
		Assert.Equal(new Vector3(1, 0, 1), At("Cube 1"));
		Type("swipe 100 100 300 100");
		Assert.Equal(2, Get<CameraControl>("Main Camera").GetCurrentRotationState());
		Assert.Equal(1, Printed("sound: rotate camera"));
		Type("wait 0.5", "swipe 100 300 300 100", "wait 0.5");
		Assert.Equal(new Vector3(1, 0, 0), At("Cube 1"));
	}

	[Fact]
	public void UpMovesAwayFromTheCameraAfterEveryTurn()
	{
		// Turns the camera four times each way and checks that UpArrow steps Cube 1 away from the
		// camera after every turn. Four lefts and four rights bring the state back to 1.
		EnterLevel("Level 1-3", ("Level 1-3", 1));
		CameraControl camera = Get<CameraControl>("Main Camera");
		foreach (string turn in new[] { "LeftArrow", "RightArrow" })
			for (int state = 0; state < 4; state++)
			{
				camera.RotateCam(turn == "RightArrow" ? Vector3.right : Vector3.left);
				Type("send LevelControl ResetPositions", "key UpArrow", "wait 0.5");
				// ResetPositions puts Cube 1 at (1,0,1), so this difference is the step taken. Its
				// squared length must be 1 and its dot with the camera-to-start vector must be
				// positive.
				Vector3 moved = At("Cube 1") - new Vector3(1, 0, 1);
				Vector3 fromCamera = new Vector3(1, 0, 1) - camera.transform.position;
				Assert.Equal(1f, Vector3.Dot(moved, moved));
				Assert.True(Vector3.Dot(moved, fromCamera) > 0, turn + " " + camera.GetCurrentRotationState());
			}
		Assert.Equal(1, camera.GetCurrentRotationState());
	}

	[Fact]
	public void RotateVector3TurnsClockwiseOncePerStateAboveOne()
	{
		// No scene is needed. State 1 keeps forward, and each state above it turns it a quarter
		// further: right at 2, back at 3 and left at 4. State 0 leaves a vector unchanged, and up
		// stays up.
		_LevelControl control = new GameObject("control").AddComponent<_LevelControl>();
		Vector3[] turns = { Vector3.forward, Vector3.right, Vector3.back, Vector3.left };
		for (int state = 1; state <= 4; state++) Assert.Equal(turns[state - 1], control.RotateVector3(Vector3.forward, state));
		Assert.Equal(Vector3.right, control.RotateVector3(Vector3.right, 0));
		Assert.Equal(Vector3.up, control.RotateVector3(Vector3.up, 3));
	}

	[Fact]
	public void CompletingALevelOpensTheNextOne()
	{
		EnterLevel("Level 1-1");
		// Two UpArrow moves finish level 1-1: it is saved as 2, the next level opens as 1, and
		// NextLevel shows the NextPassed texture.
		Type("key UpArrow", "wait 0.5", "key UpArrow", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("Level 1-1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-2"));
		Assert.Equal(1, Printed("sound: win"));
		Assert.NotNull(GameObject.Find("DialogText"));
		Assert.Equal("NextPassed", Get<GUITexture>("NextLevel").texture.name);
		Type("click NextLevel", "wait 1");
		Assert.Equal("Level 1-2", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheNinthLevelComesTheNextZoneAndACompletedLevelStaysCompleted()
	{
		EnterLevel("Level 1-1", ("Level 2-1", 2));
		// Renaming the loaded level makes the win count as 1-9, so the next level is 2-1. Its
		// saved 2 is not lowered to 1.
		Application.loadedLevelName = "Level 1-9";
		Type("key UpArrow", "wait 0.5", "key UpArrow", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("Level 1-9"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level 2-1"));
		Assert.Equal("Level 2-1", Get<BTN_NextLevelControl>("NextLevel").NextLevelName);
	}

	[Fact]
	public void DecorationsSpinAndPulse()
	{
		Start();
		Material title = Get<Renderer>("Title").material;
		float least = 1;
		// Over 128 frames the title's green dips to about 0.81 at its lowest. The level icon's
		// inner object turns 30 degrees per second.
		for (int frame = 0; frame < 128; frame++) { Engine.Frame(); least = Math.Min(least, title.color.g); }
		Assert.InRange(least, 0.8f, 0.82f);
		Type("click Play", "wait 1");
		Transform inner = GameObject.Find("Level 1-1 inner").transform;
		float turned = inner.eulerAngles.y;
		Type("wait 1");
		Assert.Equal(turned + 30, inner.eulerAngles.y, 3);
	}

	[Fact]
	public void EffectsAndMusicFollowSoundStateAndNeverCutEachOffShort()
	{
		Start();
		// RightArrow straight after LeftArrow adds no click sound, while the same click 0.2 s
		// later does.
		Type("click Play", "wait 1", "click RightArrow", "wait 1.2", "click LeftArrow", "click RightArrow");
		Assert.Equal(3, Printed("sound: click"));
		Type("wait 0.2", "click RightArrow");
		Assert.Equal(4, Printed("sound: click"));

		Engine.Reset();
		output.GetStringBuilder().Clear();
		Start(("SoundState", 0));
		// With SoundState 0, neither effects nor music print a sound line, even over 30 s.
		Type("click Play", "wait 1", "click RightArrow", "wait 1.2", "click Level 1-1", "wait 30");
		Assert.DoesNotContain("sound:", output.ToString());
	}
}
