/*
 * Displays diamonds and battle gold. Start registers this display with the data manager and resets
 * gold to the stage's starting gold before the first update.
 */
using UnityEngine;
using TouchScript.Gestures; using System;

public class GameSceneUI_Dia_Gold : MonoBehaviour 
{
	public UILabel m_DiaNumber;
	public UILabel m_GoldNumber;
	public GameObject m_GoldInfinity;

	void Start () 
	{
		Manager.Get_Data_Manager().m_pGameSceneUI_Dia_Gold_For_Update = this;

		Manager.Get_Data_Manager().Gold = Manager.Get_Data_Manager().m_pCSV_Stage_Data.iGold;
		DiaUpdate();
		GoldUpdate();
	}

	public void DiaUpdate()
	{
		m_DiaNumber.text = Manager.NumberToString(Manager.Get_Data_Manager().Diamond);
	}

	public void GoldUpdate()
	{
		// Boss stages show an infinity marker instead of the gold number.
		if(GameScene._t.IsBossMode())
		{
			m_GoldInfinity.SetActive(true);
			m_GoldNumber.enabled = false;
		}
		else
		{
			m_GoldNumber.text = Manager.NumberToString(Manager.Get_Data_Manager().Gold);
		}
	}
}
