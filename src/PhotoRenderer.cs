/*
 * Starts the photo camera's render and checks each frame until it is done, then turns that camera
 * off and clears the flash's keepFlash. Both fields must be set before Start runs.
 */
using System.Collections;
using UnityEngine;

public class PhotoRenderer : MonoBehaviour
{
	public GameObject[] photoFrames;

	public RenderTextureCamera photoCamera;

	public FadeInStartScene fadeIn;

	private void Start()
	{
		this.photoCamera.StartRender();
		base.StartCoroutine(this.waitForRender());
	}

	private IEnumerator waitForRender()
	{
		while (!this.photoCamera.didFinishRender)
		{
			yield return null;
		}
		this.photoCamera.gameObject.SetActive(false);
		this.fadeIn.keepFlash = false;
	}

	public void animatePhoto(GameObject photo)
	{
		photo.animation.Play("photo_select");
	}
}
