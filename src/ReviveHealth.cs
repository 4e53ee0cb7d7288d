/*
 * Health pad that heals the player while they stand in its trigger. Entering starts HealthRevive,
 * which adds a tenth of the saved maximum health each second for five seconds, capped at that
 * maximum. Leaving stops the effects and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReviveHealth : MonoBehaviour
{
    public ParticleSystem baseCircle;
    public ParticleSystem particles;
    public ParticleSystem stretchLines;
    AudioSource powerupSound;
    /// <summary>
    /// This is cleared on first entry and again on exit, so the pad heals at most once.
    /// </summary>
    bool canRevive = true;
    Coroutine reviveRoutine;

    void Start()
    {
        powerupSound = GetComponent<AudioSource>();
        baseCircle.Play();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && canRevive)
        {
            powerupSound.Play();
            particles.Play();
            stretchLines.Play();
            reviveRoutine = StartCoroutine(HealthRevive(other));
            canRevive = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            // baseCircle is stopped as well, so the pad's idle effect stays off once the player
            // leaves.
            baseCircle.Stop();
            powerupSound.Stop();
            particles.Stop();
            stretchLines.Stop();
            canRevive = false;
            if(reviveRoutine != null)
                StopCoroutine(reviveRoutine);
        }
    }

    IEnumerator HealthRevive(Collider other)      
    {
        RoboHealth health = other.GetComponent<RoboHealth>();
        yield return new WaitForSeconds(1f);
        CheckHealthIfFull(health);
        yield return new WaitForSeconds(1f);
        CheckHealthIfFull(health);
        yield return new WaitForSeconds(1f);
        CheckHealthIfFull(health);
        yield return new WaitForSeconds(1f);
        CheckHealthIfFull(health);
        yield return new WaitForSeconds(1f);
        CheckHealthIfFull(health);
    }

    void CheckHealthIfFull(RoboHealth health)
    {
        // With a saved health of 100, each tick adds 10, so five ticks restore up to 50.
        health.currentHealth += SaveManager.Instance.state.health / 10f;
        if(health.currentHealth >= SaveManager.Instance.state.health)
            health.currentHealth = SaveManager.Instance.state.health;
        health.SetHealthUI();
        
    }
}
