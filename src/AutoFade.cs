/*
 * Fades the screen to white over half a second, loads the level, then fades back over about as
 * long and destroys itself. While one fade is alive, further LoadLevel calls are ignored.
 */
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	private static AutoFade instance;

	private string levelName;

	public static void LoadLevel(string levelName)
	{
		if (instance != null)
		{
			return;
		}
		GameObject gameObject = new GameObject("AutoFade");
		// Kept through the level load so that the fade back can still run.
		DontDestroyOnLoad(gameObject);
		instance = gameObject.AddComponent<AutoFade>();
		instance.levelName = levelName;
	}

	private void Start()
	{
		base.StartCoroutine(this.fade());
	}

	private IEnumerator fade()
	{
		float t = 0f;
		while (t < 0.5f)
		{
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
			FullscreenQuad.DrawFullScreenQuad(Color.white, Mathf.Clamp01(t / 0.5f));
		}
		Application.LoadLevel(this.levelName);
		while (t > 0f)
		{
			yield return new WaitForEndOfFrame();
			t -= Time.deltaTime;
			FullscreenQuad.DrawFullScreenQuad(Color.white, Mathf.Clamp01(t / 0.5f));
		}
		instance = null;
		Destroy(base.gameObject);
	}
}
