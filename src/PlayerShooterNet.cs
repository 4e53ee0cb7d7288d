using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

public class PlayerShooterNet : NetworkBehaviour
{
	[SerializeField] LeftJoystick leftJoystick;
	[SerializeField] RightJoystick rightJoystick;

	[SerializeField] GameObject tdGunEnd, gyGunEnd;
	[SerializeField] float damagePerShot = 10f;
	float range = 200f;
	public float fireRate = 0.3f;
	float timer;
	float rotationSpeed = 8f;

	[SerializeField] AudioClip laserShoot;
	AudioSource effectsAudio;

	[SerializeField] LayerMask mask;
	Ray shootRay = new Ray();

	[SerializeField] ParticleSystem tdParticles;
	[SerializeField] LineRenderer tdGunLine;

	[SerializeField] ParticleSystem gyParticles;
	[SerializeField] LineRenderer gyGunLine;

	ParticleSystem particles;
	LineRenderer gunLine;
	[SerializeField] Transform rotationTarget;

	RaycastHit shootHit;//the RaycastHit object which will return info about what our shoot bullet is colliding with. 
	int shootableMask;


	NetworkShooter shooter;
	ObjectPooler objPooler;

	IEnumerator Start()
	{
		shooter = GetComponent<NetworkShooter>();
		objPooler = GetComponent<ObjectPooler>();

		fireRate = shooter.firerate;
		damagePerShot = shooter.damage;

		effectsAudio = GetComponent<AudioSource>();

		yield return new WaitForSeconds(0.1f);//wait for character spawn

		if (!GetComponent<PlayerModeNet>().gyro)
		{
			particles = tdParticles;
			gunLine = tdGunLine;

		}else
		{
			particles = gyParticles;
			gunLine = gyGunLine;

		}



		//int returns bitvalue
		shootableMask = LayerMask.GetMask("Shootable");//store the layermask on a bitvalue


	}

	private void FixedUpdate()
	{
		if (!isLocalPlayer || !GetComponent<PlayerNet>().isPlaying)//prevent the player to take input before the game starts!! Or when other players are just entering the scene
			return;

		timer += Time.deltaTime;

		if (!GetComponent<PlayerModeNet>().gyro)
		{
			TopDownShoot();
		}




	}

	void TopDownShoot()
	{
		Vector3 leftJoystickInput = leftJoystick.GetInputDirection();
		Vector3 rightJoystickInput = rightJoystick.GetInputDirection();

		float leftX = leftJoystickInput.x;
		float leftZ = leftJoystickInput.y;


		float rightX = rightJoystickInput.x;
		float rightZ = rightJoystickInput.y;


		//if player is only rotating and just firing the gun
		if (leftJoystickInput == Vector3.zero && rightJoystickInput != Vector3.zero)
		{

			float angle = Mathf.Atan2(rightZ, rightX);
			rightX = rightX * Mathf.Abs(Mathf.Cos(angle));

			rightZ = rightZ * Mathf.Abs(Mathf.Sin(angle));

			Vector3 targetPos = transform.position;


			targetPos.x += rightX;
			targetPos.z += rightZ;

			Vector3 rotation = (targetPos - transform.position);


			if (timer >= fireRate && Time.timeScale != 0)
			{
				Shoot(tdGunEnd);

				timer = 0f;
			}

			if (rotation != Vector3.zero)
			{
				rotationTarget.localRotation = Quaternion.Slerp(rotationTarget.localRotation, Quaternion.LookRotation(rotation), rotationSpeed * Time.deltaTime);
			}
		}








		if (leftJoystickInput != Vector3.zero && rightJoystickInput != Vector3.zero)
		{

			float angle = Mathf.Atan2(rightZ, rightX);
			rightX = rightX * Mathf.Abs(Mathf.Cos(angle));

			rightZ = rightZ * Mathf.Abs(Mathf.Sin(angle));



			if (timer >= fireRate && Time.timeScale != 0)
			{
				Shoot(tdGunEnd);

				timer = 0f;
			}

			//rotate at the same time while circular strafing
			Vector3 targetPos = transform.position;


			targetPos.x += rightX;
			targetPos.z += rightZ;

			Vector3 rotation = (targetPos - transform.position);


			//rotation 
			if (rotation != Vector3.zero)
			{
				rotationTarget.localRotation = Quaternion.Slerp(rotationTarget.localRotation, Quaternion.LookRotation(rotation), rotationSpeed * Time.deltaTime);
			}




		}
	}

