/*
 * Tags a collider with one of the kinds that mePlatformColliderPlacement places.
 */
using UnityEngine;

public class meTagForPlatformColliders : MonoBehaviour {
	
	public enum TypeOfCollider{
		None,
		UpperGrid,
		LowerGrid,
		SlopeDown,
		SlopeUp,
		UpperPadding,
		LowerPadding,
		Ground
	}
	
	public TypeOfCollider presentCollider;

}
