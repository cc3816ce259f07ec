/*
 * Swings a car door between its starting local rotation and a rotation turned 90 degrees about the
 * car root's up axis, animating the change in a coroutine whenever IsOpened changes.
 */
using UnityEngine;
using System.Collections;

public class CarInteractiveDoor : MonoBehaviour
{
    private bool _isOpened;
    private Quaternion _closedRot, _openedRot;

    public bool IsOpened
    {
        get
        {
            return _isOpened;
        }
        set
        {
            // A coroutine starts only on a real change, so assigning the current value again does
            // nothing.
            if (_isOpened != value)
            {
                if (value)
                {
                    StartCoroutine(OpenDoor());
                }
                else
                {
                    StartCoroutine(CloseDoor());
                }
            }
            _isOpened = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        _closedRot = transform.localRotation;
        // A door on the root's negative-x side turns +90 degrees and any other door turns -90, so
        // doors on opposite sides swing in opposite directions; the root's up axis is converted
        // into the door's local space because the turn is applied after localRotation.
        if (transform.root.InverseTransformPoint(transform.position).x < 0)
        {
            _openedRot = transform.localRotation * Quaternion.AngleAxis(90, transform.InverseTransformVector(transform.root.up));
        }
        else
        {
            _openedRot = transform.localRotation * Quaternion.AngleAxis(-90, transform.InverseTransformVector(transform.root.up));
        }
    }

    IEnumerator OpenDoor()
    {
        float lerpVol = 0f;

        while (lerpVol < 1)
        {
            // Adding fixedDeltaTime * 3 per physics step takes about a third of a second; at 0.02
            // that is 17 steps, reaching 1.02 before the snap to the exact end rotation.
            lerpVol += Time.fixedDeltaTime * 3;
            transform.localRotation = Quaternion.Lerp(_closedRot, _openedRot, lerpVol);
            yield return new WaitForFixedUpdate();
        }
        transform.localRotation = _openedRot;
    }

    IEnumerator CloseDoor()
    {
        float lerpVol = 0f;

        while (lerpVol < 1)
        {
            lerpVol += Time.fixedDeltaTime * 3;
            transform.localRotation = Quaternion.Lerp(_openedRot, _closedRot, lerpVol);
            yield return new WaitForFixedUpdate();
        }
        transform.localRotation = _closedRot;
    }
}
