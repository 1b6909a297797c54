/*
 * Captures the screen into openning.png, the file name the shop share methods use.
 */
using UnityEngine;

public class GetScreenshot : MonoBehaviour 
{
    public void CaptureScreenShot()
    {
        Application.CaptureScreenshot("openning.png");
    }
}
