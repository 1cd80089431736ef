/*
 * Sets a TextMesh once at start to a boss name, a level label or both. The text is built from the
 * saved player level, the level controller's sub-level or the loading controller's pending
 * numbers. If no object named PlayerData exists, the text is left unchanged.
 */
using UnityEngine;



public class meSubLevelBossTextDisplay : MonoBehaviour
{

	public enum TextType
	{
		None,
		BossName,
		LevelNumber,
		SubLevelNumber,
		LoadingScreen,
		Number,
	}
	
	private mePlayerData playerProfileData;

	private meLevelController levelController;
	
	public TextMesh mesh;
	
	/// <summary>
	/// Indexed directly by levelNumber, so that value must be 0 to 8.
	/// </summary>
	private string[] bossNames = {"Pootna", "Trinavarta", "Bakasur", "Aghasur", "Dhenuka",
		"Kaliya", "Kuvalyapida", "Chanoor", "Kansa"};
	
	private string bossName;
	
	public TextType presentType;
	
	private void Awake() {
		
		if (GameObject.Find("PlayerData") != null) {
			playerProfileData = GameObject.Find("PlayerData").GetComponent<mePlayerData>();	
		}
		
		levelController = (meLevelController)FindObjectOfType(typeof(meLevelController));
			
	}
	
	void Start ()
	{
		if (playerProfileData != null) {
			
			if (presentType == TextType.BossName) {
			
					bossName = bossNames[playerProfileData.levelNumber];
					mesh.text = bossName; 

			} else if ( presentType == TextType.LevelNumber) {
				
					// Levels display 1-based: levelNumber 2 shows "Level 3".
					mesh.text = "Level " + (playerProfileData.levelNumber + 1).ToString();
				
				} else if ( presentType == TextType.SubLevelNumber) {
					
					// The sub-level enum already starts at 1, so no offset is added: levelNumber 0
					// with SubLevelTwo gives "Level 1.2". The loading variant below adds 1 to the
					// pending numbers instead.
					mesh.text = "Level " + (playerProfileData.levelNumber + 1).ToString() + "." +
							((int)levelController.presentSubLevel).ToString();
					
				}  else if ( presentType == TextType.LoadingScreen) {

					// The name comes from the player's saved level, but the number comes from the
					// pending load.
					mesh.text = bossNames[playerProfileData.levelNumber] +  " "
							+ (meLoadingController.levelNumberTobeLoaded + 1).ToString() + "." +
							(meLoadingController.subLevelNumberTobeLoaded + 1).ToString();
					
				}  else if ( presentType == TextType.Number) {
					
					mesh.text = bossNames[playerProfileData.levelNumber] + "  "+ 
							
					(playerProfileData.levelNumber + 1).ToString() + "." + ((int)levelController.presentSubLevel).ToString();
					
				}
			
		}
	}
}
