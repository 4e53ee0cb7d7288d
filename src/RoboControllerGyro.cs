/*
 * Moves a robot from a virtual joystick in directions relative to the camera. Each frame Update
 * reads the stick and clamps its length to 1. It then turns the input into the camera's horizontal
 * plane and translates the robot in world space at moveSpeed. FixedUpdate hides RoboShootG's laser
 * effects whenever the last polled input is zero.
 */
using UnityEngine;


public class RoboControllerGyro : MonoBehaviour
{
    public static RoboControllerGyro instance;

    public int roboNumber = 1;
    public float moveSpeed = 6f;

    public VirtualJoystickG joystick;
    private Rigidbody rigidBody;

    public Transform camTransform;
    Vector3 dir;


    private void Awake()
    {
        instance = this;
        rigidBody = GetComponent<Rigidbody>();
        
        if (SaveManager.Instance.IsLevelBonusUnlocked(1))
        {
            moveSpeed = 7.8f;
        }
        else
        {
            moveSpeed = 6f;
        }
    }

    public Vector3 MoveVector{ get; set;}

    void Update()
    {
        MoveVector = PollInput();
        MoveVector = RotateWithView();
        Move();
    }

    private void Move()
    {
        rigidBody.transform.Translate(MoveVector * moveSpeed * Time.deltaTime, Space.World);
    }

    private Vector3 PollInput()
    {
        dir = Vector3.zero;


        dir.x = joystick.Horizontal();
        dir.z = joystick.Vertical();


        // Clamps diagonals to unit length, so (1, 1) becomes about (0.71, 0.71); smaller inputs
        // keep their size for analogue speed.
        if (dir.magnitude > 1)
        {
            dir.Normalize();
        }

        return dir;
    }

    private void FixedUpdate()
    {
        if (dir == Vector3.zero)
        {
            
            RoboShootG.instance.DisableEffects();
        }
    }

    /// <summary>
    /// Flattens the camera-space direction and restores the stick's length. On a frame with no
    /// cached camera it stores Camera.main and returns the input unrotated.
    /// </summary>
    private Vector3 RotateWithView()
    {
        if (camTransform != null)
        {
            Vector3 dir = camTransform.TransformDirection(MoveVector);
            dir.Set(dir.x, 0, dir.z);
            return dir.normalized * MoveVector.magnitude;
        }
        else
        {
            camTransform = Camera.main.transform;
            return MoveVector;
        }
        
    }
}
