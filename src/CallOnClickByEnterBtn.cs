/*
 * Each frame, pressing the Submit button runs the same action as a click on CarEnterBtn.inst.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CallOnClickByEnterBtn : MonoBehaviour
{


    void Start()
    {
    }

    
    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Submit")){
            CarEnterBtn.inst.OnClick();
        }
    }
}
