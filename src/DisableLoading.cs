/*
 * Hides its own GameObject 0.2 seconds after it starts, in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisableLoading : MonoBehaviour
{
    IEnumerator Start ()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
