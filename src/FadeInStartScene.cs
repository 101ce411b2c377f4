/*
 * Covers the screen with a white quad that stays while keepFlash is true and for at least 0.5 s,
 * then fades out over one second. The ambient music starts halfway through the fade-out. Start
 * adds the AmbientMusic component that initializeSound later looks up.
 */
using System;
using System.Collections;
using UnityEngine;

public class FadeInStartScene : MonoBehaviour
{
	[NonSerialized]
	public bool keepFlash;
	bool didInitializeSound = false;
	
	private void Start()
	{
		this.keepFlash = true;
		base.StartCoroutine(this.fade());
		base.gameObject.AddComponent<AmbientMusic>();
	}
	
	public void StartFade()
	{
		this.keepFlash = true;
		base.StartCoroutine(this.fade());
	}
	
	private IEnumerator fade()
	{
		float t = 0f;
		// Nothing in this class clears keepFlash, so the hold ends only when other code sets it
		// false.
		while (this.keepFlash || t < 0.5f)
		{
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
			FullscreenQuad.DrawFullScreenQuad(Color.white, 1f);
		}
		t = 0f;
		while (t < 1f)
		{
			yield return new WaitForEndOfFrame();
			t += Time.deltaTime;
			// Alpha falls as 1 − t; at t = 0.25 it is 0.75.
			FullscreenQuad.DrawFullScreenQuad(Color.white, Mathf.Clamp01(1f - t));
			// The flag starts the music only once per component, even if StartFade runs the fade
			// again.
			if(t>0.5f && !didInitializeSound){
				didInitializeSound = true;
				initializeSound();
			}
		}
	}
	
	
	private void initializeSound(){
		
		AmbientMusic am = gameObject.GetComponent<AmbientMusic>();
		am.PlayAmbient();
		
	}
	
}
