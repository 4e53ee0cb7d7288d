/*
 * Moves the local player each physics step, using either the on-screen joysticks or tilt mode
 * relative to the camera. FixedUpdate acts only for the local player while PlayerNet.isPlaying is
 * true, then branches on PlayerModeNet.gyro. In joystick mode the left stick moves the player in
 * its own facing frame. rotationTarget turns toward that input only while the right stick is idle.
 * Tilt mode reads the joystick, rotates the input into the camera's flattened frame and translates
 * the transform.
 */
using UnityEngine;
using UnityEngine.Networking;
public class PlayerMovementNet : NetworkBehaviour
{
    public Vector3 MoveVector { get; set; }
    Vector3 leftJoystickInput, rightJoystickInput, dir;
    public LeftJoystick leftJoystick; // Reference to the left joystick (which moves player)
    public RightJoystick rightJoystick; // Reference to the right joystick
    private Rigidbody rigidBody; // The player's rigidbody
    public Transform rotationTarget; // Rotates the target
    public VirtualJoystickG joystick;
    public Transform camTransform; // Camera transform
    public float moveSpeed = 6f; // Movement speed, can be changed in the inspector
    public int rotationSpeed = 8; // Rotation speed, can also be changed in the insepctor
                                  // Start is called before the first frame update
    void Start()
    {
        rigidBody = this.GetComponent<Rigidbody>(); // Assigns rigidBody to the gameObject's rigidbody, so I can reference it later

    }

    private void FixedUpdate()
    {
        // Remote copies of this player would otherwise read this device's joysticks, so only the
        // owning instance moves itself.
        if (!isLocalPlayer || !GetComponent<PlayerNet>().isPlaying) return;

        if (!GetComponent<PlayerModeNet>().gyro)
            TopDownMovement();
        else
            GyroMovement();
    }
    void TopDownMovement()
    {
        leftJoystickInput = leftJoystick.GetInputDirection();
        rightJoystickInput = rightJoystick.GetInputDirection();

        float leftHorizontal = leftJoystickInput.x;
        float leftVertical = leftJoystickInput.y;
        float rightHorizontal = rightJoystickInput.x;
        float rightVertical = rightJoystickInput.y;

        float movementAngle; //Stores the angle the player will be moving

        #region Prop Movement - Left analog active, right analog inactive
        // Left analog active, right analog inactive
        if (leftJoystickInput != Vector3.zero && rightJoystickInput == Vector3.zero)
        {
            // Each axis is scaled by the absolute cosine or sine of its angle, so diagonals are
            // not faster. For input (1,1) the angle is 45°, so both become about 0.707 and the
            // length is 1 instead of 1.414. A pure axis input such as (1,0) is unchanged.
            movementAngle = Mathf.Atan2(leftVertical, leftHorizontal);
            leftHorizontal *= Mathf.Abs(Mathf.Cos(movementAngle));
            leftVertical *= Mathf.Abs(Mathf.Sin(movementAngle));
            leftJoystickInput = new Vector3(leftHorizontal, 0, leftVertical);
            // Converts the input from the player's local axes to world axes, so the movement
            // follows the player's facing before moveSpeed scales it.
            leftJoystickInput = transform.TransformDirection(leftJoystickInput);
            leftJoystickInput *= moveSpeed;


            // Our vector will hold the NEW position that we're going to add on
            Vector3 newVector = transform.position;
            // These use the rescaled but untransformed stick values, so finalVector works out to
            // (leftHorizontal, 0, leftVertical).
            newVector.x += (leftHorizontal);
            newVector.z += (leftVertical);

            // Our final vector will contain the NEW POS - CURRENT POS
            // Thus showing the difference in the movement and setting
            // it to our finalVector
            Vector3 finalVector = newVector - transform.position;

            // Only rotate towards the movement direction when there is one
            if (finalVector != Vector3.zero)
            {
                // Inside FixedUpdate, Time.deltaTime equals the fixed step. With rotationSpeed 8
                // and a 0.02 s step, t is 0.16, so each step covers 16% of the remaining angle.
                rotationTarget.localRotation = Quaternion.Slerp(
                rotationTarget.localRotation,
                Quaternion.LookRotation(finalVector),
                rotationSpeed * Time.deltaTime);
            }

            // Moves the transform directly rather than through forces. At full input, 6 × 0.02
            // gives 0.12 units per step.
            rigidBody.transform.Translate(leftJoystickInput * Time.fixedDeltaTime, Space.World);


        }
        #endregion

        #region Player Movement - Both analogs active
        // Both sticks held: same movement, but the model keeps its current heading.
        if (leftJoystickInput != Vector3.zero && rightJoystickInput != Vector3.zero) // If both joysticks are being used
        {
            movementAngle = Mathf.Atan2(leftVertical, leftHorizontal);
            leftHorizontal *= Mathf.Abs(Mathf.Cos(movementAngle));
            leftVertical *= Mathf.Abs(Mathf.Sin(movementAngle));
            leftJoystickInput = new Vector3(leftHorizontal, 0, leftVertical);
            leftJoystickInput = transform.TransformDirection(leftJoystickInput);
            leftJoystickInput *= moveSpeed;

            rigidBody.transform.Translate(leftJoystickInput * Time.fixedDeltaTime, Space.World);



        }

        #endregion
    }

    void GyroMovement()
    {
        // RotateWithView reads MoveVector, so PollInput must store it first.
        this.MoveVector = PollInput();
        this.MoveVector = RotateWithView();
        Move();
    }
    void Move()
    {
        // MoveVector is already turned into the camera's world frame, so it moves in world space.
        rigidBody.transform.Translate(MoveVector * moveSpeed * Time.deltaTime, Space.World);
    }
    Vector3 PollInput()
    {
        dir = Vector3.zero;
        dir.x = joystick.Horizontal();
        dir.z = joystick.Vertical();

        // Caps the length at 1, so (1,0,1) becomes about (0.707,0,0.707). Smaller analog inputs
        // are kept for slower movement.
        if (dir.magnitude > 1)
            dir.Normalize();
        return dir;
    }
    Vector3 RotateWithView()
    {
        if (camTransform != null)
        {
            Vector3 dir = camTransform.TransformDirection(MoveVector);
            // Dropping y removes the camera's pitch. Renormalizing and multiplying by the input
            // length keeps the speed the same, so a full forward push still has length 1.
            dir.Set(dir.x, 0, dir.z);
            return dir.normalized * MoveVector.magnitude;
        }
        else
        {
            // The first call without a camera caches Camera.main and moves with the input
            // unrotated for that step.
            camTransform = Camera.main.transform;
            return MoveVector;
        }
    }

    void UNetVersion()
    {

    }


    #region Network Methods
    /**
       * @desc  Implements the default OnSerialize method from the NetworkBehavior
       * @param NetworkWritter
       * @param bool
       * @return bool   whether anything was written
       */
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool dirty = false;
        return dirty;
    }

    /**
     * @desc  Implements the default OnDeserialize method from the NetworkBehavior
     * @param NetworkReader
     * @return void   description
     */
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
    #endregion
}
