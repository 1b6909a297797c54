/*
 * While enabled, steps the SpriteRenderer through frames at fps frames per second, either looping
 * or holding the last frame. Optionally it fades alpha to zero and then returns DestroyObject to
 * Pool_Manager. Frame timing and fade timing both accumulate Time.deltaTime inside the same inner
 * wait loop.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimator : MonoBehaviour
{
    public bool LoopAnimation = false;
    public bool FadeOut = false;
    public float FadeOutStartTime;
    public float FadeOutDurationTime;
    public GameObject DestroyObject = null;
    public int fps;
    public Sprite[] frames;
    
    private void OnEnable()
    {
        StartCoroutine( "PlayAnimation" );
    }

    private IEnumerator PlayAnimation()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        int currentFrame            = 0;
        float FadeOut_deltaTime     = 0.0f;
        float timer                 = 0;
        // Seconds per frame; for example, an fps of 20 gives 0.05.
        float delay                 = 1 / (float)fps;
        float fAlpha                = 1.0f;

        spriteRenderer.sprite       = frames[currentFrame];
        spriteRenderer.color        = new Color( 1.0f, 1.0f, 1.0f, fAlpha );
        while(isActiveAndEnabled)
        {
            // Fade time counts from enable. Once it passes FadeOutStartTime, each update lowers
            // alpha by deltaTime / FadeOutDurationTime, so a full fade takes FadeOutDurationTime
            // seconds.
            while(timer <= delay)
            {
                timer += Time.deltaTime;
                if( FadeOut == true )
                {
                    FadeOut_deltaTime += Time.deltaTime;
                    if( FadeOut_deltaTime >= FadeOutStartTime )
                    {
                        float fClamp_Alpha = Mathf.Clamp01( fAlpha - Time.deltaTime / FadeOutDurationTime );

                        if( fAlpha != fClamp_Alpha )
                        {
                            fAlpha = fClamp_Alpha;
                            spriteRenderer.color = new Color( 1.0f, 1.0f, 1.0f, fAlpha );
                            // At zero alpha the coroutine ends, releasing DestroyObject if it is
                            // set; otherwise the object stays invisible on its last frame.
                            if( fAlpha <= 0.0f )
                            {
                                if( null != DestroyObject )
                                {
                                    Pool_Manager.ReleaseObject( DestroyObject );
                                }
    	                        yield break;
                            }
                        }
                    }
                }
                yield return 0.0f;
            }
            // Drains whole frame intervals so a long update advances several frames. For example,
            // with a delay of 0.05 and a timer of 0.12, it moves two frames and keeps 0.02.
            while(timer > delay)
            {
                timer -= delay;
                currentFrame ++;

                if(currentFrame >= frames.Length)
                {
                    if(LoopAnimation == true)
                    {
                        currentFrame = 0;
                    }
                    else
                    {
                        // Without looping, the animation stays on the last frame.
                        currentFrame = frames.Length - 1;
                    }
                }
            }
            spriteRenderer.sprite = frames[currentFrame];
        }
    }
}
