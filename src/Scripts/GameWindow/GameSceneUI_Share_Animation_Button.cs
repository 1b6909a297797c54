/*
 * Share button that caches its own button and sprite on Start and passes clicks to
 * CommonModule.Share_Recoding.
 */
using UnityEngine;

public class GameSceneUI_Share_Animation_Button : MonoBehaviour
{
    public GameSceneUI_Result_Reward_Etc_Bt_Ani aniObject;
    public UILabel     textLabel;

    private UI2DSprite         sprite;
    private Jalteren_UIButton button;
    // Use this for initialization
    void Start ()
    {
        button = GetComponent<Jalteren_UIButton>();
        sprite = GetComponent<UI2DSprite>();

    }

    public void ClickShareRecoding()
    {
        CommonModule.Share_Recoding();
    }
}
