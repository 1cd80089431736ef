/*
 * Shrinks a button to nine tenths of its size while a touch ray hits its own collider, and
 * restores it when no touch hits it or every finger lifts. Update runs the press pass over all
 * touches, then Relesebtn as a release pass; ReleaseButton resets the scale and both flags.
 * isTouched latches, so a held finger presses only once.
 */
using UnityEngine;
public class meButtonHandler : MonoBehaviour {
	public Camera buttonCam;
	public bool isClicked = false;
	public bool isTouched = false;
	private Vector3 initialScaleValue;
	private Vector3 setScaleValue ;
	public bool Disablebuttons = false;

	public TypeOfOptionButton presentOption = TypeOfOptionButton.None;
	public enum TypeOfOptionButton {
		None,
		Music,
		SFX,
		Credit,
		Facebook,
		Twitter,
		Rate,
		LeaderBoard,
		Achievement,
		Pritedor
	}
	void Awake () {
		initialScaleValue = transform.localScale;
		// The pressed scale is the rest scale less a tenth, e.g. (2,2,2) becomes (1.8,1.8,1.8).
		setScaleValue = initialScaleValue - (initialScaleValue/ 10f);
	}
	void Start () {
		Input.multiTouchEnabled = true;
	}

	void Update () {
		if((Input.touchCount>0) || Input.GetMouseButton(0)){
			for(int i = 0; i< Input.touchCount; i++) {
				Ray ray ;
				if(buttonCam != null) {
					ray = buttonCam.ScreenPointToRay(Input.touches[i].position);
				} else {
					ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
				}
				RaycastHit hit;
				// Only this object's collider is tested, up to 1000 units, and the !isTouched
				// latch keeps a held finger from pressing again each frame.
				if (GetComponent<Collider>().Raycast(ray, out hit, 1000) && !isTouched) {
					if (hit.collider.gameObject.GetComponent<meButtonHandler>()!= null) {
						if (!isClicked){
							PressButton();							
						}
					}
					isTouched = true;
				}
			}			
		   Relesebtn();
		} else {
			ReleaseButton();
			isTouched = false;	
		}
	}
	void Relesebtn() {
		for(int i = 0; i<Input.touchCount; i++) {
			Ray ray;
			if(buttonCam != null) {
				ray = buttonCam.ScreenPointToRay(Input.touches[i].position);
			} else {
				ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
			}
			RaycastHit hit;
			if (GetComponent<Collider>().Raycast(ray, out hit, 1000)) {
				return;
			}
		}
		ReleaseButton();
	}
	/// <summary>
	/// Update calls this before it sets isTouched, so from Update it returns false.
	/// </summary>
	public bool PressButton() {
		isClicked = true;
		transform.localScale = setScaleValue;
		if(isTouched) {
			return true;
		} else {
			return false;
		}
	}
	public void  ReleaseButton() {
		transform.localScale = initialScaleValue;
		isTouched = false;
		isClicked =	false;
	}
}
