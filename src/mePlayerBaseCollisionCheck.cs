/*
 * Marks the player grounded when this trigger touches a PlatformMovable surface; other colliders
 * are ignored and nothing here sets isGrounded back to false.
 */
using UnityEngine;

public class mePlayerBaseCollisionCheck : MonoBehaviour
{
    public mePlayerMovementController playerMovementController;

    void OnTriggerEnter(Collider collider)
    {
        meSurface surface = collider.gameObject.GetComponent<meSurface>();
        if (surface != null)
        {
            if (surface.presentSurface == meSurface.TypeofSurface.PlatformMovable)
            {
                playerMovementController.isGrounded = true;
            }
        }
    }
}
