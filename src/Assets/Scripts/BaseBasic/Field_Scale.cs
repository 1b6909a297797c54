/*
 * On start, when the screen is proportionally narrower than 800x480, shrinks X and Y uniformly by
 * the width ratio over the height ratio; wider screens keep their scale.
 */
using UnityEngine;

public class Field_Scale : MonoBehaviour {

	void Start () {
        float fWidthCalc  = (float)UnityEngine.Screen.width   / 800.0f;
        float fHeightCalc = (float)UnityEngine.Screen.height  / 480.0f;

        if( fWidthCalc < fHeightCalc )
        {
            float   fScaleVal = fWidthCalc / fHeightCalc;
            gameObject.transform.localScale = new Vector3( fScaleVal, fScaleVal, 1.0f );
        }
	}
}
