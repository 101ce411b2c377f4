/*
 * Animated button that, on its first selection, plays a press sound and loads sceneToLoad through
 * AutoFade.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneButton : ButtonListener {
	
	public string sceneToLoad;
	
	bool didLoadScene = false;
	
	public override void ButtonHighlighted ()
	{
		if(animation["button_highlighted"]!=null){
			animation.Play ("button_highlighted");
		}
	}
	
	public override void ButtonNormal ()
	{
		if(animation["button_normal"]!=null){
			animation.Play ("button_normal");
		}
	}	
	
	public override void DidSelectButton ()
	{
		
		if(animation["button_select"]!=null){
			animation.Stop();
			animation.Play ("button_select");
		}
		
		// Later taps while the fade runs still animate the button but never start a second load.
		if(!didLoadScene){
			didLoadScene = true;
			SoundManager.SharedInstance.PlaySoundClip("Sounds/ui_button_pressed");
			AutoFade.LoadLevel(sceneToLoad);
		}
	}
	
	private IEnumerator LoadScene(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(sceneToLoad);
	} 
}
