/*
 * Tests drive the start screen through a scripted player: a shared base class resets static input,
 * time, level, screen size and console capture before each test, and helpers feed commands,
 * touches and pickable scene objects into the frame loop. Each test builds the start screen,
 * advances time with wait commands and checks both component state and the lines printed to the
 * captured console, such as sounds, events, level loads and quit. Parallel runs are disabled
 * because every test shares the same static state.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared level; time runs through Player, touches through Input.
public abstract class GameTest
{
	/// <summary>
	/// Collects everything printed during one test, because the constructor points Console at it,
	/// so assertions can read sounds, events and level loads as text.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Runs before every test, so no held key, pressed button, loaded level or screen size left by
	/// an earlier test carries over.
	/// </summary>
	protected GameTest()
	{
		Input.mouseButton0 = false;
		Input.keysHeld.Clear();
		Player.Run(1.2f);
		Application.LoadLevel("Empty");
		Screen.width = 1024;
		Screen.height = 768;
		// Cleared so the start-screen flag left by an earlier test cannot change how this test's
		// first Build opens.
		SharedGameState.Instance.didShowStartScreen = false;
		Console.SetOut(output);
	}

	protected string Printed => output.ToString();

	/// <summary>
	/// Counts non-overlapping occurrences as pieces minus one; for example, splitting "a-a" on "a"
	/// gives three pieces, so the count is 2.
	/// </summary>
	protected int Count(string text) => Printed.Split(text).Length - 1;

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) StartScreen.Do(command);
	}

	/// <summary>
	/// Sets the position and button state, then runs exactly one frame so the game sees that press
	/// or release; two calls with down true make a drag.
	/// </summary>
	protected static void Finger(bool down, float x, float y)
	{
		Input.mousePosition = new Vector3(x, y);
		Input.mouseButton0 = down;
		Player.Frame();
	}

	/// <summary>
	/// Gives the tests a clickable scene object at a world position, with the Collider and
	/// Animation it needs, to which a button script is then attached.
	/// </summary>
	protected static GameObject Pickable(float x, float y)
	{
		GameObject g = new GameObject("pickable");
		g.transform.localPosition = new Vector3(x, y);
		g.AddComponent<Collider>();
		g.AddComponent<Animation>();
		return g;
	}
}

public class StartScreenTests : GameTest
{
	[Fact]
	public void FlashHoldsUntilThePhotosAreRendered_ThenJingleLogoAndLoopingDrums()
	{
		PhotoRenderer photos = StartScreen.Build().renderCharacters.GetComponent<PhotoRenderer>();
		Camera photoCamera = photos.photoCamera.GetComponent<Camera>();
		// With the photo camera off, the flash stays held and the logo, jingle and drums must not
		// start.
		photoCamera.enabled = false;
		Do("wait 3");
		AnimationState logo = GameObject.Find("HS2_logo").animation["logo_enter"];
		Assert.True(photos.fadeIn.keepFlash);
		Assert.Equal(0f, logo.time);
		Assert.DoesNotContain("sound", Printed);
		photoCamera.enabled = true;
		Do("wait 1.2");
		Assert.False(photos.fadeIn.keepFlash);
		Assert.True(logo.time > 0f);
		Assert.Contains("sound: hs2_jingle", Printed);
		Assert.DoesNotContain("hs2_drumloop", Printed);
		Do("wait 2.5");
		Assert.Contains("sound: hs2_jingle\nsound: hs2_drumloop", Printed);
		AmbientMusic music = photos.fadeIn.GetComponent<AmbientMusic>();
		// The drum loop source is private, so it is read by reflection; renaming that field breaks
		// this test.
		Assert.True(((AudioSource)typeof(AmbientMusic).GetField("drumloop", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(music)).loop);
	}

	[Fact]
	public void EachStartCountsALaunch_AndALaterStartOpensAtThePhotos()
	{
		int launches = PlayerPrefs.GetInt("launchCount");
		StartScreenController first = StartScreen.Build();
		Do("wait 1");
		Assert.False(first.homeButtonHigh.enabled);
		Application.LoadLevel("StartScreen");
		StartScreenController second = StartScreen.Build();
		Do("wait 1");
		Assert.Equal(launches + 2, PlayerPrefs.GetInt("launchCount"));
		Assert.Contains("event: App Started count=" + (launches + 1), Printed);
		Assert.Contains("event: App Started count=" + (launches + 2), Printed);
		Assert.True(second.homeButtonHigh.enabled);
		Assert.False(second.forParentsButtonHigh.enabled);
		Do("tap 512 230", "wait 3");
		Assert.Contains("level: Salon", Printed);
	}

	/// <summary>
	/// A width of 801 keeps the high buttons, 800 and below keeps the low ones, and at 320 the kept
	/// inset is halved.
	/// </summary>
	[Theory]
	[InlineData(801, false, 1f)]
	[InlineData(800, true, 1f)]
	[InlineData(320, true, 0.5f)]
	public void ButtonsFollowTheScreenWidth(int width, bool low, float scale)
	{
		Screen.width = width;
		StartScreenController c = StartScreen.Build();
		GUITexture kept = low ? c.homeButtonLow : c.homeButtonHigh, dropped = low ? c.homeButtonHigh : c.homeButtonLow;
		float size = kept.pixelInset.width;
		// One frame must pass before the dropped texture is removed and the scale is applied.
		Player.Frame();
		Assert.Null(dropped.gameObject.GetComponent<GUITexture>());
		Assert.NotNull(kept.gameObject.GetComponent<GUITexture>());
		Assert.Equal(size * scale, kept.pixelInset.width);
	}

	[Fact]
	public void PlayGoesToThePhotos_HomeEscapeAndBackButtonReturn_EscapeThenQuits()
	{
		StartScreenController c = StartScreen.Build();
		Pickable(4f, 3.5f).AddComponent<BackButton>().startScreenController = c;
		Do("wait 1", "tap 512 499");
		Assert.False(c.playButton.collider.enabled);
		Assert.Contains("sound: ui_startbutton_pressed", Printed);
		Do("wait 2");
		Assert.True(c.homeButtonHigh.enabled);
		// Each back input, whether a tap on the home button, the Escape key or the back button,
		// must return to the play screen, and Play must still work after it.
		foreach (string back in new[] { "tap 74 694", "key Escape", "tap 819 653" })
		{
			Do(back, "wait 2");
			Assert.True(c.playButton.collider.enabled);
			Assert.False(c.homeButtonHigh.enabled);
			Do("tap 512 499", "wait 2");
			Assert.True(c.homeButtonHigh.enabled);
		}
		// Escape held through the return and then released must not quit; only the later separate
		// press quits.
		Input.keysHeld.Add(KeyCode.Escape);
		Do("wait 2");
		Input.keysHeld.Clear();
		Player.Frame();
		Assert.DoesNotContain("quit", Printed);
		Do("key Escape");
		Assert.EndsWith("quit", Printed.Trim());
	}

	[Theory]
	[InlineData(1024, "Quiff")]
	[InlineData(768, "QuiffLow")]
	public void PickingAPhotoLoadsTheSalonWithItsCharacter(int width, string haircut)
	{
		Screen.width = width;
		StartScreen.Build();
		// Taps use width / 2, so they hit the centred play button and photo at either width.
		Do("wait 1", $"tap {width / 2} 499", "wait 2", $"tap {width / 2} 230", "wait 3");
		Assert.Contains("level: Salon", Printed);
		Assert.Equal("Mac", SharedGameState.Instance.currentModel);
		Assert.Equal(haircut, SharedGameState.Instance.currentHaircut);
	}

	[Fact]
	public void ReleasingOnAnotherPhotoPicksNothing()
	{
		StartScreen.Build();
		Do("wait 1", "tap 512 499", "wait 2");
		// Pressing on one photo and releasing on another must pick nothing, while a later plain
		// tap still loads the salon.
		Finger(true, 205f, 230f);
		Finger(true, 512f, 230f);
		Finger(false, 512f, 230f);
		Do("wait 3");
		Assert.DoesNotContain("level", Printed);
		Do("tap 512 230", "wait 3");
		Assert.Contains("level: Salon", Printed);
	}

	[Fact]
	public void ForParentsOpensTheParentsPage_ItsButtonGrowingWhilePressed()
	{
		StartScreenController c = StartScreen.Build();
		Pickable(4f, 3.5f).AddComponent<ForParentsButton>().startScreenController = c;
		Do("wait 1");
		Rect normal = c.forParentsButtonHigh.pixelInset;
		Finger(true, 950f, 694f);
		// While pressed, the button's inset is 1.1 times wider, compared to three decimal places.
		Assert.Equal(normal.width * 1.1f, c.forParentsButtonHigh.pixelInset.width, 3);
		Finger(false, 950f, 694f);
		Assert.Equal(normal, c.forParentsButtonHigh.pixelInset);
		// The release opens the parents page once, and tapping the attached pickable opens it a
		// second time.
		Assert.Equal(1, Count("url: http://apps.acme.example/for-parents-hair-salon-2-android/"));
		Do("tap 819 653");
		Assert.Equal(2, Count("url: http://apps.acme.example/for-parents-hair-salon-2-android/"));
	}
}
