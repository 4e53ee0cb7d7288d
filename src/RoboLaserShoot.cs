/*
 * Fires an AI robot's laser along this transform's forward, with a line, particles and sound. A
 * first raycast against the Shootable layer damages any CylinderExplode it hits and shortens the
 * range to that hit. A second raycast against the Player layer therefore only reaches a player
 * standing in front of that obstacle. The line stays on until DisableEffects turns it off.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoboLaserShoot : MonoBehaviour
{
	public static RoboLaserShoot instance;
	public int roboNumber = 1;
	public int damagePerShot = 10;
	public float range = 100f; 
	Ray shootRay = new Ray ();
	RaycastHit shootHit;
	int shootableMask;		
	int roboMask;
	LineRenderer gunLine;
	AudioSource effectsAudio;
	ParticleSystem particles;
	public AudioClip laser;

	float timer; 
	
	void Awake()
	{
		instance = this;
		shootableMask = LayerMask.GetMask ("Shootable");
		roboMask = LayerMask.GetMask("Player");
		gunLine = GetComponent<LineRenderer> ();
		particles = GetComponentInChildren<ParticleSystem> ();
		effectsAudio = GetComponentInParent<AudioSource>();
	}
	
	    
	// To not show the effects.
	public void DisableEffects ()
	{
		gunLine.enabled = false;        
	}

	// To shoot.
	public void Shoot ()
	{
		particles.Stop();
		particles.Play();
		
		effectsAudio.clip = laser;
		effectsAudio.Play();
		
        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);
        
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;
        // hitRange starts at full range and shrinks to the obstacle's distance; a wall 30 units
        // away limits the player check to 30.
        float hitRange = range;
        
        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
			CylinderExplode cyl = shootHit.collider.GetComponent<CylinderExplode>();
			if (cyl != null) 
			{
			 	cyl.Damage (damagePerShot); 	
			}
			
			gunLine.SetPosition (1, shootHit.point);
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Spark", shootHit.point, Quaternion.FromToRotation (Vector3.forward, shootHit.normal), 1f);
			hitRange = shootHit.distance;
		}
		
		if (Physics.Raycast(shootRay, out shootHit, hitRange, roboMask))
		{
			RoboHealth health = shootHit.collider.GetComponent<RoboHealth>();
			if (health != null)
			{
				health.TakeDamage(damagePerShot);
			}
			
			// A player hit moves the line's end to the player, replacing the obstacle end set
			// above.
			gunLine.SetPosition(1, shootHit.point);
			ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Spark", shootHit.point, Quaternion.FromToRotation (Vector3.forward, shootHit.normal), 1f);
		}
           
        else
		{
			// With no player hit, the line ends at hitRange: the obstacle point if one was hit,
			// otherwise full range.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * hitRange);
		}
		
	}
}
