/*
 * While the player stays in this trigger, the player's health decrement factor is set to the
 * negated damageRate. Leaving the trigger restores the factor read at Start.
 */
using UnityEngine;

public class meAghasurObstacle : meObstacleController {
	
mePlayerHealth playerHealth;
float originalHealthRate;

protected override void Start ()
	{
		base.Start();
		playerHealth = FindObjectOfType(typeof(mePlayerHealth)) as mePlayerHealth;
		originalHealthRate = playerHealth.healthDecrementFactor;
	}
	
void OnTriggerStay(Collider collider)
	{
		mePlayerMovementController player = collider.GetComponent<mePlayerMovementController>();
	
		if(player != null)
			{
				// The value replaces the factor rather than adding to it.
				playerHealth.healthDecrementFactor = -damageRate;
			}		
	}
	
void OnTriggerExit(Collider collider)
	{
		mePlayerController player = collider.GetComponent<mePlayerController>();
	
		if(player != null)
			{
				playerHealth.healthDecrementFactor = originalHealthRate;
			}	
	}	
}
