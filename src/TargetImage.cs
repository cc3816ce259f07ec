/*
 * Once a second, finds and caches the Player-tagged object's ThirdPersonCharacter. After that it
 * shows the attached Image and sets the static IsAimModeOn only while that character is active and
 * enabled and holds a RangedWeapon; otherwise it hides the image and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class TargetImage : MonoBehaviour {

    Image _image;

    ThirdPersonCharacter _playerPersonal;

    private static bool _isAimModeOn = false;
    public static bool IsAimModeOn {
        get {
            return _isAimModeOn;
        }
    }
	// Use this for initialization
	void Start () {
        _image = GetComponent<Image>();
        // Work runs immediately and then every second, so changes to the weapon appear after up to
        // a second's delay.
        InvokeRepeating("Work",0,1);
	}

    void Work()
    {
        // The call that finds the player leaves the image as it is; the first update comes on the
        // next tick.
        if (_playerPersonal == null)
        {
            if (GameObject.FindGameObjectWithTag("Player") && GameObject.FindGameObjectWithTag("Player").GetComponent<ThirdPersonCharacter>())
            {
                _playerPersonal = GameObject.FindGameObjectWithTag("Player").GetComponent<ThirdPersonCharacter>();
            }
        }
        else
        {
            if (_playerPersonal.currentWeapon && _playerPersonal.currentWeapon is RangedWeapon && _playerPersonal.isActiveAndEnabled)
            {
                _image.enabled = true;
                _isAimModeOn = true;
            }
            else
            {
                _image.enabled = false;
                _isAimModeOn = false;
            }
        }
    }
}
