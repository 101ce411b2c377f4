/*
 * Plays the start-screen jingle and the logo's entrance together, then a looping drum track once
 * the jingle ends. Start loads the jingle and holds the logo animation at speed 0, so PlayAmbient
 * must run after Start.
 */
using UnityEngine;
using System.Collections;

public class AmbientMusic : MonoBehaviour {
	
	private AudioSource jingle;
	private AudioSource drumloop;
	
	private GameObject logo;
	
	void Start(){
		
		jingle = (AudioSource)gameObject.AddComponent("AudioSource");
		jingle.clip = Resources.Load("Sounds/hs2_jingle") as AudioClip;
		
		logo = GameObject.Find("HS2_logo");
		
		logo.animation["logo_enter"].speed = 0.0f;
		logo.animation.Play("logo_enter");
	}
	
	public void PlayAmbient(){
		jingle.Play();
		logo.animation["logo_enter"].speed = 1.0f;
		StartCoroutine( initDrumLoop() );
		
	}
	
	
	IEnumerator initDrumLoop(){
		// Polled every frame; the drum loop's AudioSource is only added after the jingle stops.
		while( jingle.isPlaying ){
			yield return new WaitForEndOfFrame();
		}
		drumloop = (AudioSource)gameObject.AddComponent("AudioSource");
		drumloop.clip = Resources.Load("Sounds/hs2_drumloop") as AudioClip;
		drumloop.loop = true;
		drumloop.Play();
	}
}
