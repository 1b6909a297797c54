/*
 * Shows a text, given directly or by string index, by fading the background and label in together,
 * holding for 1.5 seconds, fading out in 0.1 steps, and then destroying the whole object.
 */
using UnityEngine;
using System.Collections;

public class Warning_Popup : MonoBehaviour 
{
    public UI2DSprite m_BgSprite    = null;
    public UILabel    m_Label       = null;

    private float m_fWaitTime   = 1.5f;
    private float m_fFadeSpeed  = 0.01f;

	public void Play(string text)
    {
        CommonPlay(text);
    }

    public void Play(int iIndex)
    {
        CommonPlay( Manager.Get_String_Index( iIndex ) );
    }

    private void CommonPlay(string text)
    {
        m_Label.text = text;
        m_BgSprite.alpha = 0.0f;
        m_Label.alpha = 0.0f;
        StartCoroutine("PlayAnimation");
    }

    private IEnumerator PlayAnimation()
    {
        // Both alphas change together, with each step followed by a 0.01-second wait. The label's
        // alpha alone decides when each loop ends.
        while(m_Label.alpha < 1.0f)
        {
            m_BgSprite.alpha += 0.1f;
            m_Label.alpha += 0.1f;
            yield return new WaitForSeconds(m_fFadeSpeed);
        }

        yield return new WaitForSeconds(m_fWaitTime);

        while(m_Label.alpha > 0.0f)
        {
            m_BgSprite.alpha -= 0.1f;
            m_Label.alpha -= 0.1f;
            yield return new WaitForSeconds(m_fFadeSpeed);
        }

        Destroy(gameObject);
        yield return null;
    }
}
