/*
 * Runs the start screen. It picks low or high resolution home and for-parents buttons by screen
 * width, moves the camera group between the play-button view and the character photos, and turns a
 * tap on a photo into loading the Salon scene. Touches arrive through FingerGestures 0.5 s after
 * enabling. The buttons enlarge when pressed and act when released over them. isTransitioning,
 * characterPhotosDisabled and didSelectPhoto gate all input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartScreenController : MonoBehaviour
{
	public GameObject playButton;
	
	
	/// <summary>
	/// Whichever variant Start keeps; the other is destroyed.
	/// </summary>
	private GUITexture homeButton;
	private GUITexture forParentsButton;
	
	public GUITexture homeButtonLow;
	public GUITexture forParentsButtonLow;
	
	public GUITexture homeButtonHigh;
	public GUITexture forParentsButtonHigh;
	
	/// <summary>
	/// Photo taps are ignored until the characters view enables them.
	/// </summary>
	private bool characterPhotosDisabled = true;

	public GameObject camerGroup;
	public GameObject renderCharacters;

	public Vector3 cameraStartPosition;
	private bool isTransitioning;
	private bool didSelectPhoto;
	/// <summary>
	/// Photo under the last press; releasing on the same photo selects it.
	/// </summary>
	private GameObject activePhoto;
	private bool forParentsDown;
	private bool homeButtonDown;
	/// <summary>
	/// Normal inset, recorded after the size choices; pressing scales from it and releasing
	/// restores it.
	/// </summary>
	private Rect homeButtonNormalRect;
	private Rect forParentsButtonNormalRect;
	
	private void Start()
	{
		bool UseLowResButtons = false;
		
		UseLowResButtons = true;
		
		// UseLowResButtons is true, so the cutoff is width below 801: 800 picks low, 801 picks
		// high.
		if(Screen.width < 769 || (UseLowResButtons && Screen.width < 801)){
			homeButton = homeButtonLow;
			forParentsButton = forParentsButtonLow;			
			Destroy(homeButtonHigh);
			Destroy(forParentsButtonHigh);
		}else{
			homeButton = homeButtonHigh;
			forParentsButton = forParentsButtonHigh;
			Destroy(homeButtonLow);
			Destroy(forParentsButtonLow);
		}
		
		// At widths up to 320, both buttons' position and size are halved.
		if(Screen.width < 321){
			Rect r = forParentsButton.pixelInset;
			r.x *= 0.5f;
			r.y *= 0.5f;
			r.width *=0.5f;
			r.height *=0.5f;
			forParentsButton.pixelInset = r;
			
			r = homeButton.pixelInset;
			r.x *= 0.5f;
			r.y *= 0.5f;
			r.width *=0.5f;
			r.height *=0.5f;
			homeButton.pixelInset = r;
		}
		
		
		
		// Recorded after the halving, so press scaling and reset use the final rect.
		forParentsButtonNormalRect = forParentsButton.pixelInset;
		homeButtonNormalRect = homeButton.pixelInset;
		
		cameraStartPosition = Camera.main.transform.position;
		// Gives the play button this controller so its SelectAction can call back.
		playButton.GetComponent<PlayButton>().startScreenController = this;
		
		SharedGameState.Instance.forceHighFPS(true);
		
		initTelvelixNews();
		
		// On a return visit the camera clip jumps to its last frame, opening straight on the
		// characters view. A first visit sets the flag instead.
		if (SharedGameState.Instance.didShowStartScreen)
		{
			this.camerGroup.animation.Play("StartScreenCameraToCharacters");
			this.camerGroup.animation["StartScreenCameraToCharacters"].time = this.camerGroup.animation["StartScreenCameraToCharacters"].length;
			forParentsButton.enabled = false;
			homeButton.enabled = true;
			characterPhotosDisabled = false;
		}
		else
		{
			homeButton.enabled = false;
			SharedGameState.Instance.didShowStartScreen = true;
			showTelvelixNews();
		}
		
		if(!canShowForParents()){
			forParentsButton.enabled = false;
		}
		
		TBGrowTool.Token = "YOUR_GROWTOOL_TOKEN";
		TBGrowTool.DistinctID = SystemInfo.deviceUniqueIdentifier;
			
		// GetInt returns 0 when the key is missing, so the first launch records 1.
		int launchCount = PlayerPrefs.GetInt("launchCount");
		PlayerPrefs.SetInt("launchCount", ++launchCount);
			
		TBGrowTool.TrackEvent ("App Started", new Dictionary<string, object> ()
		{
		    { "count", launchCount },
		});
		
		TBGrowTool.CanPresentRemoteNotificationsPermissionRequestToUser();
		TBGrowTool.CanPresentRatingRequestToUser();
		
	}

	private void OnEnable()
	{
		base.StartCoroutine(this.enableTouch());
	}
	
	private IEnumerator enableTouch()
	{
		yield return new WaitForSeconds(0.5f);
		
		FingerGestures.OnFingerDown += this.HandleFingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp += this.HandleFingerGesturesOnFingerUp;
		
	}
	
	private void OnDisable()
	{
		FingerGestures.OnFingerDown -= this.HandleFingerGesturesOnFingerDown;
		FingerGestures.OnFingerUp -= this.HandleFingerGesturesOnFingerUp;
	}
	
	private void HighlightActive()
	{
	}
	
	private void ResetActive()
	{
	}
	
	private GameObject gameObjectForFingerPos(Vector2 fingerPos)
	{
		// Only a hit whose collider is one of the PhotoRenderer's frames counts; any other hit
		// returns null.
		Ray r = Camera.main.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0f));
		RaycastHit h;
		if (!Physics.Raycast(r, out h))
		{
			return null;
		}
		PhotoRenderer photoRenderer = renderCharacters.GetComponent<PhotoRenderer>();
		foreach (GameObject photoFrame in photoRenderer.photoFrames)
		{
			if (photoFrame == h.collider.gameObject)
			{
				return photoFrame;
			}
		}
		return null;
	}
	
	private void HandleFingerGesturesOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		// Once a photo is chosen, every release is ignored.
		if (this.didSelectPhoto)
		{
			return;
		}
		
		// A button acts only if the press began on it and the release is inside its screen rect.
		if(homeButtonDown && homeButton.GetScreenRect().Contains(fingerPos)){
			SoundManager.SharedInstance.PlaySoundClip("Sounds/ui_button_pressed");
			this.GoToPlayButton();
		}else if(forParentsDown){
			if(forParentsButton.GetScreenRect().Contains(fingerPos)){
				GoToForParents();
			}
		}
		
		// Every release restores the buttons' size and clears the press flags, wherever it lands.
		ResetForParentsButton();
		ResetHomeButton();
		forParentsDown = false;
		homeButtonDown = false;
		
		GameObject photo = this.gameObjectForFingerPos(fingerPos);
		if (photo == null)
		{
			if (this.activePhoto != null)
			{
				this.ResetActive();
			}
			this.activePhoto = null;
			return;
		}
		// A press on one photo and a release on another does not select either.
		if (photo == this.activePhoto)
		{
			renderCharacters.GetComponent<PhotoRenderer>().animatePhoto(photo);
			this.didSelectPhoto = true;
			// loadScene waits 2 s before setting the character and loading Salon.
			base.StartCoroutine(this.loadScene(photo.GetComponent<CharacterPhoto>()));
			this.FadeOutHomeButton();
			this.characterPhotosDisabled = true;
		}
		else if (this.activePhoto != null)
		{
			this.ResetActive();
		}
	}
	
	private IEnumerator loadScene (CharacterPhoto photo){
		yield return new WaitForSeconds(2f);
		
		SharedGameState.Instance.setCharacterName(photo.model);
		
		// The low-poly setting picks which of the photo's haircuts is stored.
		if(SharedGameState.Instance.shouldUseLowPolyCharacters()){
			SharedGameState.Instance.currentHaircut = photo.haircutLow;
		}else{
			SharedGameState.Instance.currentHaircut = photo.haircut;
		}
		
		AutoFade.LoadLevel("Salon");
		
	}

	private void HandleFingerGesturesOnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		// Home is tested first; for-parents only when home was not hit. These checks ignore
		// characterPhotosDisabled.
		if( homeButton.enabled && homeButton.GetScreenRect().Contains(fingerPos) ){
			homeButtonDown = true;
			ScaleUpHomeButton();
		}else if( forParentsButton.enabled ){
			if(forParentsButton.GetScreenRect().Contains(fingerPos)){
				forParentsDown = true;
				ScaleUpForParentsButton();
			}
		}
	
		if( this.characterPhotosDisabled || this.didSelectPhoto)
		{
			return;
		}
		GameObject photo = this.gameObjectForFingerPos(fingerPos);
		if (photo == null)
		{
			return;
		}
		this.activePhoto = photo;
		this.HighlightActive();
	}
	
	public void GoToCharacterSelect(){
		// Calls during a transition are ignored; the finish handler clears the flag.
		if(isTransitioning) { return; }
		playButton.collider.enabled = false;
		isTransitioning = true;
		
		hideTelvelixNews();
		FadeOutForParents();
		StartCoroutine( transitionToCharacters() );
		// Both coroutines run together, so photos unlock after 0.5 s, possibly before the camera
		// clip ends.
		StartCoroutine( enableCharacters() );
	}
	
	public void GoToPlayButton(){
		if(isTransitioning) { return; }
		playButton.collider.enabled = true;
		characterPhotosDisabled = true;
		isTransitioning = true;
		showTelvelixNews();
		playButton.SetActive(true);
		FadeOutHomeButton();
		StartCoroutine( transitionToPlayButton() );
		FadeOutForParents();
	}
	
	private IEnumerator transitionToPlayButton () {
		camerGroup.animation.Play("StartScreenCameraToPlayButton");
		
		// Checked each frame until the camera group's clip stops.
		while(camerGroup.animation.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		transitionToPlayButtonDidFinish();
	}
	
	private IEnumerator transitionToCharacters () {
		camerGroup.animation.Play("StartScreenCameraToCharacters");
		
		while(camerGroup.animation.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		transitionToCharacterSelectDidFinish();
	}
	
	private void transitionToPlayButtonDidFinish(){
		if(canShowForParents()){
			forParentsButton.enabled = true;
			FadeInForParents();
		}
		isTransitioning = false;
		characterPhotosDisabled = true;
	}
	
	private IEnumerator enableCharacters () {
		yield return new WaitForSeconds(0.5f);
		characterPhotosDisabled = false;
	}
	
	private void transitionToCharacterSelectDidFinish(){
		// If a photo was chosen during the move, isTransitioning stays true and input stays locked
		// until the load.
		if (didSelectPhoto) {
			return;
		}
		FadeInHomeButton();
		homeButton.enabled = true;
		isTransitioning = false;
		characterPhotosDisabled = false;
	}
	
	private bool canShowForParents(){
		// Always true, so every for-parents check passes.
		return true;
	}
	
	private bool canShowTelvelixNews(){
		return true;
	}
	
	public void GoToForParents(){
		ShowForParents();
	}
	
	private void initTelvelixNews(){
		
	}
	
	private void hideTelvelixNews(){
	}
	
	private void showTelvelixNews(){
	}
	
	private void ShowForParents(){
		Application.OpenURL ("http://apps.acme.example/for-parents-hair-salon-2-android/");
	}
	
	
	private void FadeInHomeButton(){
		StartCoroutine( fadeInGUITexture(homeButton) );
	}
	
	private void FadeOutHomeButton(){
		StartCoroutine( fadeOutGUITexture(homeButton) );
	}
	
	private void FadeInForParents(){
		StartCoroutine( fadeInGUITexture(forParentsButton) );
	}
	
	private void FadeOutForParents(){
		StartCoroutine( fadeOutGUITexture(forParentsButton) );
	}
	
	private IEnumerator fadeInGUITexture (GUITexture t){
		float alpha = 0.0f;
		// Alpha rises by 4 per second, about a quarter second from 0 to 1.
		while(alpha < 1.0f){
			Color c = t.color;
			c.a = alpha;
			t.color = c;
			alpha += 4f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
	
	private IEnumerator fadeOutGUITexture (GUITexture t){
		float alpha = 1.0f;
		while(alpha > 0.0f){
			Color c = t.color;
			c.a = alpha;
			t.color = c;
			alpha -= 4f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// Disabling the texture also stops the press checks in HandleFingerGesturesOnFingerDown,
		// which test enabled.
		t.enabled = false;
	}
	
	private void ScaleUpHomeButton(){
		Rect r  = homeButtonNormalRect;
		r.width *= 1.1f;
		r.height *= 1.1f;

		// Scales by 1.1 about the centre: a width of 100 becomes 110 and x moves by −5.
		r.x = r.x + (homeButtonNormalRect.width - r.width) * 0.5f;
		r.y = r.y + (homeButtonNormalRect.height - r.height) * 0.5f;
		homeButton.pixelInset = r;
	}
	
	private void ResetHomeButton(){
		homeButton.pixelInset = homeButtonNormalRect;
	}
	
	private void ScaleUpForParentsButton(){
		Rect r  = forParentsButtonNormalRect;
		r.width *= 1.1f;
		r.height *= 1.1f;

		r.x = r.x + (forParentsButtonNormalRect.width - r.width) * 0.5f;
		r.y = r.y + (forParentsButtonNormalRect.height - r.height) * 0.5f;
		forParentsButton.pixelInset = r;
	}
	
	private void ResetForParentsButton(){
		forParentsButton.pixelInset = forParentsButtonNormalRect;
	}
	
	private void Update(){
	
		if(isTransitioning){return;} //input is disabled durring transition
		
		// Escape goes back from the characters view, or quits from the play view while the play
		// button's collider is enabled.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(homeButton.enabled){
				GoToPlayButton();
			}else if(playButton.collider.enabled){
				Application.Quit();
			}
		}
	}
	
}
