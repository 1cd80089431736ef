using UnityEngine;

public class mePlayerBaseCollisionCheck : MonoBehaviour
{
    public mePlayerMovementController playerMovementController;

    void OnTriggerEnter(Collider collider)
    {
        // Only movable platforms mark the hero grounded from this trigger; other surfaces leave
        // isGrounded to the movement controller.
        meSurface temp = collider.gameObject.GetComponent<meSurface>();
        if (temp != null)
        {
            if (temp.presentSurface == meSurface.TypeofSurface.PlatformMovable)
            {
                playerMovementController.isGrounded = true;
            }
        }
    }
}
