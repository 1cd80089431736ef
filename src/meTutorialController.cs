/*
 * A trigger zone that teaches one control. When the player enters, it shows a dark overlay, a hand
 * hint and a prompt, and it can switch the level into TutorialMode. Update then waits for the
 * matching state from meTouchTracker and, when it appears, clears the overlay and starts the level
 * running again. Leaving the zone disables its collider, so each zone fires once.
 */
using UnityEngine;
using System.Collections;
public class meTutorialController : MonoBehaviour {
	private meLevelController levelController;
	private meTouchTracker touchTracker;
	public TextMesh textMesh;
	public GameObject handSwipe;
	Collider objCollider;
	mePlayerMovementController PlayrMove;
	public GameObject blackHidingTexture;
	public TutorialType presentTutorial = TutorialType.None;
	TutorialType tutorialToGetActivated = TutorialType.None;
	public enum TutorialType {
		None,
		Jump,
		Slide, 
		Shoot,
		Collect,
		Moral
	}
	// Use this for initialization
	void Start () {
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
		touchTracker = FindObjectOfType(typeof(meTouchTracker)) as meTouchTracker;
		PlayrMove = FindObjectOfType(typeof(mePlayerMovementController)) as mePlayerMovementController;
		blackHidingTexture.SetActive(false);
		handSwipe.SetActive(false);
		objCollider = GetComponent<BoxCollider>();
		if(touchTracker != null){
			// Makes the tracker ignore its next Moved or Stationary event.
			touchTracker.firsttime = false;
		}
	}
	public bool isPauseTheGame ;
	bool isTriggerIsTouched = false;
	bool callCourotin =false;
	// Update is called once per frame
	void Update () {
		// Nothing runs before the player enters, while the level is paused, or after the zone has
		// been left and its collider disabled.
		if(!isTriggerIsTouched || levelController.presentGameState == meGameControllerBase.GameState.PauseLevel || !objCollider.enabled){
			return;
		}
		
		// While the player is airborne or sliding, any touch or any Fire, Jump or Slide state ends
		// the tutorial, whatever its type. The type switch below runs only when the player is
		// grounded and not sliding.
		if(!PlayrMove.isGrounded || PlayrMove.isPlayerSliding) {
			if((Input.touchCount>0) || touchTracker.presentInputState == meTouchTracker.InputState.Fire || 
			   touchTracker.presentInputState == meTouchTracker.InputState.Jump || 
			   touchTracker.presentInputState == meTouchTracker.InputState.Slide)
			{
				levelController.isInTutorialMode = false;
				levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
				textMesh.text = string.Empty;
				blackHidingTexture.SetActive(false);
				handSwipe.SetActive(false);
			}
			if(callCourotin){
				callCourotin = false;
			}
			return;
		}
		// Each case ends the tutorial only on its own input state. Because presentInputState is
		// never reset here, a state left over from earlier input also counts.
		switch (tutorialToGetActivated) {
		case meTutorialController.TutorialType.Jump:
			if (touchTracker.presentInputState == meTouchTracker.InputState.Jump) {
				levelController.isInTutorialMode = false;
				levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
				textMesh.text = string.Empty;
				blackHidingTexture.SetActive(false);
				handSwipe.SetActive(false);
			}
			break;
		case meTutorialController.TutorialType.Slide:
			if(touchTracker.presentInputState == meTouchTracker.InputState.Slide) {
				levelController.isInTutorialMode = false;
				levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
				textMesh.text = string.Empty;
				blackHidingTexture.SetActive(false);
				handSwipe.SetActive(false);
			}
			break;
		case meTutorialController.TutorialType.Shoot:
			if(touchTracker.presentInputState == meTouchTracker.InputState.Fire) {
				levelController.isInTutorialMode = false;
				// Sub-levels are compared by enum name; on sub-level four, finishing the shoot
				// tutorial starts the boss fight instead of the level.
				if(levelController.presentSubLevel.ToString()== meGameControllerBase.SubLevels.SubLevelFour.ToString()) {
					levelController.presentGameState  = meGameControllerBase.GameState.BossFight;
				} else {
					levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
				}
				textMesh.text = string.Empty;
				blackHidingTexture.SetActive(false);
				handSwipe.SetActive(false);
			}
			break;
		case meTutorialController.TutorialType.Collect:
			break;
		case TutorialType.Moral:
			if(touchTracker.presentInputState == meTouchTracker.InputState.Fire) {
				levelController.isInTutorialMode = false;
				levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
				textMesh.text = string.Empty;
				blackHidingTexture.SetActive(false);
				handSwipe.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Ends the tutorial the same way Update does, after a 0.4 second wait.
	/// </summary>
	IEnumerator SkipTute () {
		Debug.Log("skiptute");
		yield return new WaitForSeconds(.4f);
		Debug.Log("samay samapth");
		levelController.isInTutorialMode = false;
		levelController.presentGameState = meGameControllerBase.GameState.StartLevel;
		textMesh.text = string.Empty;
		blackHidingTexture.SetActive(false);
		handSwipe.SetActive(false);
	}
	void OnTriggerEnter(Collider collider) {
		mePlayerController playercontroller= collider.gameObject.GetComponent<mePlayerController>();
		// If the player enters before the level controller has been found, it is looked up by
		// object name and Start runs again.
		if(levelController != null){
		} else {
			levelController = GameObject.Find("LevelController").gameObject.GetComponent<meLevelController>();
			Start();
		}
		if (playercontroller){
			// Only zones with isPauseTheGame set move the level into TutorialMode; in other zones
			// the prompt shows while play goes on.
			if(isPauseTheGame) {
				levelController.presentGameState = meGameControllerBase.GameState.TutorialMode;
			}
			blackHidingTexture.SetActive(true);
			handSwipe.SetActive(true);
			isTriggerIsTouched = true;
			callCourotin =true;
			switch(presentTutorial){
			case TutorialType.Jump :
				textMesh.text = "Swipe Up on RIGHT \n         To Jump";
				tutorialToGetActivated = TutorialType.Jump;
				break;
			case TutorialType.Shoot :
				if(levelController.presentSubLevel.ToString() == meGameControllerBase.SubLevels.SubLevelFour.ToString()){
					textMesh.text = "Shoot the Pots to \n kill Pootna";
				} else {
					textMesh.text = "Tap on LEFT \n   To Fire";
				}
				tutorialToGetActivated = TutorialType.Shoot;
				break;
			case TutorialType.Slide:
				textMesh.text = "Swipe Down on RIGHT \n         To Slide";
				tutorialToGetActivated =TutorialType.Slide;
				break;
			// Collect shows the overlay and the hand with no text and leaves the target unchanged,
			// so Update's type switch has nothing to match for it.
			case TutorialType.Collect:
				break;
			case TutorialType.Moral:
				tutorialToGetActivated = TutorialType.Moral;
				textMesh.text = "Shoot the Pot to \n collect moral points";
				break;
			default :
				break;
			}
		}
	}

	/// <summary>
	/// The overlay is not cleared here; disabling the collider makes Update return early from now
	/// on and stops the zone from triggering again.
	/// </summary>
	void OnTriggerExit(Collider collider) {
		mePlayerController playercontroller= collider.gameObject.GetComponent<mePlayerController>();
		if(playercontroller){
			isTriggerIsTouched =false;
			transform.GetComponent<Collider>().enabled = false;
		}
	}
}
