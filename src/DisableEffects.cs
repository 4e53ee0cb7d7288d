/*
 * Hides the gun's line renderer about 0.2 seconds after it is switched on, so a shot trace only
 * flashes briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableEffects : MonoBehaviour
{
    LineRenderer gunLine;

    // Start is called before the first frame update
    void Start()
    {
        gunLine = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the line stays visible, a new timer starts every frame; the first one to finish
        // hides it and stops the others.
        if (gunLine.enabled)
        {
            // After a little bit: Disable the gun effect
            StartCoroutine(DisableShootEffect());
        }
    }

    // Coroutine
    private IEnumerator DisableShootEffect()
    {
        yield return new WaitForSeconds(0.2f);
        gunLine.enabled = false;
        StopAllCoroutines();
    }
}
