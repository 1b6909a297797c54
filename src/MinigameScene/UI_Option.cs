using UnityEngine;

public class UI_Option : MonoBehaviour 
{
    public GameObject BGM_ON;
    public GameObject BGM_OFF;
    public GameObject SFX_ON;
    public GameObject SFX_OFF;

	/// <summary>
	/// Each ON/OFF pair always shows the opposite states of the saved flag.
	/// </summary>
	void Start () {

        BGM_ON.SetActive( Manager.Get_Data_Manager().m_bBGM.Get_Bool() );
        BGM_OFF.SetActive( !Manager.Get_Data_Manager().m_bBGM.Get_Bool() );

        SFX_ON.SetActive( Manager.Get_Data_Manager().m_bSFX.Get_Bool() );
        SFX_OFF.SetActive( !Manager.Get_Data_Manager().m_bSFX.Get_Bool() );
	}

    /// <summary>
    /// The handler is named after the icon clicked: clicking ON turns music off.
    /// </summary>
    public void Click_BGM_ON() 
    {
        Manager.Get_Data_Manager().m_bBGM.Set_Bool(false);
        Manager.Get_Audio_Manager().BGM_ON_OFF(false);

        BGM_ON.SetActive( false );
        BGM_OFF.SetActive( true );
    }
    public void Click_BGM_OFF() 
    {
        Manager.Get_Data_Manager().m_bBGM.Set_Bool(true);
        Manager.Get_Audio_Manager().BGM_ON_OFF(true);

        BGM_ON.SetActive( true );
        BGM_OFF.SetActive( false );
    }

    /// <summary>
    /// Same inverted naming: clicking the SFX ON icon disables sound effects.
    /// </summary>
    public void Click_SFX_ON() 
    { 
        Manager.Get_Data_Manager().m_bSFX.Set_Bool(false);
        Manager.Get_Audio_Manager().SFX_ON_OFF(false);

        SFX_ON.SetActive(false);
        SFX_OFF.SetActive(true);
    }
    public void Click_SFX_OFF() 
    {
        Manager.Get_Data_Manager().m_bSFX.Set_Bool(true);
        Manager.Get_Audio_Manager().SFX_ON_OFF(true);

        SFX_ON.SetActive(true);
        SFX_OFF.SetActive(false);
    }
}
