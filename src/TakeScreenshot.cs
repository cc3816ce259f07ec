using UnityEngine;
using UnityEngine.UI;


[ExecuteInEditMode]
public class TakeScreenshot : MonoBehaviour
{
    int screenshotIndex = 0;
    public int supersize = 4;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Backslash))
        {
            Take();
        }
    }
    /// <summary>
    /// Also reachable from the component's context menu, so a capture can be taken without the key.
    /// </summary>
    [ContextMenu("Take screenshot")]
    public void Take()
    {

        // The index is incremented inside the file name, so the log line below names the one just
        // saved as the index less one.
        Application.CaptureScreenshot("Screenshot_" + screenshotIndex++ + ".png", supersize);
        Debug.Log("Screenshot saved: Screenshot_" + (screenshotIndex - 1) + ".png");
    }
}
