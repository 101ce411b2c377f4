// The start: the host's part that the engine plays for the StartScreen scene, and no more. It builds the
// scene's objects as the scene holds them, then plays them from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class StartScreen
{
	/// <summary>
	/// Optional arguments give the screen size in pixels, else 1024 by 768. Commands are then read
	/// one a line until standard input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Screen.width = args.Length > 0 ? int.Parse(args[0]) : 1024;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : 768;
		Build();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Do(line);
		}
	}

	/// <summary>
	/// A tap holds mouse button 0 for 0.1 s, three frames at 30 per second, then releases it for
	/// one more frame so that FingerGestures sees both down and up. A key is held for one frame
	/// only, so GetKeyDown is true once. Any other input prints the usage line.
	/// </summary>
	public static void Do(string command)
	{
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 3 && w[0] == "tap")
		{
			// Invariant culture keeps "1.5" parsing the same on every locale. Screen y counts up
			// from the bottom, so 512 384 is the centre of a 1024 by 768 screen.
			Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
			Input.mouseButton0 = true;
			Player.Run(0.1f);
			Input.mouseButton0 = false;
			Player.Frame();
		}
		else if (w.Length == 2 && w[0] == "key" && Enum.TryParse(w[1], out KeyCode key))
		{
			Input.keysHeld.Add(key);
			Player.Frame();
			Input.keysHeld.Remove(key);
		}
		else if (w.Length == 2 && w[0] == "wait")
		{
			Player.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
		}
		else
		{
			Console.WriteLine("commands: tap X Y, key Escape, wait SECONDS");
		}
	}

	/// <summary>
	/// Fields are wired right after AddComponent, which works because Start runs only at the next
	/// Player.Frame. With the camera's orthographic size 5 over 768 pixels, one world unit is 76.8
	/// pixels, so "tap 512 499" hits the play button.
	/// </summary>
	public static StartScreenController Build()
	{
		GameObject cameraGroup = new GameObject("CameraGroup");
		Clips(cameraGroup, 1.5f, "StartScreenCameraToCharacters", "StartScreenCameraToPlayButton");
		GameObject mainCamera = Place("Main Camera", 0f, 0f, 1f);
		mainCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
		mainCamera.transform.parent = cameraGroup.transform;
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		Clips(new GameObject("HS2_logo"), 2f, "logo_enter");
		FadeInStartScene fadeIn = new GameObject("Flash").AddComponent<FadeInStartScene>();
		new GameObject("FingerGestures").AddComponent<FingerGestures>();
		GameObject playButton = Place("PlayButton", 0f, 1.5f, 3f);
		// Colliders are unit boxes scaled by their transform, so the button covers x from -1.5 to
		// 1.5 and y from 0.75 to 2.25.
		playButton.transform.localScale = new Vector3(3f, 1.5f, 1f);
		playButton.AddComponent<Collider>();
		playButton.AddComponent<PlayButton>();
		Clips(playButton, 0.25f, "button_highlighted", "button_normal", "button_select");
		GameObject photoCamera = new GameObject("PhotoCamera");
		photoCamera.AddComponent<Camera>();
		PhotoRenderer photos = new GameObject("renderCharacters").AddComponent<PhotoRenderer>();
		photos.photoCamera = photoCamera.AddComponent<RenderTextureCamera>();
		photos.fadeIn = fadeIn;
		photos.photoFrames = new GameObject[] { Photo(-4f, "Havanna", "Curls"), Photo(0f, "Mac", "Quiff"), Photo(4f, "Lola", "Braids") };
		StartScreenController controller = new GameObject("StartScreenController").AddComponent<StartScreenController>();
		controller.camerGroup = cameraGroup;
		controller.renderCharacters = photos.gameObject;
		controller.playButton = playButton;
		controller.homeButtonHigh = Button("HomeButtonHigh", 0f, 128f);
		controller.homeButtonLow = Button("HomeButtonLow", 0f, 64f);
		controller.forParentsButtonHigh = Button("ForParentsButtonHigh", 1f, 128f);
		controller.forParentsButtonLow = Button("ForParentsButtonLow", 1f, 64f);
		return controller;
	}

	private static GameObject Place(string name, float x, float y, float size)
	{
		GameObject g = new GameObject(name);
		g.transform.localPosition = new Vector3(x, y, 0f);
		g.transform.localScale = new Vector3(size, size, 1f);
		return g;
	}

	/// <summary>
	/// Each clip has only a length, which sets how long Animation.Play keeps it playing.
	/// </summary>
	private static void Clips(GameObject g, float length, params string[] names)
	{
		Animation animation = g.AddComponent<Animation>();
		foreach (string name in names)
		{
			animation.AddClip(new AnimationClip { length = length }, name);
		}
	}

	private static GameObject Photo(float x, string model, string haircut)
	{
		// Each photo is a 3-unit box at y -2, so Havanna at x -4 answers "tap 205 230".
		GameObject g = Place(model, x, -2f, 3f);
		g.AddComponent<Collider>();
		Clips(g, 0.5f, "photo_select");
		CharacterPhoto photo = g.AddComponent<CharacterPhoto>();
		photo.model = model;
		photo.haircut = haircut;
		photo.haircutLow = haircut + "Low";
		return g;
	}

	// A GUITexture in the top corner at screen x (0 left, 1 right), inset 10 pixels.
	private static GUITexture Button(string name, float x, float size)
	{
		GUITexture t = Place(name, x, 1f, 1f).AddComponent<GUITexture>();
		// HomeButtonHigh thus spans pixels 10 to 138 across and 630 to 758 up on a 768-pixel-high
		// screen.
		t.pixelInset = new Rect(x == 0f ? 10f : -10f - size, -10f - size, size, size);
		return t;
	}
}
