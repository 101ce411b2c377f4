/*
 * After 5 s, unloads unused assets and loads the next scene. With startMenu set, it advances
 * testModel through 0–3, wrapping 4 back to 0, sets the current model and loads Salon; otherwise
 * it loads StartScreen.
 */
using UnityEngine;
using System.Collections;

public class TestLoad : MonoBehaviour {
	public bool startMenu;
	
	// Use this for initialization
	void Start () {
	
		StartCoroutine( loadScene() );
		Resources.UnloadUnusedAssets();
	}
	
	private IEnumerator loadScene () {
		yield return new WaitForSeconds(5.0f);
		loadTheScene();
	}
	
	private void loadTheScene () {
		Resources.UnloadUnusedAssets();
		
		if(startMenu){
			SharedGameState.Instance.testModel++;
			if(SharedGameState.Instance.testModel > 3){
				SharedGameState.Instance.testModel = 0;
			}
			
			// Even values choose the first model name, odd values the second.
			switch(SharedGameState.Instance.testModel){
			case 0:
				SharedGameState.Instance.currentModel = "Havanna";
				break;
			case 1:
				SharedGameState.Instance.currentModel = "Mac";
				break;
			case 2:
				SharedGameState.Instance.currentModel = "Havanna";
				break;
			case 3:
				SharedGameState.Instance.currentModel = "Mac";
				break;
			}
			
			AutoFade.LoadLevel("Salon");
		}else{
			AutoFade.LoadLevel("StartScreen");	
		}
		
	}
}
