/*
 * Picks a target from colliders inside this object's trigger and eases pivotPan toward it each
 * frame. aimPan is turned straight at the target as a helper, and pivotPan follows only while its
 * yaw is within 25 degrees of aimPan's.
 */
using UnityEngine;

public class AutoAim : MonoBehaviour
{
    public Transform myTarget;

    public Transform aimPan;
    public Transform pivotPan;
    private float nextMoveTime;
    public float turnSpeed = 20.0f;
    
    void Update ()
    {
        Aim();
    }

    void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("RoboAI") || other.CompareTag("Player") || other.CompareTag("AutoAimShootable"))
        {
            if(myTarget)
            {
                // This compares signed z offsets, so a candidate at offset 2 replaces a target at
                // offset 5.
                float distanceThisObject = other.transform.position.z - transform.position.z;
                float distanceOtherObject = myTarget.transform.position.z - transform.position.z;
                if(distanceThisObject < distanceOtherObject)
                {
                    myTarget = other.transform;
                }
            }
        }
        if(!myTarget)
        {
            if(other.CompareTag("RoboAI") || other.CompareTag("Player") || other.CompareTag("AutoAimShootable"))
            {
                // The first target must sit within 0.8 units of this object's height.
                if(transform.position.y - other.transform.position.y <= 0.8f && transform.position.y - other.transform.position.y >= -0.8f)
                {
                    myTarget = other.transform;
                }
            }
        }
        else
        {
            if(!myTarget.gameObject.activeSelf)
            {
                myTarget = null;
            }
        }

        
    }

    void OnTriggerExit(Collider other)
    {
        if(other.transform == myTarget)
        {
            myTarget = null;
        }
    }

    void Aim()
    {
        if(myTarget && Time.time >= nextMoveTime)
        {
            aimPan.LookAt(myTarget);
            // Only the yaw is kept, so the pivot never tilts up or down.
            aimPan.eulerAngles = new Vector3(0, aimPan.eulerAngles.y, 0);
            // For example, a pivot at 350° and an aim at 10° give a DeltaAngle of 20, which is
            // inside the ±25 window, so the pivot turns; a 40° gap leaves it still.
            if(Mathf.DeltaAngle(pivotPan.eulerAngles.y, aimPan.eulerAngles.y) >= -25)
            {
                if(Mathf.DeltaAngle(pivotPan.eulerAngles.y, aimPan.eulerAngles.y) <= 25)
                {
                    pivotPan.rotation = Quaternion.Lerp(pivotPan.rotation, aimPan.rotation, Time.deltaTime * turnSpeed);
                }
            }
        }
    }
}
