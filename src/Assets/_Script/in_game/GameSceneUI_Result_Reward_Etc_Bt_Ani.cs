/*
 * Pulses a button's scale between about 0.96 and 1.0 until Disable stops it, resets it to scale 1
 * and grays it.
 */
using UnityEngine;

public class GameSceneUI_Result_Reward_Etc_Bt_Ani : MonoBehaviour 
{
    UI2DSprite spriteBody;

    bool directionScale;
    float updateTime = 0;
    bool isPlay = true;

    void Start()
    {
        spriteBody = GetComponent<UI2DSprite>();
    }

    public void Disable()
    {
        isPlay = false;
        spriteBody.transform.localScale = new Vector3( 1f , 1f , 1); 
        spriteBody.color = Color.gray;
    }

    // Update is called once per frame
    void Update() 
    {
        if( !isPlay ) return;

        // Steps at most once per frame and no more than once per 0.01 seconds, so below 100 frames
        // per second it steps every frame.
        if (updateTime < Time.time)
        {
            const float DF_BT_ANI_UPDATE_TIME = 0.01f;
            const float DF_BT_ANI_SCALE_UPDATE = 0.005f;

            updateTime = Time.time + DF_BT_ANI_UPDATE_TIME;

            Vector3 vScale = spriteBody.transform.localScale;

            if (!directionScale)
            {
                vScale.x -= DF_BT_ANI_SCALE_UPDATE;
                vScale.y -= DF_BT_ANI_SCALE_UPDATE;
            }
            else
            {
                vScale.x += DF_BT_ANI_SCALE_UPDATE;
                vScale.y += DF_BT_ANI_SCALE_UPDATE;
            }

            // Direction flips after a bound is crossed: from 1.0 it shrinks by 0.005 a step to
            // just under 0.96, then grows to just over 1.0.
            if (vScale.x < 0.96f)
            {
                directionScale = true;
            }
            else if (vScale.x > 1.0f)
            {
                directionScale = false;
            }

            spriteBody.transform.localScale = new Vector3( vScale.x , vScale.y , vScale.z); 
        }
    }
}
