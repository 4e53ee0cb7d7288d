/*
 * Drives a twin-stick player robot: the left joystick moves it relative to its own rotation, and
 * the right joystick aims and fires a raycast laser. FixedUpdate branches on the two inputs: move
 * only, aim and fire only, both at once, or neither, which hides the laser line. Moving and aiming
 * both turn rotationTarget toward the stick direction, and aiming wins when both sticks are used.
 * Start reads move speed, fire interval and damage from SaveManager. Shoot damages the first
 * Shootable collider hit and draws the line to it.
 */
using UnityEngine;
using UnityEngine.UI;


public class RoboController : MonoBehaviour {
	/// <summary>
	/// Awake sets this to the latest instance, giving other scripts a static handle.
	/// </summary>
	public static RoboController instance;
	public int roboNumber = 1;
	public float moveSpeed = 6f;
	private Rigidbody rigidBody;
	[HideInInspector]public int rotationSpeed = 8;
	public LeftJoystick leftJoystick;
	public RightJoystick rightJoystick;
	Ray shootRay = new Ray ();
	RaycastHit shootHit;
	int shootableMask;	
	LineRenderer gunLine;
	AudioSource effectsAudio;
	public GameObject gunEnd;
	ParticleSystem particles; 	
	/// <summary>
	/// Seconds since the last shot, advanced every physics step.
	/// </summary>
	float timer; 
	Vector3 leftJoystickInput, rightJoystickInput;

	[HideInInspector]public float damagePerShot = 10f;
	[HideInInspector]public float timeBetweenBullets = 0.3f;
	[HideInInspector]public float range = 100f;
	
	public AudioClip laserShoot;
	[HideInInspector]public float effectsDisplayTime = 0.2f;

	public Transform rotationTarget;

	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		rigidBody = gameObject.GetComponent<Rigidbody> ();
		
		if (SaveManager.Instance.IsLevelBonusUnlocked(1))
		{
			moveSpeed = 7.8f;
		}
		else
		{
			moveSpeed = 6f;
		}
		 
        shootableMask = LayerMask.GetMask ("Shootable");
        gunLine = GetComponentInChildren<LineRenderer> ();
        effectsAudio = GetComponent<AudioSource> ();	
        particles = GetComponentInChildren<ParticleSystem> ();

