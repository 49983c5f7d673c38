using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameGUI and the engine stand-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the branches the jobs rest on; each through the player's
/// scene and typed commands.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Path.GetTempFileName creates an empty file, so PlayerPrefs.Open finds no keys and each test
	/// starts as a first install.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		GameGUI.Vertical = 0;
		GameGUI.gameStatus = false;
		GameGUI.infoStatus = false;
		GameGUI.BestTime = 0;
		// Console output is captured here, before anything prints, so a test can search only its
		// own printed lines.
		Console.SetOut(output);
		Player.Load(prefs);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	/// <summary>
	/// Calls Player.Run directly rather than Main, so a failing command throws into the test
	/// instead of being printed.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (var line in lines)
		{
			Player.Run(line);
		}
	}

	[Fact]
	public void FirstStartStoresDefaultsAndALaterStartKeepsWhatWasStored()
	{
		Run("frame");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
		Assert.Equal(10, PlayerPrefs.GetInt("GameFirstInstallation"));
		Assert.Equal(0, GameGUI.BestTime);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

		// The click at (150, 600) lies inside the sound button (91.2 to 321.5 across, 534.6 to 702
		// down), so sound is switched off before the time and turns are stored.
		Run("click 150 600", "frame", "call GameGUI.UpdateTime 125", "call GameGUI.UpdateTurns 3");
		// BestTime is zeroed before reloading the same file, so the 125 read after the next frame
		// can only come from the stored prefs.
		GameGUI.BestTime = 0;
		Player.Load(prefs);
		Run("frame");
		Assert.Equal(125, GameGUI.BestTime);
		Assert.True(AudioListener.pause);
		Assert.Equal(3, PlayerPrefs.GetInt("GameFirstInstallation"));
	}

	[Fact]
	public void AwakeWithNoSoundKeyKeepsAudioPausedUntilStart()
	{
		// Awake is called here with no frame run; the first frame then calls Awake again, followed
		// by Start.
		FrameLoop.Call("Awake");
		Assert.True(AudioListener.pause);
		Run("frame");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MenuScreenDrawsBestTimeTitleInfoAndSoundButtons()
	{
		Run("frame");
		// GUI.calls is cleared before each OnGUI, so it holds only the last frame's draw calls, in
		// order.
		Assert.Equal(new[]
		{
			"Label (1660, 10, 240, 240) 最好的时间 \n00:00:00",
			"DrawTexture (480, 13, 960, 216) titleTexture",
			"Button (96, 734.4, 274, 160) infoButtonTexture",
			"Button (91.2, 534.6, 230.34239, 167.4) soundOnTexture",
		}, GUI.calls);
	}

	[Fact]
	public void SoundButtonTogglesTheStoredSettingAndAPauseResumeAppliesIt()
	{
		Run("click 150 600", "frame");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		Run("frame");
		Assert.Contains("Button (91.2, 534.6, 230.34239, 167.4) soundOffTexture", GUI.calls);

		// Clearing pause by hand first means the pause/resume pair must restore it from the stored
		// 0.
		AudioListener.pause = false;
		Run("pause", "resume");
		Assert.True(AudioListener.pause);

		Run("click 150 600", "frame");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void InfoButtonShowsTheInfoScreenUntilATouchBegins()
	{
		// The first frame takes the info button click; the second draws the info screen alone.
		Run("click 200 800", "frame", "frame");
		Assert.Equal(new[] { "DrawTexture (0, 0, 1920, 1080) infoTexture" }, GUI.calls);
		// The touch is Began on the first frame and Stationary on the second.
		Run("touch 500 500", "frame", "frame");
		Assert.DoesNotContain("DrawTexture (0, 0, 1920, 1080) infoTexture", GUI.calls);
		Assert.Contains("DrawTexture (480, 13, 960, 216) titleTexture", GUI.calls);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogNoClosesItEscapeClosesItWithAnAdYesQuits()
	{
		const string dialog = "DrawTexture (640, 380, 640, 320) quitTexture";
		Run("key Escape", "frame");
		Assert.Contains(dialog, GUI.calls);
		Run("click 1100 600", "frame", "frame");
		Assert.DoesNotContain(dialog, GUI.calls);
		Assert.Empty(AndroidJavaObject.calls);

		Run("key Escape", "frame", "key Escape", "frame");
		Assert.DoesNotContain(dialog, GUI.calls);
		Assert.Equal(new[] { "showSpot()" }, AndroidJavaObject.calls);

		Run("key Escape", "frame", "click 750 600", "frame");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void EscapeDoesNothingWhileDrivingAndTheInfoScreenHidesTheQuitDialog()
	{
		Run("call GameGUI.UpdateStatus true", "key Escape", "frame");
		Assert.False(Player.gameGUI.quitStauts);

		Run("call GameGUI.UpdateStatus false", "click 200 800", "frame", "key Escape", "frame");
		Assert.True(Player.gameGUI.quitStauts);
		Assert.DoesNotContain("DrawTexture (640, 380, 640, 320) quitTexture", GUI.calls);
	}

	[Fact]
	public void TouchHalvesAccelerateAndReverseAndNoTouchOrTheTopStripStops()
	{
		// x 1500 lies on the right half of the 1920-wide screen; two frames let the Began phase
		// pass before the speed is sampled.
		Run("call GameGUI.UpdateStatus true", "touch 1500 500", "frame 2");
		var speed = GameGUI.Vertical;
		Run("frame");
		Assert.Equal(speed + 1, GameGUI.Vertical);

		Run("touch 300 500", "frame 2");
		speed = GameGUI.Vertical;
		Run("frame");
		Assert.Equal(speed - 1, GameGUI.Vertical);

		Run("touch 1500 1000", "frame 2");
		Assert.Equal(0, GameGUI.Vertical);
		// release gives one frame of Ended, after which the touch is gone and no touch is held.
		Run("touch 1500 500", "frame 2", "release", "frame 3");
		Assert.Equal(0, GameGUI.Vertical);

		Run("call GameGUI.UpdateStatus false", "frame");
		Assert.Contains("DrawTexture (480, 13, 960, 216) titleTexture", GUI.calls);
	}

	[Fact]
	public void BestTimeAndTurnsAreStoredAndTheMenuShowsTheTime()
	{
		Run("call GameGUI.UpdateTime 125", "call GameGUI.UpdateTurns 3", "frame");
		Assert.Equal(125, PlayerPrefs.GetInt("BestTimeLap"));
		Assert.Equal(3, PlayerPrefs.GetInt("GameFirstInstallation"));
		// 125 seconds is shown as 02:05:00, two minutes and five seconds.
		Assert.Contains("Label (1660, 10, 240, 240) 最好的时间 \n02:05:00", GUI.calls);
	}

	[Fact]
	public void ReleasingKAsksForANumberedScreenshot()
	{
		// The two frames run at Time.time 0.02 and 0.04, and those values appear in the requested
		// file names.
		Run("key K", "frame", "key K", "frame");
		Assert.Contains("CaptureScreenshot D://Capture100.02.png", output.ToString());
		Assert.Contains("CaptureScreenshot D://Capture110.04.png", output.ToString());
		Assert.Contains("iiiiiiii12", output.ToString());
	}

	[Fact]
	public void AdBridgeInitializesAfterTenSecondsHidesAfterFifteenAndPassesButtonsOn()
	{
		// 9.98 × 50 rounds to 499 frames, ending at Time.time 9.98; the next frame, the 500th,
		// reaches 10.0.
		Run("wait 9.98");
		Assert.Empty(AndroidJavaObject.calls);
		Run("frame");
		Assert.Equal(new[] { "InitializeYoumiAdd(\"YOUR_YOUMI_APP_ID\", \"YOUR_YOUMI_APP_SECRET\", False)" }, AndroidJavaObject.calls);
		Run("wait 5");
		Assert.Equal("HidingAdd()", AndroidJavaObject.calls[^1]);

		AndroidJavaObject.calls.Clear();
		Run("call YoumiU3dDemo.OnVideoButtonClick", "call YoumiU3dDemo.OnSpotButtonClick", "call YoumiU3dDemo.OnShowBannerButtonClick", "call YoumiU3dDemo.OnHideBAnnerButtonClick");
		Assert.Equal(new[] { "showVideo()", "showSpot()", "showBanner()", "hideBanner()" }, AndroidJavaObject.calls);
		Assert.Contains("Table Plaque Button Pressed", output.ToString());
		Run("call YoumiU3dDemo.OnExitButtonClick");
		Assert.True(Application.hasQuit);
	}
}
