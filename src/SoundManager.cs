/*
 * The first SharedInstance read makes one game object, kept across level loads, that holds the
 * manager and its AudioSource. PlaySoundClip loads a clip by resource path into that source and
 * plays it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private static SoundManager sharedInstance;

	private AudioSource source;

	public static SoundManager SharedInstance
	{
		get
		{
			if (sharedInstance == null)
			{
				GameObject gameObject = new GameObject("SoundManager");
				DontDestroyOnLoad(gameObject);
				sharedInstance = gameObject.AddComponent<SoundManager>();
				sharedInstance.source = gameObject.AddComponent<AudioSource>();
			}
			return sharedInstance;
		}
	}

	public void PlaySoundClip(string path)
	{
		this.source.clip = Resources.Load(path) as AudioClip;
		this.source.Play();
	}
}
