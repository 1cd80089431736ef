/*
 * Runs the end-of-level score screen. Each frame it counts a displayed score up toward the level
 * controller's total while draining the player health bar, then snaps it to the total. It also
 * tallies how many of the three targets (gems, moral, enemies) were met and reorders their labels
 * once so that met targets come first. After the count ends, it pops and shrinks one feather per
 * met target in turn, each finishing with a sparkle and a sound. The high-score tag appears only
 * after every feather has settled. The file also holds a static helper that places objects at
 * screen anchors.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;



public class meScoreHudController : MonoBehaviour
	{
		private meLevelController levelController= null;
		private TextMesh textMesh=null;

		private TextDisplayProperties[] textPool = new TextDisplayProperties[3];

		/// <summary>
		/// Only element 0 is assigned to feathers; featherPool slots are used in completion order,
		/// one per met target.
		/// </summary>
		public List<Mesh> featherMesh;
		public List<GameObject> featherPool;
		public List<Transform> textPositions;
		
		private mePlayerHealth playerHealthBarController = null;
		public GameObject playerHealthBarHud;
	
		public GameObject particleSparkle;
		/// <summary>
		/// Needs one entry per feather slot; Awake replaces each entry with a fresh inactive
		/// sparkle, and sparkle i plays featherClips[i].
		/// </summary>
		public List<GameObject> particlePool;

		public GameObject gemsText;
		public GameObject moralText;
		public GameObject enemyText;
		public GameObject highScoreTag;

		private AudioSource audioSource = null;
		/// <summary>
		/// Only element 2 is played, as the counting tick.
		/// </summary>
		public List<AudioClip> counterClips;
		public List<AudioClip> featherClips;

		/// <summary>
		/// Latches once the score reaches the total; the feather and high-score stages wait on it.
		/// </summary>
		public  bool isCountingCompleted =false;
		/// <summary>
		/// Set elsewhere; until it is true, each counting coroutine returns without drawing or
		/// adding anything, so the count stays at zero.
		/// </summary>
		public	bool isScoreToDisplayed = false;
		private bool isWaitCompleted = false;
		private bool isScaleFitForGem = false;
		private bool isScaleFitForMoral = false;
		private bool isScaleFitForEnemy = false;
		private bool isFeatherDisplayed = false;

		/// <summary>
		/// Each flag latches on the first frame its target is met, so a category adds to
		/// numberOfTaskCompleted at most once.
		/// </summary>
		public  bool isGemCompleted = false;
		public  bool isMoralCompleted = false;
		public bool isEnemyCompleted = false;

		public bool isUpdatedOnce = false;

		private float sfxCounter = 0.0f;
		/// <summary>
		/// Gap between counter ticks in seconds; PlayCounterSFX shortens it as ticks play.
		/// </summary>
		public float maxSFXWaitTime = 0.0f;
	
		private int counterForText = 0;
		private int score = 0;
		public int counterSpeed = 0;
		/// <summary>
		/// Number of met targets, 0 to 3; featherPoolCounter chases it one settled feather at a
		/// time.
		/// </summary>
		private int numberOfTaskCompleted	= 0;
		private int featherPoolCounter = 0;

		public float featherScaleSpeed =0.0f;
		private Vector3 originalFeatherScale;
		/// <summary>
		/// Start overwrites any Inspector value with 14 on each axis.
		/// </summary>
		public	Vector3 maxFeatherScale;
		
		struct TextDisplayProperties
		{
			public int id;
			public Vector3 actualPosition;
			public GameObject textToDisplay;
			public Vector3 presentPosition;
		}


		/// <summary>
		/// Runs before Start, so the sparkle pool exists before any feather settles; entries are
		/// replaced, so the Inspector list only sets the pool size.
		/// </summary>
		private void Awake()
		{
			for(int i=0; i < particlePool.Count; i++) {

				particlePool[i] = Instantiate(particleSparkle);

				particlePool[i].SetActive(false);
			}

			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.playOnAwake = false;

		}
	
		

		void Start ()
		{
			// The first level controller and health component found in the scene are used.
			levelController = (meLevelController)FindObjectOfType(typeof(meLevelController));
	
			textMesh = GetComponent<TextMesh>();

			playerHealthBarController = (mePlayerHealth)FindObjectOfType(typeof(mePlayerHealth));

			originalFeatherScale	= new Vector3(9.98729f, 9.98729f, 9.98729f);
			maxFeatherScale			= new Vector3(14, 14, 14);

			// Reassigns to the first AudioSource on this object, which is the one Awake added
			// unless another was already attached.
			audioSource = GetComponent<AudioSource>();
		}

		/// <summary>
		/// Shrinks a popped feather on every axis by featherScaleSpeed per second until its size is
		/// at or below the rest size. It then snaps to rest, plays sparkle and clip number index
		/// there, and returns true. Example: speed 8 at 60 fps takes off about 0.13 per frame, so
		/// 14 to 9.99 lasts about 30 frames. Once at rest, every further call returns true and
		/// triggers the sparkle again.
		/// </summary>
		private bool ReduceFeatherScale(GameObject obj, int index) 
		{
			
			if (obj.transform.localScale.magnitude > originalFeatherScale.magnitude) {
				
					obj.transform.localScale -= new Vector3(Time.deltaTime * featherScaleSpeed, Time.deltaTime * featherScaleSpeed, Time.deltaTime * featherScaleSpeed);
			
			} else {
				obj.transform.localScale = originalFeatherScale;

				particlePool[index].transform.position = obj.transform.position;
				particlePool[index].SetActive(true);
				particlePool[index].GetComponent<AudioSource>().clip = featherClips[index];

				if (!mePlayerData.isSFXDisabled) {
					particlePool[index].GetComponent<AudioSource>().Play();
					
				}
				
				return true;
			}		
			
			return false;
		}

		/// <summary>
		/// True means the feather came to rest on this call and its sparkle fired.
		/// </summary>
		private bool CheckFeatherScalingCompletion(GameObject obj, int index)
		{	
			
			return ReduceFeatherScale(obj, index);
		}

		/// <summary>
		/// Called once per score step. Adds frame time until it reaches maxSFXWaitTime, then plays
		/// a tick and trims the gap by one frame's time while it is above 0.05 s, so ticks speed
		/// up. Example: a 0.2 s gap at 60 fps loses about 0.017 per tick and reaches the floor
		/// after about 9 ticks.
		/// </summary>
		private void PlayCounterSFX()
		{
			if (mePlayerData.isSFXDisabled) {
				return;
			}


			if (sfxCounter < maxSFXWaitTime) {
				sfxCounter		+= Time.deltaTime;

			} else {

				audioSource.clip = counterClips[2];
				audioSource.Play();
				sfxCounter = 0.0f;

				if (maxSFXWaitTime > 0.05f) {
					maxSFXWaitTime -= Time.deltaTime;	
				}

			}		
		}

		/// <summary>
		/// Update starts one of these every counting frame, so several can be waiting at once. Each
		/// one shows the current score, waits about a frame, then adds one step. While health
		/// remains, each step drains health by deltaTime*100 and adds deltaTime*1000 points (16 at
		/// 60 fps). Once health is gone, the bar is hidden and steps grow to deltaTime*4000 (66 at
		/// 60 fps).
		/// </summary>
		private IEnumerator WaitBeforeIncrement()
		{	
			if(isScoreToDisplayed) { 		
					
							if (playerHealthBarController.playerHealth > 0.0f)
							{
							playerHealthBarController.UpdatePlayerHealth(-Time.deltaTime  * 100 );
							}
							else
							{
								playerHealthBarHud.SetActive(false);
							}
							textMesh.text = score.ToString();		
								
							yield return new WaitForSeconds(Time.deltaTime);				
							if (playerHealthBarController.playerHealth > 0.0f) {
									score += (int)(Time.deltaTime * 1000 );			
								
									PlayCounterSFX();
							} else {
								
									score += (int)(Time.deltaTime * 4000 );
									
									// Ticks stop once a step passes the total; Update clamps the
									// value.
									if (score <= levelController.totalScore) {
										
										PlayCounterSFX();
										
									}
							}
			}

		}

		/// <summary>
		/// Waits half a second, then acts only if the enemy target is met and latched. The first
		/// such call pops a feather to full size and advances featherPoolCounter; each call runs
		/// one shrink step on the latest claimed feather, using sparkle and clip slot 2.
		/// </summary>
		private IEnumerator WaitTimeBeforeActivateEnemyFeather()
		{
			
						yield return new WaitForSeconds(0.5f);
								
						if (levelController.numberOfEnemiesKilled >= levelController.totalEnemiesTobeKilled 
						    && isEnemyCompleted) {
								featherPool[featherPoolCounter].GetComponent<MeshFilter>().mesh = featherMesh[0];
							
								if (!isScaleFitForEnemy) {
									featherPool[numberOfTaskCompleted].transform.localScale = maxFeatherScale;
									isScaleFitForEnemy = true;
									featherPoolCounter++;
									isEnemyCompleted = true;
								}
								
								CheckFeatherScalingCompletion(featherPool[featherPoolCounter - 1], 2);
			
						} 
		}

		/// <summary>
		/// Same as the enemy version but for the moral target, using sparkle and clip slot 1.
		/// </summary>
		private IEnumerator WaitTimeBeforeActivateMoralFeather()
		{
						yield return new WaitForSeconds(0.5f);
						
						if (levelController.numberOfMoralCompleted >= levelController.totalMoralTobeCollected
						    && isMoralCompleted) {
							featherPool[featherPoolCounter].GetComponent<MeshFilter>().mesh = featherMesh[0];
							
							if (!isScaleFitForMoral) {
								featherPool[numberOfTaskCompleted].transform.localScale = maxFeatherScale;
								isScaleFitForMoral = true;
								featherPoolCounter++;
								isMoralCompleted = true;
							}
							
							CheckFeatherScalingCompletion(featherPool[featherPoolCounter - 1], 1);
							
						}	
			
		}
	
		/// <summary>
		/// Drives the feather at slot index, which is featherPoolCounter. On its first call for a
		/// slot, it swaps in featherMesh[0], pops the feather to maxFeatherScale and latches the
		/// gem, moral or enemy scale flag for index 0, 1 or 2 respectively. Every call then shrinks
		/// it one frame, and it returns true on the frame the feather settles.
		/// </summary>
		private bool FeatherActionCompleted(int index)
		{	
			
			if (!isScaleFitForGem && index == 0) {
				featherPool[featherPoolCounter].GetComponent<MeshFilter>().mesh = featherMesh[0];
				featherPool[featherPoolCounter].transform.localScale = maxFeatherScale;
				isScaleFitForGem = true;
					
			} else if (!isScaleFitForMoral && index == 1) {
				featherPool[featherPoolCounter].GetComponent<MeshFilter>().mesh = featherMesh[0];
				featherPool[featherPoolCounter].transform.localScale = maxFeatherScale;
				isScaleFitForMoral = true;
				
			} else if (!isScaleFitForEnemy && index == 2) {
				featherPool[featherPoolCounter].GetComponent<MeshFilter>().mesh = featherMesh[0];
				featherPool[featherPoolCounter].transform.localScale = maxFeatherScale;
				isScaleFitForEnemy = true;
				
			}
			
			if (CheckFeatherScalingCompletion(featherPool[featherPoolCounter], index)) {
				return true;
			}
			
			return false;				
			
		}

		/// <summary>
		/// Update starts one of these each frame while the high-score condition holds; each one
		/// only sets the tag active half a second later.
		/// </summary>
		private IEnumerator WaitForHighScoreTagToBeDisplayed()
		{
			yield return new WaitForSeconds(0.5f);
			
			highScoreTag.SetActive(true);

		}
	
		/// <summary>
		/// Order per frame: advance or finish the count, latch newly met targets, reorder labels
		/// once, then step the feather sequence.
		/// </summary>
		void Update () 
		{

									
			// Counting continues while score equals the total, so the last step overshoots and the
			// else branch clamps it and ends the count. Example: total 500, score 490, step 16,
			// giving 506 and then 500.
			if (score <= levelController.totalScore && !isCountingCompleted) {
		
				// A coroutine starts on every counting frame, not only after the previous one
				// finishes.
				StartCoroutine(WaitBeforeIncrement());
			} else {
		
				score  = levelController.totalScore;
				textMesh.text = score.ToString();
				isCountingCompleted = true;

				// Until every feather has settled, the tag is forced off each frame; with no met
				// targets, isFeatherDisplayed turns true on the first frame after counting ends.
				if (levelController.newHighScore && isFeatherDisplayed) {
					
					StartCoroutine(WaitForHighScoreTagToBeDisplayed());

				} else {
					highScoreTag.SetActive(false);
					
				}

			}
			
			// Because of the nonzero check, a category with a target of 0 and nothing collected
			// never counts as met.
			if (levelController.numberOfGemsCollected >= levelController.totalGemsTobeCollected
					&& !isGemCompleted && levelController.numberOfGemsCollected != 0) {
							numberOfTaskCompleted++;
							isGemCompleted = true;

			} 

			
			
			if (levelController.numberOfMoralCompleted >= levelController.totalMoralTobeCollected
			    && !isMoralCompleted && levelController.numberOfMoralCompleted != 0) {
				
				numberOfTaskCompleted++;
				isMoralCompleted = true;
				
			} 

				
		
			if (levelController.numberOfEnemiesKilled >= levelController.totalEnemiesTobeKilled
			   && !isEnemyCompleted && levelController.numberOfEnemiesKilled != 0) {
				
						numberOfTaskCompleted++;
						isEnemyCompleted = true;
				
			}
			
			/////////////// Set Text Positions ////////
			if (numberOfTaskCompleted > 0 && !isUpdatedOnce
			    && levelController.presentSubLevel != meGameControllerBase.SubLevels.SubLevelFour) {
				
				// With all three met, the labels stay where they are. This block never runs on
				// SubLevelFour.
				if (numberOfTaskCompleted == 3) {

				} else {
	
					// Met labels take the first slots of textPositions. Example: with only moral
					// met, moral goes to slot 0, gems to 1 and enemy to 2.
					if (numberOfTaskCompleted == 1) {
					
							if (isGemCompleted) {

									gemsText.transform.position = textPositions[0].position;
									moralText.transform.position = textPositions[1].position;
									enemyText.transform.position = textPositions[2].position;
				
							} else if (isMoralCompleted) {

									moralText.transform.position = textPositions[0].position;
									gemsText.transform.position = textPositions[1].position;
									enemyText.transform.position = textPositions[2].position;				

							} else if (isEnemyCompleted) {


									enemyText.transform.position = textPositions[0].position;
									moralText.transform.position = textPositions[1].position;
									gemsText.transform.position = textPositions[2].position;

							}
					} //if (numberOfTaskCompleted == 1)
				
						if (numberOfTaskCompleted == 2) {
							
							if (isGemCompleted && isMoralCompleted) {

												gemsText.transform.position = textPositions[0].position;
												moralText.transform.position = textPositions[1].position;
												enemyText.transform.position = textPositions[2].position;

							} else if (isGemCompleted && isEnemyCompleted) {

												gemsText.transform.position = textPositions[0].position;
												enemyText.transform.position = textPositions[1].position;
												moralText.transform.position = textPositions[2].position;
								
							} else if (isMoralCompleted && isEnemyCompleted) {
								
												moralText.transform.position = textPositions[0].position;
												enemyText.transform.position = textPositions[1].position;
												gemsText.transform.position = textPositions[2].position;
							}
							
						} //if (numberOfTaskCompleted == 2)
					
					}	//if (numberOfTaskCompleted == 3)
					
					// Set on the first frame with any met target, so targets met on later frames
					// don't move the labels.
					isUpdatedOnce = true;				

			} //if (numberOfTaskCompleted > 0 && !isUpdatedOnce)

			///////// Set Feather  Scales////////
			if (isCountingCompleted ) {		
				// Feathers run one at a time in slot order, and slot k is stepped every frame
				// until it settles. Example: with two met targets, slot 0 runs, then slot 1, then
				// isFeatherDisplayed turns true.
				if (featherPoolCounter < numberOfTaskCompleted) { 

					if (	FeatherActionCompleted(featherPoolCounter)	) {
						featherPoolCounter++;
					}
								
				} else {
									
					isFeatherDisplayed = true;
				}

			}

				
		}//update
		
	}





/// <summary>
/// Extension helpers that move an object to one of nine screen anchors, offset in pixels, keeping
/// its depth in front of the given camera.
/// </summary>
public static class meScreenPlacementController {

	public static void ObjectPlacement(this GameObject target,
			ScreenPosition position, Vector2 pixelsOffset, Camera renderCamera)
	{
		AlignObject(target.transform, position, pixelsOffset, renderCamera);
	}

	/// <summary>
	/// x offsets count inward from the left or right edge, or rightward from the centre. y offsets
	/// count down from the top or the centre, or up from the bottom. Example: UpperRight with (20,
	/// 30) on a 1920x1080 screen targets screen point (1900, 1050). Screen.width/2 uses integer
	/// division, so a width of 1921 gives 960.
	/// </summary>
	private static void AlignObject(this Transform target, 
	                                   ScreenPosition position, Vector2 pixelOffset, Camera renderCamera)
	{
		Vector3 newPosition = Vector3.zero;

		// This is the z distance from camera to target; as the depth for ScreenToWorldPoint, it
		// keeps the target's z for an unrotated camera facing +z.
		float alignmentZ = -renderCamera.transform.position.z + target.position.z;

		switch (position)
		{
		case ScreenPosition.UpperLeft:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(pixelOffset.x, Screen.height - pixelOffset.y, alignmentZ));
			break;
		
		case ScreenPosition.UpperMiddle:
				newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelOffset.x , Screen.height - pixelOffset.y, alignmentZ));
				break;
		case ScreenPosition.UpperRight:
				newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelOffset.x, Screen.height - pixelOffset.y, alignmentZ));
				break;
			
		case ScreenPosition.Left:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(pixelOffset.x, Screen.height/2 - pixelOffset.y, alignmentZ));
			break;
		case ScreenPosition.Middle:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelOffset.x, Screen.height/2 - pixelOffset.y, alignmentZ));
			break;
			
		case ScreenPosition.Right:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelOffset.x, Screen.height/2 - pixelOffset.y, alignmentZ));
			break;
			
		case ScreenPosition.LowerLeft:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(pixelOffset.x, pixelOffset.y, alignmentZ));
			break;
		case ScreenPosition.LowerMiddle:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelOffset.x, pixelOffset.y, alignmentZ));
			break;
		case ScreenPosition.LowerRight:
			newPosition = renderCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelOffset.x, pixelOffset.y, alignmentZ));
			break;
		}
		
		// A position that matches no case leaves newPosition at Vector3.zero, so the target moves
		// to the world origin.
		target.transform.position = newPosition;
		
	}
	
}
