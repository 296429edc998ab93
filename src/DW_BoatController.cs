using UnityEngine;

/// <summary>
/// The player's boat: steering (ctrldir), throttle (motodir) and brake drive it through its Rigidbody,
/// capped at maxRigidbodyVelocity and turning by RotationSpeed. A kinematic Rigidbody holds it still.
/// </summary>
public class DW_BoatController : MonoBehaviour
{
    private static DW_BoatController _instance;

    public float ctrldir;
    public float motodir;
    public bool onBrakeState;

    public float maxRigidbodyVelocity = 20;
    public float RotationSpeed = 10;
    public float acceleration = 10;
    public float brakeDeceleration = 30;
    public float waterDeceleration = 3;
    public float turnDegreesPerHandling = 6;
    public float MovementSpeed;

    public SmoothFollow shipCamera;
    public LookPark boatLookPark;
    public string[] shipCameraNames = { "Follow", "Bow" };
    public int shipCameraIndex;

    private Rigidbody boatRigidbody;

    public static DW_BoatController GetSingle()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
        boatRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (boatRigidbody == null || boatRigidbody.isKinematic)
        {
            MovementSpeed = 0;
            return;
        }
        float speed = Vector3.Dot(boatRigidbody.velocity, transform.forward);
        if (onBrakeState)
        {
            speed = Mathf.MoveTowards(speed, 0, brakeDeceleration * Time.deltaTime);
        }
        else if (motodir.FloatEqule(0))
        {
            speed = Mathf.MoveTowards(speed, 0, waterDeceleration * Time.deltaTime);
        }
        else
        {
            speed += motodir * acceleration * Time.deltaTime;
        }
        speed = Mathf.Clamp(speed, -maxRigidbodyVelocity * 0.5f, maxRigidbodyVelocity);

        // Turning needs way on the boat, and reverses with it.
        if (Mathf.Abs(speed) > 0.1f)
        {
            transform.Rotate(0, ctrldir * RotationSpeed * turnDegreesPerHandling * Mathf.Sign(speed) * Time.deltaTime, 0);
        }
        boatRigidbody.velocity = transform.forward * speed;
        MovementSpeed = Mathf.Abs(speed);
    }

    /// <summary>
    /// Switches between the follow view and the bow view.
    /// </summary>
    public void NextShipCamera()
    {
        shipCameraIndex = (shipCameraIndex + 1) % shipCameraNames.Length;
        shipCamera.ChangeCameraByName(shipCameraNames[shipCameraIndex]);
    }
}
