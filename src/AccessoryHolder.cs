using UnityEngine;

public class AccessoryHolder : MonoBehaviour {
	
	public string accessoryName;
	public bool isHat;
	public bool isGlasses;
	
	public GameObject accessoryShadow;
	
	public float shadowScale = 1.0f; //sometimes the hat is too big for the standard size. This must be adjused based upon the hat
	
	public float maxAccessoryScale = 2.0f;
	public float minAccessoryScale = 0.5f;

	/// <summary>
	/// Does nothing without a shadow. Otherwise the shadow becomes opaque white at height 0.001,
	/// with depth scaled to a fifth of shadowScale.
	/// </summary>
	public void resetShadow(){
	
		if(accessoryShadow == null){ return; }
	
		accessoryShadow.renderer.material.color = new Color(1.0f,1.0f,1.0f,1.0f);
		Vector3 pos = gameObject.transform.localPosition;
		pos.y = 0.001f;
		accessoryShadow.transform.localPosition = pos;
		
		accessoryShadow.transform.localScale = new Vector3(shadowScale,1f,shadowScale * 0.2f);
	}
}
