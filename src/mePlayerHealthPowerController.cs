/*
 * On start, hides its own GameObject while the level is paused and, during a boss fight,
 * deactivates every object in activityHud. Awake looks up the level controller first so Start can
 * read its game state; healthComponent is not read here.
 */
using UnityEngine;
using System.Collections.Generic;

public class mePlayerHealthPowerController : MonoBehaviour {

    public mePlayerHealth healthComponent;
    public meLevelController levelController;
    public List<GameObject> activityHud;
    private void Awake()
    {
        levelController = (FindObjectOfType(typeof(meLevelController))as meLevelController);
    }
	// Use this for initialization
	void Start ()
	{
		if(levelController.presentGameState == meGameControllerBase.GameState.PauseLevel)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);		
		}
		if (levelController.presentGameState == meGameControllerBase.GameState.BossFight)
		{
			for (int i = 0; i < activityHud.Count;i++)
			{
				activityHud[i].SetActive(false);
			}		
		}	
	}
}
