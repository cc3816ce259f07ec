/*
 * Moves a character into a car's driver seat and back out, using _curState as a state machine
 * stepped from FixedUpdate. State 0 walks to the enter point on the character's side, 1 slides
 * onto the seat, 2 keeps it pinned there, 3 carries it along while it leaves, and 4 ends with the
 * component destroying itself. Setting CurrentCar starts the sequence and Exit begins the way out.
 * The countdown _lerpPosToSeat times both the slide in and the exit.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class CharSitInCarController : MonoBehaviour
{
    private CarSeatsSystem _currentCar;
    private ThirdPersonCharacter _thisCharacter;

    private Transform _pointToMove;
    private Transform _pointToSeat;

    private Rigidbody _carRigidbody;


    public CarSeatsSystem CurrentCar
    {
        get
        {
            return _currentCar;
        }
        set
        {
            _currentCar = value;
            // A null car throws here because value is dereferenced; the root Rigidbody is cached
            // so the exit can carry the character along with the car.
            _carRigidbody = _currentCar.transform.root.GetComponent<Rigidbody>();
        }
    }

    private int _curState;
    private bool _extreamMode;

    public int CurState
    {
        get
        {
            return _curState;
        }
    }

    private CarInteractiveDoor _doorForEnter;

    /// <summary>
    /// This countdown drops by fixedDeltaTime * 2 per physics step; values from its start down to 1
    /// act only as a wait, and below 1 it becomes the lerp factor.
    /// </summary>
    private float _lerpPosToSeat = 1;


    // Use this for initialization
    void Start()
    {
        _thisCharacter = GetComponent<ThirdPersonCharacter>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Work();
    }

    /// <summary>
    /// Acts only while seated. Above a squared car speed of 25, that is faster than 5 units per
    /// second, the exit countdown starts at 1 instead of 3, which skips the wait. The driver door
    /// opens whichever door was used to enter.
    /// </summary>
    public void Exit(bool extreamMode = false)
    {
        if (CurState != 2)
            return;

        SwitchCloth(true);

        _curState = 3;
        _extreamMode = false;

        _lerpPosToSeat = 3;

        if (CurrentCar.transform.root.GetComponent<Rigidbody>().velocity.sqrMagnitude > 25)
        {
            _extreamMode = true;
            _lerpPosToSeat = 1;
        }

        _doorForEnter = CurrentCar.DriverDoor;
        _doorForEnter.IsOpened = true;
    }

    void Update()
    {
        if (_curState == 2)
        {
            // Pinning the character every frame keeps it on the moving seat between physics steps.
            transform.position = _pointToSeat.position;
            transform.rotation = _pointToSeat.rotation;
        } 
    }


    private void Work()
    {
        // The state checks are separate ifs, so a switch from state 0 to 1 lets state 1 run in the
        // same step.
        if (CurrentCar != null)
        {
            if (_curState == 0)
            {
                if (_pointToMove == null)
                {
                    // The side comes from the character's position in the car root's local space:
                    // negative x picks the driver point and door, any other value the passenger
                    // ones.
                    if (CurrentCar.transform.root.InverseTransformPoint(transform.position).x < 0)
                    {
                        _pointToMove = CurrentCar.DriverEnterPoint;
                        _doorForEnter = CurrentCar.DriverDoor;
                    }
                    else
                    {
                        _pointToMove = CurrentCar.DriverPassangerEnterPoint;
                        _doorForEnter = CurrentCar.DriverPassangerDoor;
                    }
                }
                else
                {
                    MoveCharToPoint(_pointToMove);
                }
            }
            if (_curState == 1)
            {
                if (_pointToSeat == null)
                {
                    _pointToSeat = CurrentCar.DriverSeatPlace;
                }
                else
                {
                    if (_lerpPosToSeat > 0)
                    {
                        if (_lerpPosToSeat < 1)
                        {
                            // Lerping from the seat toward the current pose with a shrinking
                            // factor pulls the character closer each step. At a fixedDeltaTime of
                            // 0.02 the counter falls 0.04 per step, so a start of 3 gives 50
                            // waiting steps and 25 sliding steps.
                            transform.position = Vector3.Lerp(_pointToSeat.position, transform.position, _lerpPosToSeat);
                            transform.rotation = Quaternion.Lerp(_pointToSeat.rotation, transform.rotation, _lerpPosToSeat);
                        }
                        _lerpPosToSeat -= Time.fixedDeltaTime * 2;
                    }
                    else
                    {
                        _doorForEnter.IsOpened = false;
                        if (_doorForEnter.GetInstanceID() == CurrentCar.DriverPassangerDoor.GetInstanceID())
                        {
                            CurrentCar.DriverDoor.IsOpened = false;
                        }
                        transform.position = _pointToSeat.position;
                        transform.rotation = _pointToSeat.rotation;
                        _curState = 2;
                        // Cloth stays hidden while the character is seated; Exit turns it back on.
                        SwitchCloth(false);
                    }
                }
            }
            if (_curState == 3)
            {
                if (_pointToSeat == null)
                {
                    _pointToSeat = CurrentCar.DriverEnterPoint;
                }
                else
                {
                    if (_lerpPosToSeat > 0)
                    {
                        if (_lerpPosToSeat < 1)
                        {
                            transform.rotation = Quaternion.Lerp(Quaternion.Euler(0, transform.eulerAngles.y, 0), transform.rotation, _lerpPosToSeat);
                        }
                        // The character moves with the car's velocity during the countdown, which
                        // lasts 1.5 seconds from 3 and 0.5 seconds from 1.
                        transform.position += _carRigidbody.velocity * Time.fixedDeltaTime;
                        _lerpPosToSeat -= Time.fixedDeltaTime * 2;
                    }
                    else
                    {
                        _curState = 4;
                        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                        _thisCharacter.SitInCar(null);
                        if (gameObject.CompareTag("Player"))
                        {
                            CarEnterBtn.inst.SwitchToChar();
                        }
                        // Leaving a car that moves faster than 1 unit per second pushes the
                        // character one unit outward on its side, marks it not standable and gives
                        // every child Rigidbody the car's velocity. Otherwise the door is closed.
                        if (_carRigidbody.velocity.sqrMagnitude > 1)
                        {
                            if (CurrentCar.transform.root.InverseTransformPoint(transform.position).x < 0)
                            {
                                transform.position -= CurrentCar.transform.root.right;
                            }
                            else
                            {
                                transform.position += CurrentCar.transform.root.right;
                            }
                            _thisCharacter.SetIsStandable(false);
                            var rgDoll = _thisCharacter.transform.GetComponentsInChildren<Rigidbody>();
                            foreach (var item in rgDoll)
                            {
                                item.velocity = _carRigidbody.velocity;
                            }
                        }
                        else
                        {
                            _doorForEnter.IsOpened = false;
                        }
                        // Removing this controller makes each instance good for exactly one ride
                        // in and out.
                        Destroy(this);
                    }
                }
            }
        }
    }

    private void SwitchCloth(bool switchOn = true)
    {
        // Inactive children are included, and a Cloth is toggled together with its renderer only
        // when a SkinnedMeshRenderer is on the same transform.
        var cloth = transform.GetComponentsInChildren<Cloth>(true);
        foreach (var item in cloth)
        {
            if (item.transform.GetComponent<SkinnedMeshRenderer>())
            {
                item.transform.GetComponent<SkinnedMeshRenderer>().enabled = switchOn;
                item.enabled = switchOn;
            }
        }
    }


    private void MoveCharToPoint(Transform point)
    {
        var dirVec = (point.position - transform.position);
        var sqrLenDirVec = dirVec.sqrMagnitude;
        var moveVec = Vector3.zero;

        // 0.3 is a squared distance, so the character walks straight at the point until it is
        // within about 0.55 units.
        if (sqrLenDirVec > 0.3f)
        {
            moveVec = dirVec.normalized;
        }
        else
        {
            // Once close, the character moves along the point's forward to turn. When that
            // direction's local z exceeds 0.8, about 37 degrees for an unscaled character, it
            // snaps onto the point, enters state 1 with the countdown at 3 and opens the door.
            moveVec = point.forward;
            if (transform.InverseTransformVector(point.forward).z > 0.8f)
            {
                moveVec = Vector3.zero;
                if (gameObject.CompareTag("Player"))
                {
                    CarEnterBtn.inst.SwitchToCar(CurrentCar.transform.root);
                }

                _curState = 1;

                _lerpPosToSeat = 3;
                
                _doorForEnter.IsOpened = true;

                var forwardCap = point.forward;

                forwardCap.y = 0;
                forwardCap.Normalize();

                if (forwardCap.y == 0)
                {
                    transform.forward = forwardCap;
                }
                transform.position = point.position;

                _thisCharacter.SitInCar(CurrentCar.transform.root);
            }
        }
        _thisCharacter.Move(moveVec, false, false);
    }
}
