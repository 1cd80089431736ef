/*
 * Holds the state of one level or sub-level button on a selection screen: whether it is locked or
 * was clicked, and its level data. Another script sets isLocked and calls UpdateButton and
 * PressButton. Sub-level buttons also fill their feather slots from saved progress when they
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class meLevelsButtonHandler : MonoBehaviour
{
    
    public bool isClicked;
    public bool isLocked;

    public GameObject greyOutButton;

    public List<Mesh> feathers;
    private mePlayerData playerProfileData;
    public List<GameObject> featherPoolObj;
    public GameObject lockButton;
    public bool isSubLevelButtons;
    public int levelNumber;
    public int subLevelNumber;
    private int featherPoolCounter;
    public string levelName;

    private Vector3 initialScaleValue, setScaleValue;

    void Awake()
    {
        initialScaleValue = transform.localScale;
        setScaleValue = initialScaleValue - initialScaleValue/10;

        if (GameObject.Find("PlayerData")!=null)
        {
            playerProfileData = GameObject.Find("PlayerData").GetComponent <mePlayerData> ();
        }
    }
    void Start()
    {
        if (isSubLevelButtons && playerProfileData != null)
        {
	    	// Each goal met fills the next free feather slot, in the order enemies, gems, morals;
	    	// with only gems and morals met, slots 0 and 1 get the feather mesh. The row is the
	    	// selected level from the player data, the column this button's sub-level.
	    	if(playerProfileData.playerData.playerInfo.isEnemiesFullyKilled[playerProfileData.levelNumber , subLevelNumber])
	    	{
                featherPoolObj[featherPoolCounter++].gameObject.GetComponent<MeshFilter>().mesh = feathers[0];
	    	}
	    	
	    	if(playerProfileData.playerData.playerInfo.isGemsFullyCollected[playerProfileData.levelNumber , subLevelNumber])
	    	{
                featherPoolObj[featherPoolCounter++].gameObject.GetComponent<MeshFilter>().mesh = feathers[0];
	    	}
	    	
	    	if(playerProfileData.playerData.playerInfo.isMoralsFullyCompleted[playerProfileData.levelNumber , subLevelNumber])
	    	{
                featherPoolObj[featherPoolCounter++].gameObject.GetComponent<MeshFilter>().mesh = feathers[0];
	    	}
        }
    }

    public void UpdateButton()
    {
        if (!isLocked)
        {
                // Unlocking removes the grey overlay; lock icons are only hidden on level buttons.
                greyOutButton.SetActive(false);
            
            if(!isSubLevelButtons)
            {
                lockButton.SetActive(false);
            }
        }
    }
    public void PressButton()
    {
        transform.localScale = setScaleValue;
        isClicked = true;
    }
}
