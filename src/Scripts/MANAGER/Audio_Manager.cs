/*
 * Plays one looping background track loaded from Resources Sound/BGM and one-shot effects from
 * clips loaded once in Awake from Sound/SFX, with separate on/off switches. Effects are matched by
 * clip name, and a per-clip timestamp drops repeats of the same clip within a short delay.
 * Play_BGM remembers the last requested track even while music is off, so BGM_ON_OFF(true) can
 * start that track later.
 */
using UnityEngine;
using System;

public class Audio_Manager : MonoBehaviour
{
    private AudioSource m_pNowPlay  = null;
    private AudioClip[] m_pSFX      = null;
    private float[]     m_fAudioDelay = null;

    private string  m_szCur_BGM_FileName  = string.Empty;
    private string  m_szPrev_BGM_FileName = string.Empty;
    private bool    m_bBGM = true;
    private bool    m_bSFX = true;

    // Use this for initialization
    void Awake()
    {
        {
            m_pNowPlay          = gameObject.AddComponent<AudioSource>();
            m_pNowPlay.loop     = true;
        }

        {
            // Every asset in the folder is loaded once here; each timestamp starts at 0.
            System.Object[] Sound_Array = Resources.LoadAll( "Sound/SFX" );
            m_pSFX = new AudioClip[Sound_Array.Length];
            m_fAudioDelay = new float[Sound_Array.Length];
            for( int i = 0; i < m_pSFX.Length; ++i )
            {
                m_pSFX[i] = Sound_Array[i] as AudioClip;
                m_fAudioDelay[i] = 0.0f;
            }
        }
    }

    public void SFX_ON_OFF( bool bFlag )
    {
        m_bSFX = bFlag;
    }

    public void Play_Logo_SFX()
    {
        if(false == m_bSFX)
            return;

        //logo 사운드
        AudioSource.PlayClipAtPoint( (AudioClip)Resources.Load("Sound/SFX/effect_logo"), transform.position );
    }
        
    public void Play_SFX(string szFileName)
    {
        Play_SFX_By_Delay(szFileName, 0.05f);
    }

    public void Play_SFX_NoDelay(string szFileName)
    {
        Play_SFX_By_Delay(szFileName, 0.0f);
    }

    private void Play_SFX_By_Delay(string szFileName, float fDelay)
    {
        if(false == m_bSFX)
            return;

        for( int i = 0; i < m_pSFX.Length; ++i )
        {
            if( szFileName == m_pSFX[i].name )
            {
                // Requests for the same clip within fDelay seconds of its last play are dropped.
                // For example, with a delay of 0.05, a second call 0.03 seconds later is ignored.
                // A name that matches no clip plays nothing.
                if((Time.realtimeSinceStartup - m_fAudioDelay[i]) < fDelay)
                    return;

                m_fAudioDelay[i] = Time.realtimeSinceStartup;
                float orgTimeScale = Time.timeScale;
                Time.timeScale = 1.0f;
                AudioSource.PlayClipAtPoint( m_pSFX[i], transform.position );
                Time.timeScale = orgTimeScale;
                break;
            }
        }
    }

    public void BGM_ON_OFF(bool bFlag)
    {
        // Repeating the current setting does nothing, so turning music on twice does not restart
        // the track.
        if(m_bBGM == bFlag)
            return;

        m_bBGM = bFlag;
        if(m_bBGM)
            Play_BGM(m_szPrev_BGM_FileName);
        else
            Stop_BGM();
    }

    public void Play_BGM(string szFileName)
    {
        // A request for the track that is already current does nothing. The name is recorded as
        // previous before the on/off check so it can be resumed later.
        if( m_szCur_BGM_FileName == szFileName )
            return;

        m_szPrev_BGM_FileName = szFileName;

        if(false == m_bBGM)
            return;

        m_szCur_BGM_FileName = szFileName;
        Play_BGM();
    }

    void Play_BGM()
    {
        if( null == m_pNowPlay )
            return;

        m_pNowPlay.clip = (AudioClip)Resources.Load("Sound/BGM/" + m_szCur_BGM_FileName );
        m_pNowPlay.Play();
    }

    public void Stop_BGM()
    {
        if(m_pNowPlay)
            m_pNowPlay.Stop();

        // Clearing the current name lets a later Play_BGM with the same track start again.
        m_szCur_BGM_FileName = string.Empty;
    }
}
