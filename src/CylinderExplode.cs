/*
 * Gives an explosive barrel health and blast damage that scale with the saved career robot and its
 * sub-level, then makes it blow up once its health reaches zero. Start reads the save state and
 * must run LevelRowNumber before both setters, because they multiply by levelRow. When the barrel
 * blows up, each rigidbody on the masked layers inside the radius is pushed and takes damage that
 * falls off linearly with distance. A barrel hit by that blast has its own Damage called, so
 * explosions can chain from one barrel to the next.
 */
using UnityEngine;

public class CylinderExplode : MonoBehaviour
{
    public LayerMask roboMask;
    Rigidbody rb;

    int roboMainLevel;
    int roboSubLevel;
    /// <summary>
    /// Row index from 0 to 5 taken from the sub-level; it stays 0 for a sub-level outside 1 to 12,
    /// which gives the base values.
    /// </summary>
    int levelRow;
    float explosionForce = 10;
    float radius = 5;
    /// <summary>
    /// Set at the start of Explode so that later hits from chained blasts do nothing.
    /// </summary>
    bool exploded;

    [HideInInspector]
    public float currentHealth = 30;

    [HideInInspector]
    public float maxDamage = 200;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Start()
    {
        roboMainLevel = SaveManager.Instance.state.careerRoboSelected;
        roboSubLevel = SaveManager.Instance.state.careerRoboLevSelected;

        LevelRowNumber();

        SetDamageValues();
        SetHealthValues();
    }

    void LevelRowNumber()
    {
        // The bands are 1–3 → 0, 4–6 → 1, 7–8 → 2, 9–10 → 3, 11 → 4 and 12 → 5, so sub-level 5
        // gives row 1.
        if (roboSubLevel > 0 && roboSubLevel <= 3)
        {
            levelRow = 0;
        }

        else if (roboSubLevel > 3 && roboSubLevel <= 6)
        {
            levelRow = 1;
        }

        else if (roboSubLevel > 6 && roboSubLevel <= 8)
        {
            levelRow = 2;
        }

        else if (roboSubLevel > 8 && roboSubLevel <= 10)
        {
            levelRow = 3;
        }

        else if (roboSubLevel == 11)
        {
            levelRow = 4;
        }

        else if (roboSubLevel == 12)
        {
            levelRow = 5;
        }
    }

    void SetDamageValues()
    {
        // Main levels n and n+6 share one formula, so level 8 at row 2 gives 360 + 64 = 424; any
        // other main level keeps the field default of 200.
        if (roboMainLevel == 1 || roboMainLevel == 7)
        {
            maxDamage = 200 + (levelRow * 32);
        }

        if (roboMainLevel == 2 || roboMainLevel == 8)
        {
            maxDamage = 360 + (levelRow * 32); 
        }

        if (roboMainLevel == 3 || roboMainLevel == 9)
        {
            maxDamage = 520 + (levelRow * 40);
        }

        if (roboMainLevel == 4 || roboMainLevel == 10)
        {
            maxDamage = 720 + (levelRow * 56);
        }

        if (roboMainLevel == 5 || roboMainLevel == 11)
        {
            maxDamage = 1000 + (levelRow * 64); 
        }

        if (roboMainLevel == 6 || roboMainLevel == 12)
        {
            maxDamage = 1320 + (levelRow * 88);
        }
    }

    void SetHealthValues()
    {
        // Uses the same pairing as the damage values, so level 4 at row 3 gives 80 + 12 = 92; any
        // other main level keeps the default of 30.
        if (roboMainLevel == 1 || roboMainLevel == 7)
        {
            currentHealth = 30 + (levelRow * 4);
        }

        if (roboMainLevel == 2 || roboMainLevel == 8)
        {
            currentHealth = 50 + (levelRow * 3);
        }

        if (roboMainLevel == 3 || roboMainLevel == 9)
        {
            currentHealth = 65 + (levelRow * 3);
        }

        if (roboMainLevel == 4 || roboMainLevel == 10)
        {
            currentHealth = 80 + (levelRow * 4);
        }

        if (roboMainLevel == 5 || roboMainLevel == 11)
        {
            currentHealth = 100 + (levelRow * 3);
        }

        if (roboMainLevel == 6 || roboMainLevel == 12)
        {
            currentHealth = 115 + (levelRow * 3);
        }
    }

    public void Damage(float damageAmount)
    {
        currentHealth -= damageAmount;

        // Hits that land after health is already at or below zero call Explode again, and the
        // exploded flag turns those calls into no-ops.
        if (currentHealth <= 0)
        {
            Explode();
        }
    }
    void Explode()
    {
        if (exploded)
            return;
        exploded = true;

        Collider[] colliders = Physics.OverlapSphere(transform.position, radius, roboMask); //physics.overlapsphere parameter needs layermask to ignore layers

        for (int i = 0; i < colliders.Length; i++) // the for loop runs the explosion function for every gameobject that has a collider that is inside the raduis
        {
            // This local rb hides the field; colliders without a Rigidbody are skipped.
            Rigidbody rb = colliders[i].GetComponent<Rigidbody>();

            if (!rb)
                continue;

            rb.AddExplosionForce(explosionForce, transform.position, radius);

            // Damage is measured from the rigidbody's position, not from the collider's closest
            // point.
            float damage = CalculateDamage(rb.position);
            // Check if the explosion hits an object with a Shootable target
            if (rb.gameObject.CompareTag("Shootable"))
            {
                // If this barrel's own collider is in the list, Damage reaches Explode, which
                // returns at once because exploded is already true.
                CylinderExplode cylinderExplode = rb.GetComponent<CylinderExplode>();
                cylinderExplode.Damage(damage);
            }

            // Check if the explosion hits the player or a robot AI
            if (rb.gameObject.CompareTag("Player") || rb.gameObject.CompareTag("RoboAI") || rb.gameObject.CompareTag("RoboAIGS"))
            {
                RoboHealth playerHealth = rb.GetComponent<RoboHealth>();
                playerHealth.TakeDamage(damage);
            }
        }

        // Refers to the field again, because the loop's local is out of scope; the push below
        // needs the barrel to have a parent transform.
        rb = GetComponent<Rigidbody>();
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Explosion", transform.position, Quaternion.identity, 1f);
        rb.AddForce(transform.parent.up * 500);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(2, 5, .1f, .5f);

        // The one-second delay leaves the upward push visible before the object is removed.
        Destroy(gameObject, 1f);
    }

    /// <summary>
    /// With radius 5, a target 2 units away gets (5 − 2) / 5 = 0.6, which with maxDamage 200 gives
    /// 120; a rigidbody whose centre lies beyond the radius would go negative, so the result is
    /// clamped to 0.
    /// </summary>
    float CalculateDamage(Vector3 targetPosition)
    {
        // Calculate the direction from the explosive object to the target
        Vector3 direction = targetPosition - transform.position;

        // Calculate the distance from the explosive object to the target
        float distance = direction.magnitude;

        // Calculate the damage based on the distance
        float damagePercentage = (radius - distance) / radius;

        // Adjust the damage value based on the damage percentage
        float damage = damagePercentage * maxDamage;

        // Limit the minimum damage to 0 if the target is outside the explosion radius
        damage = Mathf.Max(0f, damage);

        return damage;
    }
}
