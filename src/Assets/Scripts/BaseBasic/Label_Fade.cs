/*
 * While enabled, pulses m_Label's alpha from full down to zero and back in 0.1 steps, one step per
 * m_fDelay seconds. Clearing m_bPlay on disable ends the loop only after the current full cycle.
 */
using UnityEngine;
using System.Collections;

public class Label_Fade : MonoBehaviour 
{
    public UILabel   m_Label    = null;
    private bool    m_bPlay     = false;
    public float    m_fDelay    = 0.020f;

    public void    OnEnable ()
    {
        m_bPlay = true;
        m_Label.alpha = 1.0f;
        StartCoroutine( "Fade" );
    }

    public void OnDisable()
    {
        m_bPlay = false;
    }

    private IEnumerator Fade()
    {
        if( null == m_Label )
            yield return null;

        while( false != m_bPlay )
        {
            while( m_Label.alpha > 0 )
            {
                yield return new WaitForSeconds( m_fDelay );
                m_Label.alpha -= 0.1f;
            }
            while( m_Label.alpha < 1 )
            {
                yield return new WaitForSeconds( m_fDelay );
                m_Label.alpha += 0.1f;
            }       
        }

        yield return null;
    }
}
