using UnityEngine;

public class Share_Animation_Button_Ani : MonoBehaviour
{
    private UI2DSprite spriteBody;

    private bool directionScale;
    private float updateTime;

    private bool isPlay = true;

    void Start() 
    {
        spriteBody = GetComponent<UI2DSprite>();
    }

    /// <summary>
    /// Resets scale to 1 so the greyed button doesn't freeze mid-pulse.
    /// </summary>
    public void Disable()
    {
        isPlay = false;

        spriteBody.transform.localScale = new Vector3(1,1,1);
        spriteBody.color = Color.gray;
    }

    void Update() 
    {
        if(!isPlay) return;

        // Steps at most once per 0.01 seconds, so at 60 fps it steps every frame.
        if(updateTime < Time.time)
        {
            updateTime = Time.time + 0.01f; 
            Vector3 scale = spriteBody.transform.localScale;

            if(directionScale == false)
            {
                scale.x -= 0.005f;
                scale.y -= 0.005f;
            }
            else
            {
                scale.x += 0.005f;
                scale.y += 0.005f;
            }

            // Scale pulses between about 0.96 and 1.0 in 0.005 steps. It may slightly overshoot
            // either bound before turning.
            if( scale.x < 0.96f )
            {
                directionScale = true;
            }
            else if( scale.x > 1.0f )
            {
                directionScale = false;
            }

            spriteBody.transform.localScale = new Vector3(scale.x , scale.y , scale.z);
        }
    }

}
