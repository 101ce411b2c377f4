/*
 * Builds game pieces in the stub engine and steps Player by hand to check them. Every test gets a
 * main camera at z -10 and a FingerGestures object, so screen points become finger events and
 * raycasts. Outcomes are read from component fields or from the lines in Printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PieceTests : GameTest
{
	/// <summary>
	/// At 1024 by 768 with orthographic size 5, pixel 512 384 is world (0, 0) and one world unit is
	/// 76.8 pixels.
	/// </summary>
	public PieceTests()
	{
		GameObject camera = new GameObject("camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		new GameObject("fingers").AddComponent<FingerGestures>();
	}

	[Fact]
	public void AButtonSelectsOnlyWhenPressedAndReleasedInside()
	{
		Pickable(0f, 0f).AddComponent<ButtonListener>();
		// Gives new components a frame to run Awake and Start before any input.
		Player.Run(0.2f);
		Finger(true, 512f, 384f);
		Finger(true, 10f, 10f);
		Finger(false, 10f, 10f);
		Finger(true, 10f, 10f);
		Finger(true, 512f, 384f);
		Finger(false, 512f, 384f);
		Finger(true, 512f, 384f);
		Finger(false, 512f, 384f);
		Assert.Equal(new[] { "Button highlighted", "Button normal", "Button highlighted", "Did select button" }, Printed.Split('\n').Where(l => l != "").ToArray());
	}

	[Fact]
	public void LoadSceneButtonLoadsItsLevelOnce_AndOneFadeRunsAtATime()
	{
		LoadSceneButton button = Pickable(0f, 0f).AddComponent<LoadSceneButton>();
		button.sceneToLoad = "Salon";
		Player.Run(0.2f);
		Do("tap 512 384", "tap 512 384", "wait 1.2");
		Assert.Equal(1, Count("sound: ui_button_pressed"));
		Assert.Equal(1, Count("level: Salon"));
		AutoFade.LoadLevel("A");
		AutoFade.LoadLevel("B");
		Player.Run(1.2f);
		Assert.Equal(1, Count("level: A"));
		Assert.Equal(0, Count("level: B"));
	}

	[Fact]
	public void LocalizedTextureFollowsTheDeviceLanguage()
	{
		Texture2D english = new Texture2D(200, 100), german = new Texture2D(300, 150), fallback = new Texture2D(1, 1);
		GUITexture Localized(string[] languages, Texture2D[] textures)
		{
			GameObject g = new GameObject();
			LocalizedGUITexture l = g.AddComponent<LocalizedGUITexture>();
			l.languages = languages;
			l.textures = textures;
			l.defaultTexture = fallback;
			return g.AddComponent<GUITexture>();
		}
		Application.systemLanguage = SystemLanguage.German;
		GUITexture matched = Localized(new[] { "English", "German" }, new[] { english, german });
		GUITexture other = Localized(new[] { "English" }, new[] { english });
		GUITexture mismatched = Localized(new[] { "English", "German" }, new[] { english });
		Player.Frame();
		Assert.Same(german, matched.texture);
		Assert.Equal(new Rect(0f, 0f, 300f, 150f), matched.pixelInset);
		Assert.Same(fallback, other.texture);
		Assert.Null(mismatched.texture);
	}

	[Theory]
	[InlineData(true, "level: Salon")]
	[InlineData(false, "level: StartScreen")]
	public void TestSceneLoadsTheNextSceneAfterFiveSeconds(bool startMenu, string level)
	{
		int model = SharedGameState.Instance.testModel;
		new GameObject().AddComponent<TestLoad>().startMenu = startMenu;
		Player.Run(4.9f);
		Assert.DoesNotContain("level", Printed);
		Player.Run(0.7f);
		Assert.Contains(level, Printed);
		if (startMenu)
		{
			Assert.Equal((model + 1) % 4, SharedGameState.Instance.testModel);
			Assert.Equal(model % 2 == 0 ? "Mac" : "Havanna", SharedGameState.Instance.currentModel);
		}
	}

	private static Accessory MakeAccessory(string name, float x, float y)
	{
		GameObject g = new GameObject(name);
		g.transform.localPosition = new Vector3(x, y);
		MeshRenderer mesh = g.AddComponent<MeshRenderer>();
		mesh.materials = mesh.sharedMaterials = new Material[0];
		return g.AddComponent<Accessory>();
	}

	[Fact]
	public void AccessoryInHairSnapsToTheNearestPointAndFollowsItUntilStopped()
	{
		Hair hair = new GameObject("hair").AddComponent<Hair>();
		CustomLineRenderer line = hair.customLineRenderer = hair.gameObject.AddComponent<CustomLineRenderer>();
		line.m_Points = Enumerable.Range(0, 8).Select(i => new CustomLineRenderer.Point { position = new Vector3(0f, -0.3f * i) }).ToArray();
		Accessory clip = MakeAccessory("clip", 0.1f, -1.5f), top = MakeAccessory("top", 0f, 0f);
		clip.InstallInHair(hair);
		top.InstallInHair(hair);
		Assert.Equal(5, clip.pointIndex);
		Assert.Equal(2, top.pointIndex);
		Assert.Same(hair.transform, clip.transform.parent);
		foreach (var p in line.m_Points) p.position.x += 0.5f;
		Player.Frame();
		Assert.Equal(0.6f, clip.transform.position.x, 4);
		Assert.Equal(-1.5f, clip.transform.position.y, 4);
		hair.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
		Player.Frame();
		Assert.Equal(90f, clip.transform.rotation.eulerAngles.z, 1);
		clip.StopFollowingHair(true);
		Assert.DoesNotContain(clip, hair.accessories);
		Vector3 stopped = clip.transform.localPosition;
		foreach (var p in line.m_Points) p.position.x += 0.5f;
		Player.Frame();
		Assert.Equal(stopped, clip.transform.localPosition);
	}

	[Fact]
	public void GlassesGoOnTheFace_OthersOnTheirTarget()
	{
		GameObject face = new GameObject("face"), head = new GameObject("head");
		Accessory glasses = MakeAccessory("glasses", 0f, 0f), hat = MakeAccessory("hat", 0f, 0f);
		glasses.isGlasses = true;
		glasses.InstallInTarget(head);
		hat.InstallInTarget(head);
		Assert.Same(face.transform, glasses.transform.parent);
		Assert.Same(head.transform, hat.transform.parent);
		Assert.True(hat.isInstalled);
	}

	[Fact]
	public void DestroyedAccessoryFallsWithItsChildAccessoriesAndIsRemoved()
	{
		Accessories group = new GameObject("group").AddComponent<Accessories>();
		Accessory hat = MakeAccessory("hat", 0f, 1f), pin = MakeAccessory("pin", 0f, 1.2f);
		pin.transform.parent = hat.transform;
		foreach (Accessory a in new[] { hat, pin })
		{
			a.parentGroup = group;
			group.spawnedAccessories.Add(a.gameObject);
		}
		hat.DestroyAccessory();
		Assert.Empty(group.spawnedAccessories);
		Player.Run(0.4f);
		Assert.True(hat.transform.position.y < 0f);
		Player.Run(0.6f);
		Assert.Null(GameObject.Find("hat"));
		Assert.Null(GameObject.Find("pin"));
	}

	[Fact]
	public void ResetShadowRestoresColourPlaceAndSize()
	{
		AccessoryHolder holder = new GameObject().AddComponent<AccessoryHolder>();
		holder.resetShadow();
		GameObject shadow = new GameObject();
		shadow.AddComponent<Renderer>().material = new Material(null) { color = new Color(0f, 0f, 0f, 0f) };
		holder.accessoryShadow = shadow;
		holder.shadowScale = 2f;
		holder.transform.localPosition = new Vector3(1f, 2f, 3f);
		holder.resetShadow();
		Assert.Equal(Color.white, shadow.renderer.material.color);
		Assert.Equal(new Vector3(1f, 0.001f, 3f), shadow.transform.localPosition);
		Assert.Equal(new Vector3(2f, 1f, 0.4f), shadow.transform.localScale);
	}
}
