/*
 * Plays a named animation clip for each button state when the clip exists, then hands the
 * selection to SelectAction for subclasses.
 */
using UnityEngine;

public class ButtonListenerWithAnimation : ButtonListener {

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
			// Stopping first makes the select clip start over even if another clip is running.
			animation.Stop();
			animation.Play ("button_select");
		}
		
		SelectAction();
	}
	
	public virtual void SelectAction(){
		//to be overruled
	}
}