	public void GyroShoot()
	{
		if (!isLocalPlayer || !GetComponent<PlayerNet>().isPlaying)//prevent the player to take input before the game starts!! Or when other players are just entering the scene
			return;

		Shoot(gyGunEnd);

	}



	// CMDs are called by everyone but executed on server. ClientRpc are called by server and exectuted on all clients
	//Cmd on shoot will eventually called the ClientRPC which will play the effects on all clients. 
	[Command]
	void CmdOnShoot(Vector3 pos, Vector3 gunEnd)
	{

		RpcShootEffects(pos, gunEnd);

	}

	[ClientRpc]
	void RpcShootEffects(Vector3 pos, Vector3 gunEnd)
	{
		//For optimization we are using different system to spwan the muzzle flash...
		//This way its better approach.

		particles.Play();

		effectsAudio.clip = laserShoot;
		effectsAudio.Play();



		gunLine.enabled = true;

		gunLine.GetComponent<LineRenderer>().positionCount = 2;
		gunLine.GetComponent<LineRenderer>().SetPosition(0, gunEnd);
		gunLine.GetComponent<LineRenderer>().SetPosition(1, pos);

		StartCoroutine(DisableLaser());


	}

	IEnumerator DisableLaser()
	{
		yield return new WaitForSeconds(0.1f);

		gunLine.enabled = false;

	}


	[Command]
	void CmdOnHit(Vector3 pos, Vector3 normal)
	{

		RpcHitEffects(pos, normal);

	}

	[ClientRpc]
	void RpcHitEffects(Vector3 pos, Vector3 normal)
	{
		ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("Spark", pos, Quaternion.LookRotation(normal), 2f);

	}




	[Client]
	public void Shoot(GameObject gunEnd)
	{
		//So, what we are doing here is when the COMAND to shoot is called, displaying particles, doing sounds etc, this CLIENTRPC function is called. Than......

		//end of the laser when nothing is hit
		Vector3 hitPoint = gunEnd.transform.position + gunEnd.transform.forward * range;

		//perfomr raycasting...The idea is when we shoot, we test if our ray collides with something with already RaycastHit initialized..
		//So point our at the positon of the collision.
		//after the ray hits somethig, it returns true or false
		if (Physics.Raycast(gunEnd.transform.position, gunEnd.transform.forward, out shootHit, range, mask))
		{
			hitPoint = shootHit.point;

			if(shootHit.collider.tag == "Player")//the player prefab will need "Player" tag
            {
				//Call the CMD to test which player we are shooting from localplayer
				CmdPlayerShot(shootHit.collider.name, damagePerShot, transform.name);
			}

			//Call the Cmd hit effect to sync hit impact 
			CmdOnHit(shootHit.point, shootHit.normal);

		}

		//Call the Cmd version of the effect shoot. So when this pasiicular player shoots, the CMD version of the particle shoot is called. And this will sync up
		//by calling the ClientRPCs
		CmdOnShoot(hitPoint, gunEnd.transform.position);

	}


	[Command]
	void CmdPlayerShot(string playerId, float damage, string sourceID)// The anchor id
	{

		PlayerNet player = GameManagerNet.instance.GetPlayer(playerId);

		//the server player and the local player becomes target and source. Or A and B
		//damage and source come from this player's own server-side state
		player.RpcTakeDamage(damagePerShot, transform.name);


	}
}
