/*
 * Holds nine story and objective texts for each of three screens, indexed by level number, and
 * shows one of them in this object's TextMesh at start. Awake fills all three lists and chooses
 * between two loading-screen sets by the current or pending sub-level. Start picks the list by
 * presentDescription and the entry by the player's levelNumber. Nothing is shown when no
 * PlayerData object exists, when presentDescription is None, or, for the loading screen, when
 * subLevelNumberTobeLoaded is -1.
 */
using System.Collections.Generic;
using UnityEngine;



public class meTextDescriptionController : MonoBehaviour
{
	
	/// <summary>
	/// Found by name in Awake; stays null if the scene has no PlayerData object.
	/// </summary>
	private mePlayerData playerProfileData;
	
	public enum TypeOfDescription
	{
		None,
		Sublevel,
		Loading,
		BossEnd,
	}
	
	
	/// <summary>
	/// Chosen in the Inspector; selects which list Start reads.
	/// </summary>
	public TypeOfDescription presentDescription;
	
	/// <summary>
	/// The 9 sets capacity only. Awake writes by index, which needs each list to already hold at
	/// least nine entries, as serialized Inspector data would provide.
	/// </summary>
	public List<string> subLevelScreenDescriptions = new List<string>(9);
	public List<string> loadingScreenDescriptions = new List<string>(9);
	public List<string> bossEndScreenDescriptions = new List<string>(9);
	
