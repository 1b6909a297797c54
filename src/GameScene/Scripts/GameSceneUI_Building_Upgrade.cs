/*
 * Shows upgrade prices for the player building and enables the diamond and gold buttons by what
 * the player can afford; upgrades go through Buiding_User, and a successful one refreshes the
 * buttons.
 */
using UnityEngine;

using TouchScript.Gestures; using System;

public class GameSceneUI_Building_Upgrade : MonoBehaviour 
{
	public Buiding_User m_Buiding_User;
	public Jalteren_UIButton m_DiaButton;
	public Jalteren_UIButton m_GoldButton;
	public UILabel m_DiaLabel;
	public UILabel m_GoldLabel;
	
	/// <summary>
	/// Loaded in Start; the price for level L sits at index L - 1 of its upgrade arrays.
	/// </summary>
	CSV_BUILDING_DATA m_BuildingData;

	void Start () 
	{
		m_BuildingData = CSV_Manager.Building_Data(Data_Manager.m_iBuildingUserIndex);
		CheckVisibleButton();
	}

	public void UpgradeGold()
	{
		// A gold upgrade refreshes the whole UI through GameSceneUI, while a diamond upgrade
		// refreshes only this panel.
		if( m_Buiding_User.UpgradeGold())
		{
			GameScene._t.GetUI().CheckVisibleSlot();
		}
	}

	public void UpgradeDia ()
	{
		if(m_Buiding_User.UpgradeDia())
		{
			CheckVisibleButton();
		}
	}

	void SetPrice(int iLevel)
	{
		if(IsMaxLevel(iLevel))
		{
			SetLabelTextDiaNGold("MAX", "MAX");
		}
		else
		{
			SetLabelTextDiaNGold(m_BuildingData.iUpgradeDia[iLevel-1].ToString(), m_BuildingData.iUpgradeGold[iLevel-1].ToString());
		}
	}

	bool IsMaxLevel(int iLevel)
	{
		if(iLevel >= Buiding_User.m_iMaxLevel)
			return true;
		return false;
	}

	void SetLabelTextDiaNGold(string szDia, string szGold)
	{
		m_DiaLabel.text = szDia;
		m_GoldLabel.text = szGold;
	}

	public void CheckVisibleButton()
	{
		int iCurLevel = m_Buiding_User.GetLevel();

		SetPrice(iCurLevel);

		// At max level both labels read MAX and both buttons are disabled.
		if(IsMaxLevel(iCurLevel))
		{
			EnableButtonDiaNGold(false,false);
		}
		else
		{
			// While GetBuild() is true the gold button stays disabled and only the diamond price
			// is checked.
			if(m_Buiding_User.GetBuild())
			{
				EnableButtonDiaNGold(IsEnoughDia(iCurLevel), false);
			}
			else 
			{
				EnableButtonDiaNGold(IsEnoughDia(iCurLevel), IsEnoughGold(iCurLevel));
			}
		}
	}

	void EnableButtonDiaNGold(bool bDia = false, bool bGold = false)
	{
		EnableButton(m_DiaButton, bDia);
		EnableButton(m_GoldButton, bGold);
	}

	bool IsEnoughGold(int iLevel)
	{
		return  Manager.Get_Data_Manager().Gold >= m_BuildingData.iUpgradeGold[iLevel-1];
	}

	bool IsEnoughDia(int iLevel)
	{
		return Manager.Get_Data_Manager().Diamond >= m_BuildingData.iUpgradeDia[iLevel-1];
	}

	/// <summary>
	/// Disabled buttons are gray in every state and enabled ones white, so color alone shows
	/// availability.
	/// </summary>
	void EnableButton(Jalteren_UIButton button, bool bSet)
	{
		button.enabled = bSet;

		if(bSet)
		{
			SetButtonColor(button, Color.white);
		}
		else
		{
			SetButtonColor(button, Color.gray);
		}
	}

	void SetButtonColor(Jalteren_UIButton button, Color color)
	{
		button.defaultColor = color;
		button.hover = color;
		button.pressed = color;
	}
}
