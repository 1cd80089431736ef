/*
 * Runs the boss end scene. Awake hides the game layers, and Start shows a scaled copy of obj at
 * bossSpawnPoint. After three seconds a fade is requested, and Update hands control back to the
 * game: it shows the ad once, disables this object and re-enables the layers and the loading
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meBossEndSceneSpawnController : MonoBehaviour {

    //-----------Variables
    public Transform bossSpawnPoint;


    private meLevelController levelController;

    public GameObject obj;
    public List<GameObject> gameLayers;
    public GameObject bossIntroEndLoadingScreen;

    private bool triggerLoadingScreen;

    private bool changeOnce;
    public float scaleBoss;
    private void Awake()
    {
        levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;

        // Hide game layers from game screen till the boss end scene complete
        for (int i = 0;i< gameLayers.Count;i++)
        {
            gameLayers[i].SetActive(false);
        }
    }

    void Start () {

        GameObject bossObj = Instantiate(obj);
        bossObj.SetActive(true);
        Vector3 scale = bossObj.transform.localScale;

        // Scales all axes evenly; for example, a scaleBoss of 2 doubles each axis of the prefab's
        // own scale.
        bossObj.transform.localScale = new Vector3(scale.x*scaleBoss, scale.y * scaleBoss, scale.z * scaleBoss) ;
        bossObj.transform.position = bossSpawnPoint.position;
        // The copy is parented here, so disabling this object later hides the boss too.
        bossObj.transform.parent = transform;
        bossObj.transform.rotation = new Quaternion(0, 180, 0, 0);

        StartCoroutine(FadeInOutScene());
    }


    IEnumerator FadeInOutScene()
    {

        yield return new WaitForSeconds(3f);

        meFadingController.SetFadingInVar(false);

        triggerLoadingScreen = true;
    }
	void Update () {

        if (triggerLoadingScreen)
        {
            if (!changeOnce)
            {
                changeOnce = true;
                levelController.ShowAdLevelFour();
            }
            // SetActive(false) doesn't end the current call, so the loop and loading screen below
            // still run this frame; after that, Update is no longer called.
            gameObject.SetActive(false);

            for (int i = 0; i < gameLayers.Count; i++)
            {
                gameLayers[i].SetActive(true);
            }

            bossIntroEndLoadingScreen.SetActive(true);

        }
        
	}
}
