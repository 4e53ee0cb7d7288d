/*
 * Removes the bullet when its trigger touches any object on the Shootable layer; any other contact
 * leaves it in place.
 */
using UnityEngine;

public class DestroyBullet : MonoBehaviour
{
    // Bullet destroys itself when it touches something on the "Shootable" layer
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Shootable"))
        {
            Destroy(gameObject);
        }
    }
}
