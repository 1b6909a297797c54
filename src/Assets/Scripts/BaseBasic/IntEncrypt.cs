/*
 * Stores an int as two separately scrambled copies. Each copy is built by a fixed chain of XOR,
 * add and subtract steps, using keys offset by the sum of the key string's characters. Get undoes
 * both chains and, when the copies disagree, falls back to the default. With save/load on, the
 * constructor reads both copies from PlayerPrefs under key + "_1" and key + "_2", or writes the
 * default when either entry is missing, and every Set saves them again.
 */
using UnityEngine;

public class IntEncrypt
{
    private int m_iEncrypt1 = 0;
    private int m_iEncrypt2 = 0;
    private int m_iDefault = 0;
    private string m_szKey = string.Empty;
    private int m_iEnc_Key = 0;
    private bool m_bSave_Load = false;

    public IntEncrypt( int iDefault, string szKey, bool bSave_Load )
    {
        m_iDefault = iDefault;
        m_szKey = szKey;
        m_bSave_Load = bSave_Load;

        // The offset is the sum of the key's char codes, so two keys with the same characters in
        // another order share one offset.
        for( int i = 0; i < m_szKey.Length; ++i )
            m_iEnc_Key += m_szKey[i];

        if( m_bSave_Load )
            LoadData();
    }

    public void Set(int iData)
    {        
        m_iEncrypt1 = ((((((iData ^ GetKey1( 0 )) + GetKey1( 1 )) ^ GetKey1( 2 )) - GetKey1( 3 )) ^ GetKey1( 4 )) + GetKey1( 5 )) ^ GetKey1( 6 );
        m_iEncrypt2 = ((((((iData ^ GetKey2( 0 )) + GetKey2( 1 )) ^ GetKey2( 2 )) - GetKey2( 3 )) ^ GetKey2( 4 )) + GetKey2( 5 )) ^ GetKey2( 6 );

        if( m_bSave_Load == true )
            SaveData();
    }

    public int Get()
    {
        // Each line undoes Set's steps in reverse order, so each copy yields the value last passed
        // to Set.
        int iResult1 = ((((((m_iEncrypt1 ^ GetKey1( 6 )) - GetKey1( 5 )) ^ GetKey1( 4 )) + GetKey1( 3 )) ^ GetKey1( 2 )) - GetKey1( 1 )) ^ GetKey1( 0 );
        int iResult2 = ((((((m_iEncrypt2 ^ GetKey2( 6 )) - GetKey2( 5 )) ^ GetKey2( 4 )) + GetKey2( 3 )) ^ GetKey2( 2 )) - GetKey2( 1 )) ^ GetKey2( 0 );

        // The copies can differ only if the stored pair did not come from one Set call, for
        // example after one PlayerPrefs entry was changed. The value then resets to the default,
        // which is also saved when save/load is on.
        if(iResult1 == iResult2)
            return iResult1;
        else
        { 
            Set(m_iDefault);
            return m_iDefault;
        }
    }    

    public void Set_Bool( bool bData )
    {
        if( bData )
            Set( 1 );
        else
            Set( 0 );
    }

    public bool Get_Bool()
    {
        int iResult = Get();
        // Only a stored 1 reads as true; 0 and every other value, including a reset default, give
        // false.
        if( iResult == 1 )
            return true;

        return false;
    }

    public void InitData()
    {
        Set( m_iDefault );
    }

    private int GetKey1( int iKeyPos )
    {
        // Position 0 and any position outside 1 to 6 use the final fallback key.
        switch( iKeyPos )
        {
        case 1:	return 10203 + m_iEnc_Key;
        case 2:	return 15223 + m_iEnc_Key;
        case 3:	return 53189 + m_iEnc_Key;
        case 4:	return 75223 + m_iEnc_Key;
        case 5:	return 65409 + m_iEnc_Key;
        case 6:	return 68802 + m_iEnc_Key;
        }
        return 14404 + m_iEnc_Key;
    }

    private int GetKey2( int iKeyPos )
    {
        switch( iKeyPos )
        {
        case 1:	return 77472 + m_iEnc_Key;
        case 2:	return 64354 + m_iEnc_Key;
        case 3:	return 11761 + m_iEnc_Key;
        case 4:	return 87932 + m_iEnc_Key;
        case 5:	return 51288 + m_iEnc_Key;
        case 6:	return 17278 + m_iEnc_Key;
        }
        return 78742 + m_iEnc_Key;
    }



    private void SaveData()
    {
        PlayerPrefs.SetInt( m_szKey + "_1", m_iEncrypt1 );
        PlayerPrefs.SetInt( m_szKey + "_2", m_iEncrypt2 );
        PlayerPrefs.Save();
    }

    private void LoadData()
    {
        // Both entries must exist; otherwise Set writes the default, which also saves it.
        if( (PlayerPrefs.HasKey( m_szKey + "_1" ) == true) && (PlayerPrefs.HasKey( m_szKey + "_2" ) == true) )
        {
            m_iEncrypt1 = PlayerPrefs.GetInt( m_szKey + "_1" );
            m_iEncrypt2 = PlayerPrefs.GetInt( m_szKey + "_2" );
        }
        else
            Set(m_iDefault);
    }
}
