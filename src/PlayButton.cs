/*
 * Plays the start sound, then asks the start screen controller to move to character selection.
 */
using UnityEngine;

public class PlayButton : ButtonListenerWithAnimation {
	
	public StartScreenController startScreenController;
	
	public override void SelectAction(){
		SoundManager.SharedInstance.PlaySoundClip("Sounds/ui_startbutton_pressed");
		startScreenController.GoToCharacterSelect();
	}
}
