/*
 * Turns on loading-screen tips for any target but the main menu: one from each of two rotating
 * groups, plus the level's moral tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class meLoadingScreenTutorialController : MonoBehaviour
{
    public List<GameObject> groupOneTutorial;
    public List<GameObject> groupTwoTutorial;
    public List<GameObject> groupMoralTutorial;

    static int indexGrpOneTip = 0;
    static int indexGrpTwpTip = 0;
	void Start ()
	{
        if (meLoadingController.levelTobeLoaded != "MainMenu")
        {
            if (meLoadingController.subLevelNumberTobeLoaded != 3)
            {
                groupOneTutorial[indexGrpOneTip++].SetActive(true);
                groupTwoTutorial[indexGrpTwpTip++].SetActive(true);
            }
            groupMoralTutorial[meLoadingController.levelNumberTobeLoaded].SetActive(true);
            if (meLoadingController.subLevelNumberTobeLoaded == 3)
            {
                // At sub-level 3 the moral tip is the only one shown, at a fixed position.
                groupMoralTutorial[meLoadingController.levelNumberTobeLoaded].transform.localPosition = new Vector3(0, 0.5f, -0.3f);
            }
            // The static counters outlive scene loads, so the tips alternate 0, 1, 0 across loads;
            // sub-level 3 leaves the counters unchanged.
            if (indexGrpOneTip == 2)
            {
                indexGrpOneTip = 0;
            }
            if (indexGrpTwpTip == 2)
            {
                indexGrpTwpTip = 0;
            }
        }
	}
}
