/*
 * Turns a trigger volume into the level exit: only a collider whose object carries a player
 * controller ends the level, and that player object is then deactivated.
 */
using UnityEngine;

public class meEndOfLevelTrigger : MonoBehaviour
	{

		private meLevelController levelController;

		void Start ()
		{
			levelController= GameObject.Find("LevelController").GetComponent<meLevelController>();
		}


		void OnTriggerEnter (Collider collider)
		{
			mePlayerController player = collider.gameObject.GetComponent<mePlayerController>();
		
			if(player != null) {
				
				levelController.presentGameState = meGameControllerBase.GameState.EndLevel;

				collider.gameObject.SetActive(false);

			}
		
		}
	}
