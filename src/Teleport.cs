/*
 * Pad that teleports the player after they wait on it. Entering resets timer and plays the
 * effects. Update opens a window from 5 to 8 seconds after that reset, and during it OnTriggerStay
 * moves the player 3 units above teleportLocation.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public ParticleSystem particles;
    public ParticleSystem verticleLines;
    public ParticleSystem smoke;
    AudioSource powerupSound;
    public Transform teleportLocation;
    bool canTeleport;
    float timer;


    void Start()
    {
        powerupSound = GetComponent<AudioSource>();
        canTeleport = false;
    }

    void Update()
    {
        // timer runs from scene start, so the window also opens 5 seconds after start, before
        // anyone has entered.
        timer += Time.deltaTime;
        
        if(timer >= 5 && timer < 8) 
        { 
            canTeleport = true; 
        }
        else
        {
            canTeleport = false;
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            timer = 0f;
            canTeleport = false;
            powerupSound.Play();
            particles.Play();
            verticleLines.Play();
        }
    }
    
    void OnTriggerStay(Collider other)
    {
        if(canTeleport && other.tag == "Player")
        {
            other.transform.position = teleportLocation.position + new Vector3(0, 3, 0);
            canTeleport = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            canTeleport = false;
            powerupSound.Stop();
            particles.Stop();
            verticleLines.Stop();
        }
    }
}
