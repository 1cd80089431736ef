/*
 * Holds the level, sub-level and game-state enums plus the current counts, targets and completion
 * flag that other scripts read and write through the level controller.
 */
using UnityEngine;



public	class meGameControllerBase : MonoBehaviour
	{
		
		/// <summary>
		/// None comes after the nine named levels, so the named levels cast to 0 through 8 and None
		/// casts to 9.
		/// </summary>
		public enum GameLevels	{ 
										PoisonousPootna,
										StormyTrinavarta,
										StorkyBakasur,
										MightySerpantAghasur,
										DhenukatheDonkey,
										SerpantKingKaaliya,
										TheMadElephant,
										TheWrestlerFight,
										EndofKingKaans,
										None,
										Level_00,		
									}
	

		
		public enum GameState {

										None,
										StartLevel,
										PauseLevel,
										TransitionToBossFight,
										BossFight,
										Restart,
										StopLevel,
										ReadyToStartLevel,
										TutorialMode,
										EndLevel,
										
								} 
		
		/// <summary>
		/// None is 0, so SubLevelOne to SubLevelFour cast to 1 to 4, and the boss text display
		/// prints that cast directly as the sub-level number.
		/// </summary>
		public enum SubLevels	{ 
			
										None,
										SubLevelOne,
										SubLevelTwo,
										SubLevelThree, 
										SubLevelFour,
										
								} 


			public SubLevels	presentSubLevel;

			public GameLevels	presentLevel	= GameLevels.None;

			public GameState	presentGameState;

			public
			
			int numberOfEnemiesKilled { get; set; }
			
			public int numberOfMakhanCollected { get; set; }
			
			public int numberOfGemsCollected { get; set; }

			public int numberOfMoralCompleted { get; set; }

			public
			int totalScore { get; set; }
			
			[HideInInspector]
			public int enemyScoreMultiplier;

			/// <summary>
			/// The score HUD counts a target as met once its count reaches this value and is above
			/// zero.
			/// </summary>
			public int totalGemsTobeCollected;

			public int totalEnemiesTobeKilled;

			public int totalMoralTobeCollected;

			public bool isLevelCompleted = false;
			
			
}
