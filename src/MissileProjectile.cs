/*
 * A missile that flies forward at a fixed speed and turns toward myTarget when one is set. It
 * explodes after 60 units of travel or on hitting a RoboAI or RoboAIGS collider, which takes 1000
 * damage. Exploding spawns a pooled effect and deactivates the missile.
 */
using UnityEngine;

public class MissileProjectile : MonoBehaviour
{
    public Transform myTarget;
    private float speed = 10f;
    private float dist;
    private float damage = 1000f;
    
    void Update()
    {
        ProjectileFollow();
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("RoboAI") || other.CompareTag("RoboAIGS"))
        {
            var otherHealth = other.GetComponent<RoboHealth>();
            otherHealth.TakeDamage(damage);
            Explode();
        }
    }

    void ProjectileFollow()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        // dist adds up the distance travelled; at speed 10 the 60-unit limit is reached after
        // about 6 seconds.
        dist = dist + (Time.deltaTime * speed);
        if (dist >= 60f)
        {
            Explode();
        }
        
        if (myTarget)
        {
            var rotation = Quaternion.LookRotation(myTarget.position - transform.position);
            // A Slerp factor of deltaTime*3 turns a fraction of the remaining angle each frame, so
            // the missile curves toward the target instead of snapping onto it.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3);
        }
    }

    void Explode()
    {
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Explosion", transform.position, transform.rotation,
            1);
        gameObject.SetActive(false);
    }
}
