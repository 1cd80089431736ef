/*
 * Scrolls a vertical list in fixed steps. While a single touch is over this object's collider,
 * per-frame finger movement beyond minScrollDistance picks a direction. Update then moves the
 * object by amountToScroll once per detected movement. Upward moves stop at local y 24.5 and
 * downward moves at world y 3.6, and releasing all input cancels a pending step.
 */
using UnityEngine;



public class meScrollManager : MonoBehaviour
	{
		public enum SwipeDirection
		{
			None,
			Upward,		//use only these for vertical.
			Downward,
		}

	
		
		private Transform localTransform;

		public bool isScrollEnabled;
		
		private Vector3 previousPosition;
		private Vector3 delta;
			
		public float minScrollDistance;

		public float amountToScroll;
	
		public SwipeDirection swipeType;

		void Start ()
		{
			localTransform = transform;
	
			previousPosition = Vector3.zero;
		}
	

		/// <summary>
		/// Compares each Moved position with the previous Began or Moved one, so the threshold
		/// applies per frame of motion rather than to the whole swipe. Example: with a threshold of
		/// 10, a 15 px upward move in one frame sets Upward, while two 6 px moves set nothing.
		/// </summary>
		private void ScrollMotion()

		{
			if (Input.touchCount == 1) { 
				Touch touch = Input.touches [0];
				
			
				switch (touch.phase) {
				case TouchPhase.Began:            
					previousPosition = touch.position;
		
					break;
				
				case TouchPhase.Moved:
				delta = touch.position - (Vector2)previousPosition;

					if (delta.y > minScrollDistance) { 

							swipeType = SwipeDirection.Upward;
							
							isScrollEnabled = true;
						
					} else if (delta.y < -minScrollDistance) {

							swipeType = SwipeDirection.Downward;
							
							isScrollEnabled = true;
						}

					previousPosition = touch.position;

					break;
				
				case TouchPhase.Ended:  
					break;
	     	
				}
			}
		
		}


		void Update ()
		{
			
			if (Input.GetMouseButton(0) || Input.touchCount > 0) {   

				// The mouse button also starts the raycast, but ScrollMotion reads only touches,
				// so a mouse alone never sets a direction.
				Ray touchRay = Camera.main.ScreenPointToRay(Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition);
							
				RaycastHit hit;
			
				if ( GetComponent<Collider>().Raycast(touchRay, out hit, 1000) ) {
				if( hit.collider.gameObject.GetComponent<meScrollManager>() != null ) {
        ScrollMotion();
				}
			
				}

				
			} else {
				
				isScrollEnabled = false;

				}
			

				if (isScrollEnabled && swipeType == SwipeDirection.Upward ) {		
			
					if (localTransform.localPosition.y < 24.5f) {			
			localTransform.position += new Vector3(0, amountToScroll , 0);

					}
			
					// Clearing the flag limits movement to one step per detected Moved event.
					isScrollEnabled = false;

				} else if (isScrollEnabled && swipeType == SwipeDirection.Downward ) {
		
					if (localTransform.position.y > 3.6f) {
						localTransform.position += new Vector3(0, -amountToScroll , 0);
					}
					isScrollEnabled = false;
			
				}
		}
}