	/// <summary>
	/// Runs before Start, so the lists are filled before one is displayed. The loading choice reads
	/// static loading-controller state, which must already be set when this object wakes.
	/// </summary>
	private void Awake() {
		
		if (GameObject.Find("PlayerData") != null) {
			playerProfileData = GameObject.Find("PlayerData").GetComponent<mePlayerData>();	
		}
		
		// Entries follow the same boss order as bossNames in the boss text display: index k
		// describes the level whose boss is bossNames[k]. Lines are broken by hand with \n because
		// a TextMesh does not wrap text.
		subLevelScreenDescriptions [0] = "Pootna the Asuri, deceitfully kills small children,\n" +
						"often by poisoning them. She attempted to do\n" +
						"the same with little Krishna.";
		
		subLevelScreenDescriptions [1] = "The village of Gokul was often attacked by a\n" +
						"killer tornado named Trinavrata. This time\n" +
						"around little Krishna was his target.";
		
		subLevelScreenDescriptions [2] = "Kansa wanted to kill little Krishna at any cost.\n" +
						"So he started sending one asur after another.\n" +
						"One of them was Stork asura Bakasura.";
		
		subLevelScreenDescriptions [3] =  "Agitated by Kansa's onslaught, villagers decided\n" +
						"to shift to forest of Vrindavan. But Kansa sent\n" +
						"snake asura, Aghasura this time around to kill\n" +
						"little Krishna.";
		
		subLevelScreenDescriptions [4] = "The next asura sent by Kansa was a colossal\n" +
						"donkey called Dhenuka, to kill little Krishna.";
		
		subLevelScreenDescriptions [5] = "The river Yamuna was polluted by poison of the\n" +
						"venemous serpent Kaliya. Little Krishna had to\n" + 
						"defeat Kaliya and restore the purity of the river\n" +
						"Yamuna.";
		
		subLevelScreenDescriptions [6] = "Unable to kill Krishna from far off, Kansa\n" +
						"invited him to his kingdom of Mathura. He\n" +
						"planned to get little Krishna killed by the\n" +
						"drunk elephant, Kuvalyapida.";
		
		subLevelScreenDescriptions [7] = "Krishna asks Kansa to release his parents and\n" +
						"return the kingdom to Ugrasena. Instead, Kansa\n" +
						"challenges Krishna to defeat Chanoor, the most\n" +
						"powerful wrestler.";
		
		// Last entry, index 8, used when levelNumber is 8.
		subLevelScreenDescriptions [8] = "Finally when Krishna defeats all the Asuras sent\n" +
						"by King Kansa, Kansa decided to kill little\n" +
						"Krishna himself by inviting him to a fight.";

		
		// Without player data, the last branch fills the loading list with the short objective
		// texts, so Awake never leaves it unset.
		if (playerProfileData != null) {
			
			// Sub-level 3, taken from either saved progress or the pending load, selects the
			// longer texts that end by naming the boss to defeat; any other value uses the short
			// objective texts.
			if (playerProfileData.subLevelNumber == 3 
					|| meLoadingController.subLevelNumberTobeLoaded == 3) { 
			
			// Each long entry explains why the level's task matters and then states the task and
			// the boss.
			loadingScreenDescriptions [0]=  "Makhhan is best for children's health. Kansa\n" +
						"had tried to take it away, which Krishna\n" +
						"opposed. Shoot Makkhan pots and distribute \n" +
						"to friends and defeat Pootna.\n";
			
			loadingScreenDescriptions [1] = "Vegetation  is  vital  for  the  survial  of  all\n" +
						"creatures in Gokul Village. Kill the enemies\n" +
						"who are cutting the trees to kill Trinavartha\n" +
						"and save Gokul's vegetation.\n";

			loadingScreenDescriptions [2] = "Krishna loved all the creatures including\n" +
						"birds. He emphasized that they remain free\n" +
						"and in their natural habitat. Free birds\n" +
						"from the cage to kill Bakasur.";

			loadingScreenDescriptions [3] = "Snakes often symbolize vices. Krishna is the\n" +
						"icon  saving  children  from  the  vices  and\n" +
						"leading  them  towards  virtues. Free  child\n" +
						"from  poisonous  snake's  trap  and  defeat\n" +
						"Aghasur.";

			loadingScreenDescriptions [4] = "Forests  are  vital  for  rains. Krishna  always\n" +
						"ensured that forests like Vrindavan remain\n" +
						"naturally enriched. Shoot the pot of water and\n" +
						"plant flowers to defeat Dhenuka.\n\n";
			
			loadingScreenDescriptions [5] = "A  clean  river is  vital  for  survival of all the\n" +
						"creatures. Shoot  fish  pot in  water to  free\n" +
						"Yamuna from poisonous effect, make it clean\n" +
						"and drinkable and defeat Kaliya.\n";

			loadingScreenDescriptions [6] = "Cow is the foundation of Indian culture. Our\n" +
						"mother feeds us for an  entire year, but cow\n" +
						"feeds us the  whole  life. Save  cows  from\n" +
						"enemies to defeat Mad Elephant\n ";
			
			loadingScreenDescriptions [7] = "Farming and Farmers are foundation of any\n" + 
						"nation. Hence, protecting them is like securing\n" +
						"our food. Free farmers from the guard to\n" +
						"defeat Mighty Chanoor.\n";

			loadingScreenDescriptions [8] = "Children are future of any nation. They need\n" +
						"to be protected from the faulty education \n" +
						"system and maligned culture. Children are all\n" +
						"Krishna-the divine. Shoot the enemy and \n" +
						"save the children to defeat King Kansa.\n";
			
			
			} else {
				
					// Short texts that describe the single rescue objective of each level, in the
					// same index order.
					loadingScreenDescriptions [0] = "Pots filled with makkhan is hanging\n" +
						"over the hungry child. Krishna needs\n" +
						"to shoot the pot to provide the boy\n" + 
						"with the delicious makkhan.";
		
					loadingScreenDescriptions [1] = "Trees are being felled by the enemy in\n" +
						"the village of Gokul. Enemy is cutting\n" +
						"precious trees of Gokul village.\n" +
						"Krishna needs to shoot the enemy to\n" +
						"protect Gokul's trees.";

					loadingScreenDescriptions [2] = "Innocent birds are caged. Krishna\n" +
						"needs to shoot the cage to free the\n" +
						"birds";

					loadingScreenDescriptions [3] = "The child is trapped in poisonous\n" +
						"snake's tail. Krishna needs to shoot\n" +
						"the snake to save the child.\n";

					loadingScreenDescriptions [4] = "A pot of water is hanging. Krishna\n" +
						"needs to shoot the pot to water the soil,\n" +
						"plants and flowers.\n";
			
					loadingScreenDescriptions [5] = "A fish pot is hanging over the polluted \n" +
						"Yamuna river. Krishna needs to shoot\n" +
						"the pot to release the fish into the\n" + 
						"river to clean the water.";
			
					loadingScreenDescriptions [6] = "A cow is being dragged to be\n" + 
						" butchered by the enemy. Krishna\n" +
						"needs to shoot the enemy to save the\n" +
						"cow.";
			
					loadingScreenDescriptions [7] = "Innocent farmers are imprisoned by\n" +
						"the guard. Krishna needs to shoot the\n" +
						"guard to free the farmers.\n";

					loadingScreenDescriptions [8] = "The enemy is taking away the child\n" +
						"from his parents to enslave him.\n" +
						"Krishna needs to shoot the enemy to\n" +
						"protect the child.";
			}
		
		} else {

					// Duplicates the short set above word for word; changing one without the other
					// makes the shown text depend on whether PlayerData exists.
					loadingScreenDescriptions [0] = "Pots filled with makkhan is hanging\n" +
						"over the hungry child. Krishna needs\n" +
						"to shoot the pot to provide the boy\n" + 
						"with the delicious makkhan.";
		
					loadingScreenDescriptions [1] = "Trees are being felled by the enemy in\n" +
						"the village of Gokul. Enemy is cutting\n" +
						"precious trees of Gokul village.\n" +
						"Krishna needs to shoot the enemy to\n" +
						"protect Gokul's trees.";

					loadingScreenDescriptions [2] = "Innocent birds are caged. Krishna\n" +
						"needs to shoot the cage to free the\n" +
						"birds";

					loadingScreenDescriptions [3] = "The child is trapped in poisonous\n" +
						"snake's tail. Krishna needs to shoot\n" +
						"the snake to save the child.\n";

					loadingScreenDescriptions [4] = "A pot of water is hanging. Krishna\n" +
						"needs to shoot the pot to water the soil,\n" +
						"plants and flowers.\n";
			
					loadingScreenDescriptions [5] = "A fish pot is hanging over the polluted \n" +
						"Yamuna river. Krishna needs to shoot\n" +
						"the pot to release the fish into the\n" + 
						"river to clean the water.";
			
					loadingScreenDescriptions [6] = "A cow is being dragged to be\n" + 
						" butchered by the enemy. Krishna\n" +
						"needs to shoot the enemy to save the\n" +
						"cow.";
			
					loadingScreenDescriptions [7] = "Innocent farmers are imprisoned by\n" +
						"the guard. Krishna needs to shoot the\n" +
						"guard to free the farmers.\n";

					loadingScreenDescriptions [8] = "The enemy is taking away the child\n" +
						"from his parents to enslave him.\n" +
						"Krishna needs to shoot the enemy to\n" +
						"protect the child.";
		}
	
		
	// Shown after a boss is beaten; filled whether or not player data exists.
	bossEndScreenDescriptions [0] = "With the death of Pootna, Kansa was\n" +
					"ensured of the existence of his enemy\n" +
					"in Gokul. Hence, he sent the next Asur\n" +
					"to kill Krishna.\n";
		
	bossEndScreenDescriptions [1] = "Trinavrata was defeated and killed by\n" +
					"Krishna. By now Kansa knew it was\n" +
					"not easy to kill Krishna. Hence, he sent\n" +
					"the next Asur with different abilities.\n";
		
	bossEndScreenDescriptions [2] = "Krishna knew Kansa was set to harm the\n" +
					"people of Gokul, and hence moved to the\n" +
					" forest of Vrindavan. With Bakasur's\n" +
					"death, Kansa sent a stronger Asur who\n" +
					"could surprise Krishna in the forest.\n";
		
	bossEndScreenDescriptions [3] ="Aghasur could not perform any better\n" +
					"than the one's before. As such could not\n" +
					"give anything better to Kansa.And now\n" +
					"Kansa decided to uproot Krishna's\n" +
					"foothold from Vrindavan.";

	bossEndScreenDescriptions [4] ="After Dhenukasur, Krishna decided to free\n" +
					"the people of Vrindavan from the last\n" +
					"problem they faced.";
		
	bossEndScreenDescriptions [5]	="The time had come for Krishna to reach\n" +
					"out to Kansa and defeat him in his\n" +
					"Kingdom. But Kansa was all set to\n" +
					"surprise Krishna with new Challenges.\n";
	
	bossEndScreenDescriptions [6]	="Krishna defeated his first obstacle,\n" +
					"Kuvalyapida, in Mathura. He now moved\n" +
					"even closer to Kansa by landing into his\n" +
					"'Akhada'.";

	bossEndScreenDescriptions [7]	="After defeating the last enemy sent by\n" +
					"King Kansa, Krishna entered Kansa's\n" +
					"fort and decided to fight Kansa directly\n";

	bossEndScreenDescriptions [8]	="After killing Kansa, Krishna at first went\n" +
					"to prison and released his parents. Finally,\n" +
					"he made Kansa's father, Ugrasena, the king\n" +
					"of Mathura.\n";
		
		
		
	}
	
