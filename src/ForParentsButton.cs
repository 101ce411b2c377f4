/*
 * Sends the start screen to its for-parents page when selected.
 */
using UnityEngine;

public class ForParentsButton : ButtonListenerWithAnimation {
	
	public StartScreenController startScreenController;
	
	public override void SelectAction(){
		startScreenController.GoToForParents();
	}
}
