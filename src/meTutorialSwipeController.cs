/*
 * Animates a tutorial hint only in tutorial mode: by presentTouchType it slides the object up or
 * down or grows it, and snaps it back to its start once past the limit, so the motion loops.
 */
using UnityEngine;

public class meTutorialSwipeController : MonoBehaviour {

	public enum TouchType {
		None,
		SwipeUp,
		SwipeDown,
		Tap
	}
	private Transform localTransform;
	private meLevelController levelController;
	public TouchType presentTouchType = TouchType.None;
	private Vector3 startPosition;
	
	private Vector3 startScale;
	
	// Use this for initialization
	void Start () {
		localTransform = this.transform;
		startPosition = this.transform.position;
		startScale = this.transform.localScale;
		levelController = FindObjectOfType (typeof(meLevelController)) as meLevelController;
	}

	void SwipeUp () {
		if(startPosition.y + 16f > localTransform.position.y) {
			// The step uses Time.maximumDeltaTime rather than the frame time, so every frame moves
			// the same distance; 16 units are covered in about 16 / (0.7 × maximumDeltaTime)
			// frames.
			localTransform.position += new Vector3(0f , Time.maximumDeltaTime * .7f, 0f);
		}
		else {
			localTransform.position = startPosition;
		}
	}

	void SwipeDown () {
		if(startPosition.y - 16f < localTransform.position.y) {
			localTransform.position -= new Vector3(0f, Time.maximumDeltaTime * .7f, 0f);
		}
		else {
			localTransform.position = startPosition;
		}
	}

	void Tap () {
		// Only the x scale is checked against start + 0.1, though all three axes grow equally.
		if(startScale.x + .1f > localTransform.localScale.x) {
			localTransform.localScale += new Vector3(Time.maximumDeltaTime * .08f, Time.maximumDeltaTime * .08f, Time.maximumDeltaTime * .08f);
		}
		else {
			localTransform.localScale = startScale;
		}
	}
	// Update is called once per frame
	void LateUpdate () {
		if(levelController.presentGameState == meGameControllerBase.GameState.TutorialMode) {
			TutorialSwipeController();
		}
	}

	public void TutorialSwipeController () {
		switch(presentTouchType) {
		case TouchType.SwipeUp :
			SwipeUp();
			break;
		case TouchType.SwipeDown :
			SwipeDown();
			break;
		case TouchType.Tap :
			Tap();
			break;
		}
	}
}
