/*
 * Each frame, shows this object's renderer and activates all of its children only while its world
 * y lies strictly between lowerBoundY and upperBoundY. Otherwise it hides the renderer and
 * deactivates every child. A Renderer on this object is required.
 */
using UnityEngine;



public class meScrollListController : MonoBehaviour
	{
		private Transform localTransform;
		public float upperBoundY;
		public float lowerBoundY;

		void Start ()
		{
	
			localTransform = transform;
		}
	
		void Update ()
		{
			if (localTransform.position.y > lowerBoundY) {
				if (localTransform.position.y < upperBoundY) {
					GetComponent<Renderer>().enabled = true;
			
					for (int i=0; i < transform.GetChildCount(); i++) {
						transform.GetChild(i).gameObject.SetActive(true);
					}
				} else {
					GetComponent<Renderer>().enabled = false;
			
					for (int i=0; i < transform.GetChildCount(); i++) {
						transform.GetChild(i).gameObject.SetActive(false);
					}
				}
			} else {
				GetComponent<Renderer>().enabled = false;
			
				for (int i=0; i < transform.GetChildCount(); i++) {
					transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}
