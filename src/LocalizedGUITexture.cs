/*
 * Picks this GUI texture for the device language at Awake. languages and textures are parallel
 * arrays matched by index against the name of Application.systemLanguage, and defaultTexture is
 * used when no entry matches.
 */
using UnityEngine;

public class LocalizedGUITexture : MonoBehaviour {

	public string[] languages;
	public Texture2D[] textures;
	
	public Texture2D defaultTexture;
	
	private void Awake(){
	
		// Empty or mismatched arrays leave the texture unchanged.
		if (!correctParameters()) {
			return;
		}
		
		string currentLanguage = Application.systemLanguage.ToString();
		
		int languageIndex = -1;
		
		// The loop has no break, so with duplicate entries the last match wins.
		for(int i=0; i<languages.Length; i++){
			if(languages[i]==currentLanguage){
				languageIndex = i;
			}	
		}
		
		if(languageIndex>-1){
			Texture2D correctTexture = textures[languageIndex];
			
			guiTexture.texture = correctTexture;
			
			Rect newRect = guiTexture.pixelInset;
			
			// The inset is resized to the chosen texture's pixel size; the default texture keeps
			// the existing inset.
			newRect.width = correctTexture.width;
			newRect.height = correctTexture.height;
			
			guiTexture.pixelInset = newRect;
			
		}else{
			guiTexture.texture = defaultTexture;
		}
		
	}
	
	private bool correctParameters () {
		return  languages.Length > 0 &&
		 		languages.Length == textures.Length;
	}
}
