/*
 * Turns FingerGestures touch events into button states for the object this sits on. A press on it
 * highlights, moving off reverts to normal, moving back on highlights again, and lifting over it
 * selects. Subclasses override the three virtual hooks. Handlers are attached 0.1 s after enabling
 * and removed on disable.
 */
using UnityEngine;
using System.Collections;

public class ButtonListener : MonoBehaviour {

	/// <summary>
	/// Set only by a press that landed on this object; any release clears it. fingerIndex is
	/// ignored, so all fingers share this state.
	/// </summary>
	bool touchInside = false;
	bool isHighlighted = false;
	
	void OnEnable(){
		StartCoroutine( enableTouch() );
	}
	
	private IEnumerator enableTouch(){
		yield return new WaitForSeconds(0.1f);
		
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;	
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		
	}
	
	void OnDisable(){
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
	}
	
	void FingerGestures_OnFingerDown (int fingerIndex, Vector2 fingerPos)
	{
		if( FingerUtils.tryPickObject(gameObject, fingerPos) ){
			touchInside = true;
			if(!isHighlighted){
				ButtonHighlighted();
				isHighlighted = true;
			}
		}
	}
	
	private void FingerGestures_OnFingerMove (int fingerIndex, Vector2 fingerPos)
	{
		if( !FingerUtils.tryPickObject(gameObject, fingerPos) ){
			if(isHighlighted){
				ButtonNormal();
			}
			// Cleared on every move off the object, whether or not it was highlighted.
			isHighlighted = false;
		}else if (touchInside && !isHighlighted){
			ButtonHighlighted();
			isHighlighted = true;
		}
	}
	
	void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// Selecting needs both the press and the release on the object. ButtonNormal is not called
		// here, so the select hook sets the look.
		if( FingerUtils.tryPickObject(gameObject, fingerPos) && touchInside){
			isHighlighted = false;
			DidSelectButton();
		}
		touchInside = false;
	}	
	
	public virtual void ButtonHighlighted(){
		Debug.Log ("Button highlighted");
	}
	
	public virtual void ButtonNormal(){
		Debug.Log ("Button normal");
	}
	
	public virtual void DidSelectButton(){
		Debug.Log ("Did select button");
	}
}