        // These replace the field defaults, so the 0.3 and 10 initializers are not used once Start
        // runs.
        timeBetweenBullets = SaveManager.Instance.state.fireRate;
        damagePerShot = SaveManager.Instance.state.damage;
	}


	private void FixedUpdate()
	{
		timer += Time.deltaTime;

		leftJoystickInput = leftJoystick.GetInputDirection();
		rightJoystickInput = rightJoystick.GetInputDirection();
			
		float x = leftJoystickInput.x;
		float z = leftJoystickInput.y;
		float shootX = rightJoystickInput.x;
		float shootZ = rightJoystickInput.y;
		
        // Each of the branches below handles one combination of idle and active sticks.
        if(leftJoystickInput != Vector3.zero && rightJoystickInput == Vector3.zero)
        {
        	// Scaling each axis by |cos| and |sin| of the stick angle shrinks diagonals: a full
        	// diagonal (0.707, 0.707) becomes (0.5, 0.5), while a straight push such as (1, 0)
        	// keeps its full length.
        	float angle = Mathf.Atan2 (z, x);
            x *= Mathf.Abs (Mathf.Cos (angle));
            z *= Mathf.Abs (Mathf.Sin (angle));
            
            leftJoystickInput = new Vector3(x, 0, z);
            // TransformDirection makes the movement follow this transform's rotation rather than
            // the world axes.
            leftJoystickInput = transform.TransformDirection(leftJoystickInput);
            leftJoystickInput *= moveSpeed;
            
        	// The offset and the subtraction give the horizontal direction (x, 0, z) that
        	// rotationTarget turns toward.
        	Vector3 point = this.transform.position;
			point.x += x;
			point.z += z;
			Vector3 direction = point - this.transform.position;
        	if (direction != Vector3.zero) 
        	{
				rotationTarget.localRotation = Quaternion.Slerp (rotationTarget.localRotation, Quaternion.LookRotation (direction), rotationSpeed * Time.deltaTime);
			}
        
        	// Moves by translating the transform directly, at moveSpeed units per second scaled by
        	// the stick length.
        	rigidBody.transform.Translate(leftJoystickInput * Time.fixedDeltaTime);
		}
		
		if(leftJoystickInput == Vector3.zero && rightJoystickInput != Vector3.zero)
		{
			float angle = Mathf.Atan2 (shootZ, shootX);
            shootX *= Mathf.Abs (Mathf.Cos (angle));
            shootZ *= Mathf.Abs (Mathf.Sin (angle));
            
            Vector3 shootPoint = this.transform.position; 
		   	shootPoint.x += shootX;
		   	shootPoint.z += shootZ;
		   	Vector3 shootDirection = shootPoint - this.transform.position;
		   	
		   	// A timeScale of 0 blocks firing even when the interval has passed.
		   	if (timer >= timeBetweenBullets && Time.timeScale != 0) 
		   	{	
				Shoot ();
				timer = 0f;
			}
		   
		   	// Hides the laser after effectsDisplayTime of the interval: with 0.3 s between shots
		   	// and a factor of 0.2, the line shows for about 0.06 s.
		   	if (timer >= timeBetweenBullets * effectsDisplayTime) 
		   	{	
				DisableEffects ();
			}
		   	
		   	if (shootDirection != Vector3.zero) 
		   	{
				rotationTarget.localRotation = Quaternion.Slerp (rotationTarget.localRotation, Quaternion.LookRotation (shootDirection), rotationSpeed * Time.deltaTime);
			}
		}
		
		// When moving and aiming together, the robot turns to the aim direction while still moving
		// along the left stick.
		if(leftJoystickInput != Vector3.zero && rightJoystickInput != Vector3.zero)
		{
			float angle = Mathf.Atan2 (shootZ, shootX);
            shootX *= Mathf.Abs (Mathf.Cos (angle));
            shootZ *= Mathf.Abs (Mathf.Sin (angle));
            
		   	if (timer >= timeBetweenBullets && Time.timeScale != 0) 
		   	{	
				Shoot ();
				timer = 0f;
			}
		   
		   	if (timer >= timeBetweenBullets * effectsDisplayTime) 
		   	{	
				DisableEffects ();
			}
            Vector3 point = this.transform.position; 
		   	point.x += shootX;
		   	point.z += shootZ;
		   	Vector3 direction = point - this.transform.position;
		   	if (direction != Vector3.zero) 
		   	{
				rotationTarget.localRotation = Quaternion.Slerp (rotationTarget.localRotation, Quaternion.LookRotation (direction), rotationSpeed * Time.deltaTime);
			}
			
			float angle1 = Mathf.Atan2 (z, x);
            x *= Mathf.Abs (Mathf.Cos (angle1));
            z *= Mathf.Abs (Mathf.Sin (angle1));
            
            leftJoystickInput = new Vector3(x, 0, z);
            leftJoystickInput = transform.TransformDirection(leftJoystickInput);
            leftJoystickInput *= moveSpeed;
            
        	rigidBody.transform.Translate(leftJoystickInput * Time.fixedDeltaTime);
		}
		
		// With both sticks idle the laser line is hidden.
		if(leftJoystickInput == Vector3.zero && rightJoystickInput == Vector3.zero)
		{
			DisableEffects();
		}
	}

	public void DisableEffects ()
	{
		gunLine.enabled = false;        
	}

	/// <summary>
	/// Stopping and restarting the particles replays the muzzle effect on every shot, even if the
	/// previous one is still playing.
	/// </summary>
	public void Shoot ()
	{
		effectsAudio.clip = laserShoot;
		effectsAudio.Play ();
		
		particles.Stop();
		particles.Play();
		
        gunLine.enabled = true;
        gunLine.SetPosition (0, gunEnd.transform.position);

        shootRay.origin = gunEnd.transform.position;
        shootRay.direction = gunEnd.transform.forward;

        // Only the Shootable layer is tested, and the ray stops at the first such collider. Every
        // damage component found on that collider is applied, so one object can take damage
        // through more than one of them.
        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
			CylinderExplode cyl = shootHit.collider.GetComponent<CylinderExplode>();
			if (cyl != null) 
			{
			 	cyl.Damage (damagePerShot); 	
			}
			
			var turret = shootHit.collider.GetComponent<TurretHealth>();
            if (turret != null)
            {
                turret.Damage(damagePerShot);
            }
            
            var roboHealth = shootHit.collider.GetComponent<RoboHealth>();
            if (roboHealth != null)
            {
                roboHealth.TakeDamage(damagePerShot);
            }
			
            gunLine.SetPosition (1, shootHit.point);
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Spark", shootHit.point, Quaternion.FromToRotation (Vector3.forward, shootHit.normal), 1f);
		}
		
		else
		{
			// On a miss the line is drawn to full range along the gun's forward.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}
		
	}

	/// <summary>
	/// Compares this object's current health with half the saved maximum; with 200 saved health,
	/// 100 or more returns true.
	/// </summary>
	public bool IsPlayerHealthMoreThanHalf()
	{
		var myHealth = GetComponent<RoboHealth>();
		if (myHealth.currentHealth >= SaveManager.Instance.state.health / 2f)
		{
			return true;
		}

		return false;
	}

}
