/*
 * Watches the first meBossBaseController found in the scene. Once its health is zero or less, it
 * sets the level to EndLevel and raises triggerBossDeathScene, which nothing here clears.
 */
using UnityEngine;

public class meBossSceneController : MonoBehaviour {

    private meLevelController levelController;

    public meBossBaseController bossController;

    public bool triggerBossDeathScene;

    void Awake()
    {
        levelController = GameObject.Find("LevelController").GetComponent<meLevelController>();
        // Replaces any bossController assigned in the inspector.
        bossController = FindObjectOfType(typeof(meBossBaseController)) as meBossBaseController;
     

    }

    void Update()
    {
        if(bossController != null)
        {
            // Logs the boss's health every frame while a boss exists.
            Debug.Log(bossController.health);

            if (bossController.health <= 0)
            {
                levelController.presentGameState = meGameControllerBase.GameState.EndLevel;
                triggerBossDeathScene = true;
            }



        }
    }
}
