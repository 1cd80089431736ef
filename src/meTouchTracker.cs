/*
 * Turns touches into input states while the level runs. A vertical swipe that starts and stays on
 * the right half sets Jump or Slide, and a finger held still on the left half sets Fire. Other
 * code reads presentInputState, and this class never sets it back to None. JumpOnce and
 * touchedOnce latch, so one finger gives one action until it lifts.
 */
using UnityEngine;
using System.Collections;
public class meTouchTracker : MonoBehaviour {
	private meLevelController levelController;
	public enum SwipeDirection {
		None,
		Upward,
		Downward,
		Tap,
	}
	public float startTime;
	public Vector2 startTouchPos;
	public bool triggerSwipe = false;
	public float minSwipeDistance;
	public float maxSwipeTime;
	public SwipeDirection swipeType ;
	public InputState presentInputState ;
	
	public enum InputState {
		None,
		Jump,
		UpandDownJump,
		Fire,
		Slide
	}     
	public float lastSwipeTime;
	public bool touchedOnce = false;
	public bool JumpOnce = false;

	void Awake () {
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
	}

	/// <summary>
	/// While this is false, the next Moved or Stationary event only sets it and is otherwise
	/// ignored; the tutorial clears it in its Start.
	/// </summary>
	public bool firsttime =false;

	float direction ;
	int tapCount=0;
	void Update () {
		if (!levelController.startTheLevel) {
			return;
		}
		if(Input.touchCount>0) {
			for(int i = 0; i< Input.touchCount; i++) {
				Touch touch = Input.touches[i];
				switch (touch.phase){
				case TouchPhase.Began:
					// Only a right-half touch starts a swipe; a left-half finger leaves it alone.
					if(touch.position.x < (Screen.width/2)) break;
					swipeType = SwipeDirection.None;
					triggerSwipe = true;
					startTouchPos = touch.position;
					startTime = Time.time;
					break;
				case TouchPhase.Moved:
					if(!firsttime){
						firsttime = true;
						break;
					}
					// The direction is the sign of this frame's vertical move; Mathf.Sign returns
					// 1 for zero, so a flat move counts as upward.
					direction = Mathf.Sign(Input.GetTouch(i).deltaPosition.y );
					float perDistance = (touch.position-startTouchPos).magnitude;
					if(touch.position.x > (Screen.width/2) && startTouchPos.x > (Screen.width/2)) {
						// The distance in pixels is divided by 50, must exceed minSwipeDistance,
						// and must come within one second of touch-down; with minSwipeDistance 2
						// the finger has to travel over 100 pixels.
						if ((direction>0)  && ((perDistance/50) > minSwipeDistance) && !JumpOnce && (Time.time - startTime) < 1 ) {
							swipeType = SwipeDirection.Upward;
							presentInputState = InputState.Jump;
							JumpOnce = true;
						} else if((direction<0) && !JumpOnce && ((perDistance/50) > minSwipeDistance) && (Time.time - startTime) < 1) {
							swipeType = SwipeDirection.Downward;
							presentInputState = InputState.Slide;
							JumpOnce = true;
						}
					}
					break;
				case TouchPhase.Stationary:
					if(!firsttime){
						firsttime = true;
						break;
					}
					if ((touch.position.x < (Screen.width/2)) && !touchedOnce){
						presentInputState = InputState.Fire;
						touchedOnce = true;
					}
					// While a swipe is latched, each stationary frame starts another 0.3 second
					// wait that clears JumpOnce, so a resting finger can swipe again.
					if(JumpOnce) {
						StartCoroutine("Waittime");
					}
					break;
				case TouchPhase.Ended:
					// Each half's latches reset when a finger lifts on that half.
					if(touch.position.x < (Screen.width/2)) {
						touchedOnce = false;
					} else {
						JumpOnce = false;
						startTouchPos = Vector2.zero;
					}
					break;
				}
			}
		} else {
			touchedOnce= false;
			startTouchPos = Vector2.zero;
			tapCount =0;
		}
	}
	IEnumerator Waittime() {
		yield return new WaitForSeconds(.3f);
		JumpOnce = false;
	}
}
