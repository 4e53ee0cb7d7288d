/*
 * A mine that arms after a delay, starts a countdown when a robot, the player or an
 * AutoAimShootable-tagged object touches it, and then explodes. Start stamps the arming time, and
 * Update sets ready once that time passes and calls ExplodeMine when the countdown deadline
 * arrives. m_Triggered allows only one trigger, which swaps the light material and plays the
 * audio. The blast pushes rigidbodies of colliders in roboMask within radius and damages those
 * tagged Player, RoboAI or RoboAIGS by distance falloff. It then hides the mine and spawns a
 * pooled TurretExplosion.
 */
using UnityEngine;

public class MineController : MonoBehaviour
{
    /// <summary>
    /// Absolute time at which the mine explodes; zero means no countdown is running.
    /// </summary>
    private float m_TriggerTime;
    private bool m_Triggered;
    
    [SerializeField] protected Renderer m_MineLight;
    [SerializeField] protected Material m_IdleLightMaterial;
    [SerializeField] protected Material m_TriggeredLightMaterial;

    protected Collider m_TriggerCollider;

    private float m_TriggerCountdownDuration = 3f;
    private float m_WaitTime = 3f;
    private bool ready;
    public LayerMask roboMask;

    private float explosionForce = 10f;
    private float radius = 5f;
    [HideInInspector]public float maxDamage = 660f;

    // Start is called before the first frame update
    void Start()
    {
        m_TriggerCollider = GetComponent<Collider>();
        // Turns the 3-second delay into an absolute deadline; a mine placed at time 10 becomes
        // ready at 13.
        m_WaitTime = Time.time + m_WaitTime;
        ready = false;
    }

    // Update is called once per frame
    protected void Update()
    {
        // The > 0 check keeps an untriggered mine, whose time is 0, from exploding, and
        // ExplodeMine resets it to 0.
        if (m_TriggerTime > 0 && (m_TriggerTime <= Time.time))
        {
            ExplodeMine();
        }

        if (m_WaitTime <= Time.time)
        {
            ready = true;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (!ready)
        {
            return;
        }
        
        if (m_Triggered)
        {
            return;
        }

        if (other.gameObject.tag == "RoboAI" || other.gameObject.tag == "Player" || other.gameObject.tag == "RoboAIGS" || other.gameObject.tag == "AutoAimShootable")
        {
            // The countdown runs from first contact: a touch at time 20 detonates at 23 even if
            // the object has left by then.
            m_TriggerTime = Time.time + m_TriggerCountdownDuration;
            m_Triggered = true;
            SetTriggeredEffects();

        }
    }

    /// <summary>
    /// Stay catches objects already on the mine when it arms, since their enter call arrived while
    /// it was not ready.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!ready)
        {
            return;
        }
        
        if (m_Triggered)
        {
            return;
        }
        if (other.gameObject.tag == "RoboAI" || other.gameObject.tag == "Player" || other.gameObject.tag == "RoboAIGS" || other.gameObject.tag == "AutoAimShootable")
        {
            m_TriggerTime = Time.time + m_TriggerCountdownDuration;
            m_Triggered = true;
            SetTriggeredEffects();
        }
    }

    void ExplodeMine()
    {
        Explode();
        m_TriggerTime = 0f;
        m_TriggerCollider.enabled = false;
        // Deactivating stops Update, so the explosion runs once; the effect is spawned at the
        // mine's last position.
        gameObject.SetActive(false);
        ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("TurretExplosion", transform.position, transform.rotation, 1);
    }

    void SetTriggeredEffects()
    {
        m_MineLight.material = m_TriggeredLightMaterial;
        GetComponent<AudioSource>().Play();
    }
    
    void Explode()
    {
        //Find all overlapped colliders
        Collider[] overlappedColliders = Physics.OverlapSphere(transform.position, radius, roboMask);

        for (int i = 0; i < overlappedColliders.Length; i++)
        {
            Rigidbody targetRigidBody = overlappedColliders[i].GetComponent<Rigidbody>();

            // Colliders without a rigidbody get neither force nor damage.
            if (!targetRigidBody)
                continue;

            targetRigidBody.AddExplosionForce(explosionForce, transform.position, radius);
            float damage = CalculateDamage(targetRigidBody.position);
            
            // Other rigidbodies in the mask are pushed but not damaged.
            if (targetRigidBody.gameObject.CompareTag("Player") || targetRigidBody.gameObject.CompareTag("RoboAI") || targetRigidBody.gameObject.CompareTag("RoboAIGS"))
            {
                RoboHealth targetHealth = targetRigidBody.GetComponent<RoboHealth>();
                targetHealth.TakeDamage(damage);
            }
        }
    }
    
    /// <summary>
    /// Linear falloff from maxDamage at the centre to zero at the edge: with radius 5 and maxDamage
    /// 660, a body 2 units away takes (5-2)/5*660 = 396. At 5 units or more the negative result is
    /// clamped to 0.
    /// </summary>
    float CalculateDamage(Vector3 targetPosition)
    {
        // Calculate the vector from the mine to the target
        Vector3 explosionToTarget = targetPosition - transform.position;

        // Calculate the distance of this vector
        float explosionDistance = explosionToTarget.magnitude;

        // calculate the percentage on maximum distance on the range
        float relativeDistance = (radius - explosionDistance) / radius;

        // Calculate damage as this percentage of the maximum Damage
        float damage = relativeDistance * maxDamage;

        // Make sure that minimum damage is zero if the damage is negative
        damage = Mathf.Max(0f, damage);

        return damage;
    }
}
