// Plays the game through the example's own levels and input lines, as a player would. The engine
// stand-in is static, so no two tests run at once.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// xUnit builds a new GameTests for each test, so each test captures its own console output and
	/// resets the time scale, touches and the four prefs keys; the scene is rebuilt by the test's
	/// own Program.Open.
	/// </summary>
	public GameTests() {
		Console.SetOut(printed);
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		foreach (var key in new[] { "score", "highscore", "adcount", "rated" }) PlayerPrefs.SetInt(key, 0);
	}

	static void Play(params string[] lines) {
		foreach (var line in lines) Program.Step(line);
	}

	static Transform At(string name) {
		return GameObject.Find(name).transform;
	}

	/// <summary>
	/// Both look the object up on every use, so after a level load they see the new scene, and they
	/// throw if the object is gone.
	/// </summary>
	static cubeScript Cube { get { return GameObject.Find("Cube").GetComponent<cubeScript>(); } }
	static camScript Cam { get { return Camera.main.GetComponent<camScript>(); } }

	// Level 0 with the first two start screens tapped and the third pressed.
	static void PastStartScreens(RuntimePlatform platform = RuntimePlatform.WindowsEditor) {
		// Five lines, five frames: the first down and up replace start screen 1 with a copy of 2,
		// the next down and up replace that with a copy of 3, and the last down clears 3 and sets
		// the cube's gravity to 0.7, as StartScreensGoOneTwoThreeThenSetGravity checks.
		Program.Open(0, platform);
		Play("down 640 300", "up 640 300", "down 640 300", "up 640 300", "down 640 300");
	}

	static void FlingForward() {
		PastStartScreens();
		// Release 260 right of and 100 above the press in Input coordinates, where y grows upward;
		// MouseHoldSlowsTime... shows this gives y, z and x speeds of 10, 25 and 5, the yVel, zVel
		// and xVel that Game gives camScript.
		Play("down 640 300", "up 900 400");
	}

	static void HoldToExplorerMode() {
		PastStartScreens();
		// The down frame plus 60 held frames reach explorer mode;
		// ShortHoldDoesNotReachExplorerMode shows that 5 do not.
		Play("down 640 300", "frames 60");
	}

	static void GameOver(int score, int highscore = 0, int adcount = 0) {
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("highscore", highscore);
		PlayerPrefs.SetInt("adcount", adcount);
		Program.Open(1, RuntimePlatform.WindowsEditor);
		// The single frame runs the Start of each script in the new scene before the test looks.
		Play("frames 1");
	}

	[Fact]
	public void StartScreensGoOneTwoThreeThenSetGravity() {
		Program.Open(0, RuntimePlatform.WindowsEditor);
		Play("down 640 300", "up 640 300");
		Assert.Null(GameObject.Find("startScreen1"));
		Assert.NotNull(GameObject.Find("startScreen2(Clone)"));
		Play("down 640 300");
		Assert.False(Cam.startScreen);
		Assert.Null(GameObject.Find("startScreen2(Clone)"));
		Play("up 640 300");
		Assert.NotNull(GameObject.Find("startScreen3(Clone)"));
		Assert.Equal(0, Cube.gravity);
		Play("down 640 300");
		Assert.Null(GameObject.Find("startScreen3(Clone)"));
		Assert.Equal(0.7f, Cube.gravity);
		Assert.False(Cam.startScreen);
	}

	[Fact]
	public void MouseHoldSlowsTimeAndReleaseAboveOnTheRightFlingsForwardRight() {
		PastStartScreens();
		Play("down 640 300", "frames 10");
		Assert.InRange(Time.timeScale, 0.05f, 0.99f);
		Play("up 900 400");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal((10f, 25f, 5f), (Cube.yvel, Cube.zvel, Cube.xvel));
		Assert.InRange(Cube.xrot, -5f, 4.95f);
		Assert.Contains("sound pop", printed.ToString());
	}

	[Fact]
	public void MouseReleaseBelowOnTheLeftFlingsBackLeft() {
		PastStartScreens();
		// Releasing left of and below the press gives z speed -10, the camScript negZVel value,
		// and x speed -5.
		Play("down 640 300", "up 300 200");
		Assert.Equal((-10f, -5f), (Cube.zvel, Cube.xvel));
	}

	[Fact]
	public void FingerDragDownOnTheLeftAndLiftFlingsBackLeft() {
		PastStartScreens(RuntimePlatform.Android);
		// The first touch line puts a finger down with no move; the second moves it 50 down, and
		// that delta lasts one frame before Engine.Frame zeroes it.
		Play("touch 300 300 0 0", "touch 300 250 0 -50", "frames 5");
		Assert.True(Time.timeScale < 1);
		Play("lift");
		Assert.Equal((10f, -10f, -5f), (Cube.yvel, Cube.zvel, Cube.xvel));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("sound pop", printed.ToString());
	}

	[Fact]
	public void LongHoldFreezesTimeInExplorerModeAndDragTurnsTheCamera() {
		HoldToExplorerMode();
		Assert.Equal(0, Time.timeScale);
		foreach (var button in new[] { "explorerMode(Clone)", "toCube(Clone)", "play(Clone)" }) Assert.NotNull(GameObject.Find(button));
		Play("up 740 350");
		// The drag of 100 right and 50 up turns the camera 1 degree about y and -0.5 about x,
		// which eulerAngles wraps to 359.5.
		Assert.Equal(359.5f, At("Main Camera").eulerAngles.x, 3);
		Assert.Equal(1f, At("Main Camera").eulerAngles.y, 3);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("sound pop", printed.ToString());
	}

	[Fact]
	public void ShortHoldDoesNotReachExplorerMode() {
		PastStartScreens();
		Play("down 640 300", "frames 5", "up 640 300");
		Assert.Null(GameObject.Find("explorerMode(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ToCubeArrivesAtTheCubeAndToCameraEndsTwentyBehindUnrotated() {
		HoldToExplorerMode();
		Play("up 740 350", "down 10 10 toCube(Clone)", "up 10 10", "frames 30");
		Assert.Equal(At("Cube").position, At("Main Camera").position);
		Assert.Null(GameObject.Find("toCube(Clone)"));
		Assert.NotNull(GameObject.Find("toCamera(Clone)"));
		Play("down 10 10 toCamera(Clone)", "up 10 10", "frames 12");
		Assert.InRange(At("Main Camera").eulerAngles.y, 0.1f, 0.9f);
		Play("frames 18");
		Assert.Equal(At("Cube").position.z - 20, At("Main Camera").position.z);
		Assert.Equal(new Vector3(0, 0, 0), At("Main Camera").eulerAngles);
		Assert.Null(GameObject.Find("toCamera(Clone)"));
		Assert.NotNull(GameObject.Find("toCube(Clone)"));
	}

	[Fact]
	public void PlayFliesBackClearsButtonsStillsCubeAndShowsStartScreenThree() {
		HoldToExplorerMode();
		Play("down 10 10 toCube(Clone)", "up 10 10", "frames 30", "down 10 10 play(Clone)", "up 10 10", "frames 30");
		Assert.Equal(At("Cube").position.z - 20, At("Main Camera").position.z);
		foreach (var button in new[] { "explorerMode(Clone)", "toCube(Clone)", "toCamera(Clone)", "play(Clone)" }) Assert.Null(GameObject.Find(button));
		Assert.Equal((0f, 0f, 0f, 0f), (Cube.gravity, Cube.xvel, Cube.yvel, Cube.zvel));
		Assert.NotNull(GameObject.Find("startScreen3(Clone)"));
	}

	[Fact]
	public void FlightMovesSpinsFallsToTheFloorWithCameraAndMarkersFollowing() {
		FlingForward();
		float z = At("Cube").position.z;
		Play("frames 1");
		// One frame moves z by zvel 25 times Time.deltaTime 0.02, which is 0.5.
		Assert.Equal(z + 0.5f, At("Cube").position.z, 3);
		// xrot may be negative while eulerAngles wraps to 0..360, so -3 compares as 357.
		Assert.Equal((Cube.xrot + 360) % 360, At("Cube").eulerAngles.y, 3);
		Play("frames 200");
		var cube = At("Cube").position;
		// After 200 frames the cube ends between -15 and -14.5, by the floor marker at -15, and 10
		// more frames leave y unchanged.
		Assert.InRange(cube.y, -15f, -14.5f);
		Play("frames 10");
		Assert.Equal(cube.y, At("Cube").position.y);
		var camera = At("Main Camera").position;
		Assert.Equal((At("Cube").position.x, cube.y), (camera.x, camera.y));
		Assert.Equal(At("Cube").position.z - 20, camera.z, 3);
		Assert.Equal(At("Cube").position.z, At("cielingMarker").position.z, 3);
		Assert.Equal(At("Cube").position.x, At("floorMarker").position.x, 3);
		Assert.Equal(At("Cube").position.y, At("rWallMarker").position.y, 3);
	}

	[Fact]
	public void FlungBackTheCubeTurnsNearTheCamera() {
		PastStartScreens();
		Play("down 640 300", "up 640 200", "frames 100");
		Assert.Equal(10, Cube.zvel);
		Assert.True(At("Cube").position.z > At("Main Camera").position.z + 1);
	}

	[Fact]
	public void ScoreRisesPastThirtyWithBeep() {
		FlingForward();
		// At about 0.5 a frame the cube is still short of z 30 after these frames and past it
		// after 20 more.
		Play("frames 55");
		Assert.Equal("0", GameObject.Find("score").guiText.text);
		Play("frames 20");
		Assert.Equal("1", GameObject.Find("score").guiText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("score"));
		Assert.Contains("sound beep", printed.ToString());
	}

	[Fact]
	public void CrashTapsStopsBlocksInputThenOpensGameOver() {
		FlingForward();
		Play("frames 5", "hit Cube");
		// Replace drops \r so the check holds where lines end in \r\n; the tap is the last thing
		// printed.
		Assert.EndsWith("sound tap\n", printed.ToString().Replace("\r", ""));
		Assert.Equal((0f, 0f, 0f), (Cube.xvel, Cube.yvel, Cube.zvel));
		Play("down 640 300", "up 900 400", "frames 40");
		Assert.Equal((0f, 0f), (Cube.xvel, Cube.zvel));
		Assert.EndsWith("sound tap\n", printed.ToString().Replace("\r", ""));
		Assert.Equal(0, Engine.level);
		Play("frames 10");
		// Game over comes later than 42 frames after the hit, counting the hit's own frame, but
		// within 52.
		Assert.Equal(1, Engine.level);
	}

	[Fact]
	public void WallsTakeRandomPlacesAndMoveFortyAheadOnceFivePassed() {
		FlingForward();
		var walls = new[] { At("wall1").position, At("wall2").position };
		// Both walls lie within -10 to 9.9 on x and y, and at least one sits off the centre line.
		Assert.All(walls, w => { Assert.InRange(w.x, -10f, 9.9f); Assert.InRange(w.y, -10f, 9.9f); });
		Assert.Contains(walls, w => w.x != 0 || w.y != 0);
		Play("frames 65");
		Assert.Equal(30, At("wall1").position.z);
		Play("frames 10");
		// Between 65 and 75 frames wall1 jumps 40 ahead, from 30 to 70, while wall2 stays at 50.
		Assert.Equal(70, At("wall1").position.z);
		Assert.Equal(50, At("wall2").position.z);
	}

	[Fact]
	public void RoomMovesOneFiftyAheadOnceTheCubeIsOneTwentyFivePast() {
		FlingForward();
		// At 0.5 a frame, 240 frames leave the cube short of z 125 and 20 more take it past, which
		// moves the room to 150.
		Play("frames 240");
		Assert.Equal(0, At("room").position.z);
		Play("frames 20");
		Assert.Equal(150, At("room").position.z);
	}

	[Fact]
	public void MarkersPulseBetweenPointOneAndPointThree() {
		Program.Open(0, RuntimePlatform.WindowsEditor);
		// Samples one scale per frame for 30 frames; the minimum skips the first 12 samples.
		var scales = Enumerable.Range(0, 30).Select(i => { Play("frames 1"); return At("lWallMarker").localScale; }).ToList();
		Assert.InRange(scales.Max(s => s.x), 0.299f, 0.321f);
		Assert.InRange(scales.Skip(12).Min(s => s.x), 0.079f, 0.101f);
		Assert.All(scales, s => Assert.Equal(s.x, s.z));
	}

	[Fact]
	public void GameOverShowsScoreRaisesHighScoreCountsGameAndAsksForRating() {
		// Score 8 beats the stored 5, so both labels show 8, and adcount goes from 0 to 1.
		GameOver(8, 5);
		Assert.Equal("8", GameObject.Find("score").guiText.text);
		Assert.Equal("8", GameObject.Find("highScore").guiText.text);
		Assert.Equal(8, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("adcount"));
		Assert.Contains("Like This App?\nHelp develop\nand rate!", Engine.gui);
	}

	[Fact]
	public void GameOverPreparesAnAdOnTheSecondGameAndShowsItOnTheFourth() {
		// adcount 1 becomes 2 and prepares an interstitial; 3 shows one and wraps to 0.
		GameOver(3, 5, 1);
		Assert.Equal("5", GameObject.Find("highScore").guiText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("adcount"));
		Assert.Contains("ad: interstitial prepared", printed.ToString());
		GameOver(3, 5, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("adcount"));
		Assert.Contains("ad: interstitial shown", printed.ToString());
	}

	[Fact]
	public void NoRatingPromptOnceRated() {
		PlayerPrefs.SetInt("rated", 1);
		GameOver(8);
		Assert.Empty(Engine.gui);
	}

	[Fact]
	public void RatingPromptYesOpensStoreNotNowClosesNeverRemembers() {
		GameOver(8);
		// GUI y is Screen.height minus Input y, so these presses land at GUI y 320, 460 and 600
		// for the three answers in that order.
		Play("down 640 400", "frames 1");
		Assert.Contains("open http://play.google.com/store/apps/details?id=com.example.incrediblecube", printed.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		Assert.Empty(Engine.gui);
		PlayerPrefs.SetInt("rated", 0);
		GameOver(8);
		Play("down 640 260 background", "frames 1");
		Assert.Equal(1, Engine.level);
		Assert.Empty(Engine.gui);
		Assert.Equal(0, PlayerPrefs.GetInt("rated"));
		GameOver(8);
		Play("down 640 120", "frames 1");
		Assert.Empty(Engine.gui);
		Assert.Equal(1, PlayerPrefs.GetInt("rated"));
		// Across all three prompts only the first answer opened a link.
		Assert.Single(printed.ToString().Split("open ").Skip(1));
	}

	[Fact]
	public void TapOnBackgroundPlaysAgainButNotAboveEightyFivePercent() {
		GameOver(0);
		// 85 percent of the 720-pixel height is 612: a press at y 650 is above it and does
		// nothing, and one at 300 reloads level 0.
		Play("down 640 650 background");
		Assert.Equal(1, Engine.level);
		Play("down 640 300 background");
		Assert.Equal(0, Engine.level);
		Assert.NotNull(GameObject.Find("startScreen1"));
	}

	[Fact]
	public void OtherGamesOpensIconsStorePagesAndEscapeOnAndroidGoesBack() {
		GameOver(0);
		Play("down 10 10 otherGames");
		Assert.Equal(2, Engine.level);
		Play("down 10 10 hooper", "down 10 10 triangle", "down 10 10 cube");
		// Links appear in click order: hooper, triangle, then cube.
		Assert.Contains("open http://play.google.com/store/apps/details?id=com.example.hooper\nopen http://play.google.com/store/apps/details?id=com.example.tricatch\nopen http://play.google.com/store/apps/details?id=com.example.incrediblecubex", printed.ToString().Replace("\r", ""));
		Play("key Escape");
		// Escape changes nothing on WindowsEditor; reopened as Android, it returns to level 1.
		Assert.Equal(2, Engine.level);
		Program.Open(2, RuntimePlatform.Android);
		Play("key Escape");
		Assert.Equal(1, Engine.level);
	}

	[Fact]
	public void BannerControlsShowHideSetMarginsAndRules() {
		Program.Open(3, RuntimePlatform.WindowsEditor);
		Play("down 10 10 clickToShowBanner", "down 10 10 clickToHideBanner", "down 10 10 clickToShowMargin", "down 10 10 clickToShowMarginAndThenAlign", "down 10 10 clickToShowRules");
		// The label holds 0.3 of Screen.width and height: 0.3 × 1280 = 384 and 0.3 × 720 = 216,
		// matching the margins 0.3 0.3 printed.
		Assert.Equal("384 216", GameObject.Find("clickToShowBanner").guiText.text);
		Assert.Equal("ad: banner shown\nad: banner hidden\nad: margins 0.3 0.3\nad: margins 0.1 0\nad: rules ALIGN_PARENT_BOTTOM (1)\nad: rules ALIGN_PARENT_LEFT CENTER_VERTICAL (2)\n", printed.ToString().Replace("\r", ""));
	}

	[Fact]
	public void InterstitialControlShowsOneAtOnce() {
		Program.Open(3, RuntimePlatform.WindowsEditor);
		Play("down 10 10 clicktoloadinterstitial");
		Assert.Equal("ad: interstitial shown\n", printed.ToString().Replace("\r", ""));
	}
}
