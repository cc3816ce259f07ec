/*
 * Holds the inspector-assigned points and doors of one car and exposes them read-only;
 * CharSitInCarController reads them to pick an approach side, to place the seated character and to
 * open and close doors.
 */
using UnityEngine;

public class CarSeatsSystem : MonoBehaviour
{
    [SerializeField]
    private Transform _driverEnterPoint;

    [SerializeField]
    private Transform _driverPassangerEnterPoint;

    [SerializeField]
    private Transform _driverSeatPlace;

    [SerializeField]
    private CarInteractiveDoor _driverDoor;

    [SerializeField]
    private CarInteractiveDoor _driverPassangerDoor;


    /// <summary>
    /// Serves as the approach point for a character on the car root's negative-x side and also as
    /// the point used when leaving the seat.
    /// </summary>
    public Transform DriverEnterPoint
    {
        get
        {
            return _driverEnterPoint;
        }
    }

    public Transform DriverPassangerEnterPoint
    {
        get
        {
            return _driverPassangerEnterPoint;
        }
    }

    public Transform DriverSeatPlace
    {
        get
        {
            return _driverSeatPlace;
        }
    }

    public CarInteractiveDoor DriverDoor
    {
        get
        {
            return _driverDoor;
        }
    }

    public CarInteractiveDoor DriverPassangerDoor
    {
        get
        {
            return _driverPassangerDoor;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
