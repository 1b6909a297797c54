/*
 * While enabled, pulses m_Panel's alpha from full down to zero and back in 0.1 steps, one step per
 * m_fDelay seconds. Clearing m_bPlay on disable ends the loop only after the current full cycle.
 */
using UnityEngine;
using System.Collections;

public class Panel_Fade : MonoBehaviour 
{
    public UIPanel   m_Panel    = null;
    private bool    m_bPlay     = false;
    public float    m_fDelay    = 0.020f;

    public void    OnEnable ()
    {
        m_bPlay = true;
        m_Panel.alpha = 1.0f;
        StartCoroutine( "Fade" );
    }

    public void OnDisable()
    {
        m_bPlay = false;
    }

    private IEnumerator Fade()
    {
        if( null == m_Panel )
            yield return null;

        while( false != m_bPlay )
        {
            while( m_Panel.alpha > 0 )
            {
                yield return new WaitForSeconds( m_fDelay );
                m_Panel.alpha -= 0.1f;
            }
            while( m_Panel.alpha < 1 )
            {
                yield return new WaitForSeconds( m_fDelay );
                m_Panel.alpha += 0.1f;
            }       
        }

        yield return null;
    }
}
