using UnityEngine;

public class meFireButton : MonoBehaviour {
	meTouchTracker inputController;
	
	public enum FireButtonPosition {
		None,
		Left,
		Right
	}
	public Camera guiCamera;

	/// <summary>
	/// SecondaryFireButton stores the reference 
	/// of the indicator that will help user figure out
	/// what is the second irrelevant area in the screen which can be used 
	/// to move screens from both sides so that our hands do not mess with the UI.
	/// </summary>
	public GameObject secondaryFireButton;

	/// <summary>
	/// The arrow indicator that indicates the opposite screen.
	/// </summary>
	public GameObject arrowIndicator;

	private Transform localTransform;
	private mePlayerAnimationControl playerAnimatonController;

	public bool calledFireButtonOnce;
	[HideInInspector]	public bool touchedOnce;
	[HideInInspector]	public bool isPressed;
	private Vector3 initialScaleValue;
	private Vector3 setScaleValue;
	public FireButtonPosition presentPosition = FireButtonPosition.None;
	// Use this for initialization
	void Awake () {
		touchedOnce = false;
		isPressed = false;
		localTransform = this.transform;
		initialScaleValue = this.transform.localScale;
		setScaleValue = initialScaleValue - (initialScaleValue / 10.0f);
		calledFireButtonOnce = true;
	}

	void Start () {
		inputController = FindObjectOfType (typeof(meTouchTracker)) as meTouchTracker;
		playerAnimatonController = FindObjectOfType (typeof(mePlayerAnimationControl)) as mePlayerAnimationControl;
	}

	// Update is called once per frame
	void Update () {
#if UNITY_ANDROID
		if(Input.touchCount == 1 || Input.GetMouseButtonDown(0)) {
			Ray ray = guiCamera.ScreenPointToRay(Input.touchCount > 0 ? (Vector3)Input.touches[0].position : Input.mousePosition);
			RaycastHit hit;
			if(GetComponent<Collider>().Raycast(ray, out hit, 1000.0f)) {
				if(!touchedOnce && !isPressed) {
					if(presentPosition == FireButtonPosition.Right) {
						secondaryFireButton.SetActive(false);
						arrowIndicator.SetActive(false);
					}
					else if(presentPosition == FireButtonPosition.Left) {
						secondaryFireButton.SetActive(false);
						arrowIndicator.SetActive(false);
					}
					if(!isPressed && calledFireButtonOnce) {
						inputController.presentInputState = meTouchTracker.InputState.Fire;
					}
					PressButton ();
					touchedOnce = true;
					isPressed = true;
					calledFireButtonOnce = true;
				}
			}
		}
		else {
			inputController.presentInputState = meTouchTracker.InputState.None;
			touchedOnce = false;
			if(localTransform.localScale != initialScaleValue) {
				ReleaseButton ();
			}
			isPressed = false;
		}
#endif
	}

	void PressButton() {
		localTransform.localScale = setScaleValue;
	}

	void ReleaseButton () {
		float x = Mathf.Lerp (setScaleValue.x, initialScaleValue.x, Time.deltaTime * 100.0f);
		float y = Mathf.Lerp (setScaleValue.y, initialScaleValue.y, Time.deltaTime * 100.0f);
		float z = Mathf.Lerp (setScaleValue.z, initialScaleValue.z, Time.deltaTime * 100.0f);
		localTransform.localScale = new Vector3 (x,y,z);
	}
}
