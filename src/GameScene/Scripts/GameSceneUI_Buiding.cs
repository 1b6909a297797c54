/*
 * Toggles the building's upgrade button on each press and hides it after game over; in the
 * tutorial the collider is off, so presses never arrive.
 */
using UnityEngine;
using TouchScript.Gestures; using System;

public class GameSceneUI_Buiding : MonoBehaviour 
{
	public GameObject m_UpgradeButton;

	void Start()
	{
		if( GameScene._t.IsTutorialMode() )
			GetComponent<BoxCollider2D>().enabled = false;
	}

	public void OnPress(bool isPressed)
	{
		if(Manager.Get_Data_Manager().m_bGame_Over)
		{
			m_UpgradeButton.SetActive(false);
			return;
		}

		if(isPressed)
		{
			m_UpgradeButton.SetActive(!m_UpgradeButton.activeSelf);
		}
	}
}
