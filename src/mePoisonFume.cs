/*
 * Changes the player's health loss while the player stays inside the fume. Start records
 * mePlayerHealth's healthDecrementFactor, OnTriggerStay sets it to -damageRate on each physics
 * step, and OnTriggerExit restores the recorded value.
 */
using UnityEngine;

public class mePoisonFume : meObstacleController {
	
	mePlayerHealth playerHealth;
	
	float originalHealthRate;
	
	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		
		playerHealth = FindObjectOfType(typeof(mePlayerHealth)) as mePlayerHealth;
		
		originalHealthRate = playerHealth.healthDecrementFactor;
	}
	
	void OnTriggerStay(Collider collider){
		
		mePlayerMovementController playerMovementScript = collider.GetComponent<mePlayerMovementController>();
		
		if(playerMovementScript != null){
			
			playerHealth.healthDecrementFactor = -damageRate;
		}
	}
	
	/// <summary>
	/// Stay checks for mePlayerMovementController but exit checks for mePlayerController, so the
	/// restore needs the second component on the leaving collider.
	/// </summary>
	void OnTriggerExit(Collider collider){
		
		mePlayerController playerController = collider.GetComponent<mePlayerController>();
		
		if(playerController != null){
			playerHealth.healthDecrementFactor = originalHealthRate;
		}
		
	}
}
