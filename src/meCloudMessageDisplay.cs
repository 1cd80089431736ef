/*
 * Sets this object's TextMesh every LateUpdate to a message about saved progress. Once the
 * PlayerData object has been found and mePlayerData reports the comparison done, it compares the
 * static cloud and local level counts and asks which copy to override. Before that it shows why it
 * is waiting, checking sign-in before network reachability.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

public class meCloudMessageDisplay : MonoBehaviour {
    mePlayerData        playerProfileData;

    void Awake() {
        // The PlayerData object is looked up only here, so if it appears later this display keeps
        // showing the waiting messages.
        if (GameObject.Find("PlayerData") != null) {
            playerProfileData           = GameObject.Find("PlayerData").GetComponent<mePlayerData>();
        }
    }

    void LateUpdate() {
        if (playerProfileData != null && mePlayerData.comparisonCheckForDataCompleted ) {
            {
                // 12 levels in the cloud against 9 local ones asks to override the local data.
                if (mePlayerData.numberOfLevelsCompletedinCloudData > mePlayerData.numberofLevelsCompletedinLocalData) {
                    GetComponent<TextMesh>().text               =   "More levels crossed in\ncloud data.\n\n    Override local data?";
                }
                else if(mePlayerData.numberOfLevelsCompletedinCloudData < mePlayerData.numberofLevelsCompletedinLocalData) {
                    GetComponent<TextMesh>().text               =   "More levels crossed in\nlocal data.\n\n     Override cloud data?";
                }
                else if (mePlayerData.numberOfLevelsCompletedinCloudData == mePlayerData.numberofLevelsCompletedinLocalData) {
                    GetComponent<TextMesh>().text               =   "No conflict detected in data.";
                }
                else {
                    GetComponent<TextMesh>().text               =   "  Failed connecting to cloud.";
                }
            }
        }
        else {
            if (!Social.localUser.authenticated) {
                GetComponent<TextMesh>().text                   =   "Not logged into Google\nService";
            }
            else if(Application.internetReachability == NetworkReachability.NotReachable) {
                GetComponent<TextMesh>().text                   =   "Please check your internet";
            }
            else { 
                GetComponent<TextMesh>().text                   =   "  Processing...";
            }

        }
    }
}
