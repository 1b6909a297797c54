using UnityEngine;

public class Share_Animation_Button : MonoBehaviour {

    public Share_Animation_Button_Ani                               aniObject;
    public UILabel                                                  textLabel;

    private UI2DSprite sprite;
    private Jalteren_UIButton button;

	void Start () {
        button = GetComponent<Jalteren_UIButton>();
        sprite = GetComponent<UI2DSprite>();
	}

    /// <summary>
    /// Nothing here re-enables the button, so sharing works once per load.
    /// </summary>
    public void ClickShareRecoding()
    {
        button.enabled = false;

        sprite .color         = Color.gray;
        textLabel.color = Color.gray;

        // Stops the pulse and resets its scale before sharing starts.
        aniObject.Disable();

        CommonModule.Share_Recoding();
    }

}
