using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class is responsible for loading and unloading of different required game layers.
/// All game objects should be added in this, to be hided before the start of actual scene.
/// </summary>


public class meGameLayerController : MonoBehaviour {

	private GameObject loadingScreenObject;
	public List<GameObject> gameLayers = new List<GameObject>();

	// Use this for initialization
	void Awake () 
	{
		// Layers stay hidden until the loading screen's continue button is clicked.
		if (meLoadingScreen.isTransitionFromLoadingScreen) {
			for(int i=0; i<gameLayers.Count; i++)
			{
				gameLayers[i].SetActive(false);
			}

		}
	}//End of Awake


	// Use this for initialization
	void Start () {

		loadingScreenObject = GameObject.Find("LoadingController");
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (meLoadingScreen.isTransitionFromLoadingScreen && loadingScreenObject != null) {

			if (loadingScreenObject.GetComponent<meLoadingScreen>().continueButton.GetComponent<meButtonHandler>().isClicked ) {
				// Clearing the transition flag makes this reveal happen only once.
				Object.DestroyObject (loadingScreenObject);
				for(int i=0; i<gameLayers.Count; i++)
				{
					gameLayers[i].SetActive(true);
				}
				meLoadingScreen.isTransitionFromLoadingScreen = false;
			
			}//end if
			// The click flag is reset every frame, so only a click in the current frame counts.
			loadingScreenObject.GetComponent<meLoadingScreen>().continueButton.GetComponent<meButtonHandler>().isClicked = false;
		}
	}//End of LateUpdate
}