	/// <summary>
	/// Each display helper looks up the TextMesh on this object on every call and indexes with
	/// levelNumber, which must be 0 to 8 and within the list's count.
	/// </summary>
	private void DisplaySubLevelText(int levelNumber) {
		
		GetComponent<TextMesh>().text = subLevelScreenDescriptions[levelNumber];	
	}
	
	private void DisplayLoadingText(int levelNumber) {
		
		GetComponent<TextMesh>().text = loadingScreenDescriptions[levelNumber];	
	}
	
	private void DispplayBossText(int levelNumber) {
		
		GetComponent<TextMesh>().text = bossEndScreenDescriptions[levelNumber];	
	}
	
	void Start ()
	{
		

		// A presentDescription of None matches no case and leaves the text unchanged.
		switch(presentDescription)  {

			case TypeOfDescription.Sublevel:
				
				if (playerProfileData != null) {
				DisplaySubLevelText(playerProfileData.levelNumber);
				
				}
			break;
			
			case TypeOfDescription.Loading:
				
				// The -1 check skips the loading text even when player data is present.
				if (playerProfileData != null && meLoadingController.subLevelNumberTobeLoaded != -1) {					
					// Indexed by the saved levelNumber, not the pending level, even though the set
					// was chosen using the pending sub-level.
					DisplayLoadingText(playerProfileData.levelNumber);
				
				}

			break;
			
			
			case TypeOfDescription.BossEnd:
				
				if (playerProfileData != null) {
					
					// Uses the saved level, so the text describes the boss of the level just
					// played.
					DispplayBossText(playerProfileData.levelNumber);
					
				}
			break;
			
		}
		

	}
}
