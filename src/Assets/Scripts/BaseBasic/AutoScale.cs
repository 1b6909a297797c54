/*
 * On start, stretches this object's local scale along one axis so the axis where the screen is
 * relatively larger than an 800x480 reference grows to match.
 */
using UnityEngine;

public class AutoScale : MonoBehaviour {

    void    Start ()
    {
        float   fWidthCalc  = (float)UnityEngine.Screen.width   / 800.0f;
        float   fHeightCalc = (float)UnityEngine.Screen.height  / 480.0f;

        // Example: a 1600x1200 screen gives ratios 2.0 and 2.5, so Y is scaled by 2.5 / 2.0 =
        // 1.25; equal ratios leave the scale untouched.
        if( fWidthCalc < fHeightCalc )
        {
            float   fScaleVal   = fHeightCalc / fWidthCalc;

            gameObject.transform.localScale = new Vector3( 1.0f, fScaleVal, 1.0f );
        }
        else if( fWidthCalc > fHeightCalc )
        {
            float   fScaleVal   = fWidthCalc / fHeightCalc;

            gameObject.transform.localScale = new Vector3( fScaleVal, 1.0f, 1.0f );
        }
    }
}
