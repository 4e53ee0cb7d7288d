/*
 * Spins the object about local z at 180 × speed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speed;

    void Update ()
    {
        transform.Rotate(new Vector3(0, 0, -180) * Time.deltaTime * speed);
    }
}
