/*
 * Runs the level-select screen. Start marks each of the nine child buttons unlocked from saved
 * data, records the highest unlocked index and shows a key on the next child. Update turns taps on
 * level buttons into a selection and loads the sub-level screen when the finger lifts.
 * Unlockthislevel repeats the Start scan after saving one more unlocked level. Child order must
 * match level numbers 0 to 8.
 */
using UnityEngine;
using System.Collections;

public class meMenuLevelDisplay : MonoBehaviour
{
    private mePlayerData playerProfileData;
    private meButtonAudioHandler buttonAudioHandler;

    private bool isTouched;
    public GameObject LevelUnlock;
    /// <summary>
    /// Highest unlocked level index; only the level right after it can be unlocked from this
    /// screen.
    /// </summary>
    public int maxlevelunlocked;
    public bool touched;

    void Awake()
    {
        if (GameObject.Find("PlayerData") != null)
        {
            playerProfileData = GameObject.Find("PlayerData").GetComponent<mePlayerData>();
        }

        buttonAudioHandler = FindObjectOfType(typeof(meButtonAudioHandler)) as meButtonAudioHandler;
    }
    void Start()
    {

        Debug.Log("unlocking");

        if(playerProfileData != null)
        {
                // Example: with levels 0, 1 and 2 unlocked, maxlevelunlocked ends at 2 and the key
                // appears on child 3; at 8 there is no next child, so no key is shown.
                for(int i = 0; i<9; i++)
                {
                        if (playerProfileData.playerData.playerInfo.isLevelLocked[i] == false)
                        {
                            transform.GetChild(i).GetComponent<meLevelsButtonHandler>().isLocked = false;
                            transform.GetChild(i).GetComponent<meLevelsButtonHandler>().UpdateButton();
                            if (maxlevelunlocked < i)
                            {
                                maxlevelunlocked = i;
                            }
                        }
                }
            
            if (maxlevelunlocked < 8)
            {
                transform.GetChild(maxlevelunlocked + 1).GetComponent<meLevelFullyCompletedHandler>().KeytoUnlock.SetActive(true);
            }

        }

        // Starting as touched means a finger still down from the previous screen must lift before
        // any button reacts.
        isTouched = true;
    }
    
    void Update()
    {
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            // Every touch is ray-cast against all colliders; the first unlocked button hit sets
            // isTouched, which blocks further presses until all fingers lift.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 1000))
                {
                    if (!isTouched)
                    {
                        if (hit.collider.gameObject.GetComponent<meLevelsButtonHandler>() != null)
                        {
                            // The selection is stored even when the level turns out to be locked.
                            playerProfileData.presentLevelSelected = hit.collider.gameObject.GetComponent<meLevelsButtonHandler>().levelName;
                            playerProfileData.levelNumber = hit.collider.gameObject.GetComponent<meLevelsButtonHandler>().levelNumber;

                            if (playerProfileData.playerData.playerInfo.isLevelLocked[playerProfileData.levelNumber] == false)
                            {
                                buttonAudioHandler.PlayButtonSound();
                                hit.collider.gameObject.GetComponent<meLevelsButtonHandler>().PressButton();
                                isTouched = true;
                                touched = true;
                            }
                            else
                            {
                                // Of the locked levels, only the next one opens the unlock
                                // message.
                                if(playerProfileData.levelNumber == maxlevelunlocked+1)
                                {
                                    buttonAudioHandler.PlayButtonSound();
                                    LevelUnlock.GetComponent<KeyandLocks>().EnableMsgScreen(playerProfileData.levelNumber);
                                }
                            }
                        }
                    }
                   
                }
            }
           
        }
        else
        {
            // The sub-level screen is loaded on release, after a press has been recorded, not at
            // the moment of the press.
            isTouched = false;
            if (touched)
            {
                Application.LoadLevel("SubLevelScreen");
                touched = false;
            }
        }
    }

    IEnumerator WaitforRelease()
    {
        while(isTouched)
        {
            yield return new WaitForSeconds(0.3f);
        }
        Application.LoadLevel("SubLevelScreen");

        yield return null;
    }

    public void Unlockthislevel(int levelNumber)
    {
        // Always unlocks maxlevelunlocked + 1, whatever levelNumber is, and saves at once.
        playerProfileData.playerData.playerInfo.isLevelLocked[maxlevelunlocked + 1] = false;
        playerProfileData.playerData.Save();
        transform.GetChild(maxlevelunlocked + 1).GetComponent<meLevelFullyCompletedHandler>().KeytoUnlock.SetActive(false);
        // Reset to 0 and rebuilt from the saved flags. With max 3, level 4 is unlocked and its key
        // hidden, the scan returns 4, and the key moves to child 5.
        maxlevelunlocked = 0;
        if (playerProfileData != null)
        {
            for (int i = 0; i < 9; i++)
            {
                if (playerProfileData.playerData.playerInfo.isLevelLocked[i] == false)
                {
                    transform.GetChild(i).GetComponent<meLevelsButtonHandler>().isLocked = false;
                    transform.GetChild(i).GetComponent<meLevelsButtonHandler>().UpdateButton();
                    if (maxlevelunlocked < i)
                    {
                        maxlevelunlocked = i;
                    }
                }
            }
            Debug.Log(maxlevelunlocked);
            if (maxlevelunlocked < 8)
            {
                transform.GetChild(maxlevelunlocked + 1).GetComponent<meLevelFullyCompletedHandler>().KeytoUnlock.SetActive(true);
            }

        }
        
    }
}
