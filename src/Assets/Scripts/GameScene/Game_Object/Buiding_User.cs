/*
 * Tracks the player's building level from 1 up to m_iMaxLevel and its upgrades. A gold upgrade
 * spends gold outside boss mode, starts a timed build shown by an animated gauge, and Update calls
 * BuildComplete once that time passes; a diamond upgrade spends diamonds and completes at once,
 * cancelling a gold build in progress. Cost and time arrays from the building data are indexed by
 * level minus one, so level 1 reads index 0.
 */
using UnityEngine;

public class Buiding_User : MonoBehaviour
{
	public const int	m_iMaxLevel = 3;

	public enum UPGRADE_KIND
	{
		GOLD,
		DIA
	};

	int		m_iLevel = 1;

	public Animator m_BuildingAnimation;

	public GameObject m_BuildingGuage;
	Animator m_BuildingGuageAnimation;

	CSV_BUILDING_DATA m_BuildingData;
	float m_fBuildingTime;
	bool m_bBuild = false;

// Method _______________________________________________________________________________________ //

	public	int	GetLevel()
	{
		return m_iLevel;	
	}
	
	public	bool	GetBuild()
	{
		return m_bBuild;	
	}

	void Start ()
	{
		m_BuildingData = CSV_Manager.Building_Data (Data_Manager.m_iBuildingUserIndex);
		m_BuildingGuageAnimation = m_BuildingGuage.GetComponent<Animator> ();
	}

	void Update ()
	{
		if (m_bBuild && m_fBuildingTime < Time.time) {
			BuildComplete (UPGRADE_KIND.GOLD);
		}
	}

	public bool	UpgradeGold ()
	{
		if (!IsPossibleUpgradeByGold()) {
			return false;
		}

		if (!GameScene._t.IsBossMode()) {
			int iGold = Manager.Get_Data_Manager ().Gold;
			Manager.Get_Data_Manager ().Gold = iGold - m_BuildingData.iUpgradeGold [m_iLevel - 1];
		}
			
		m_BuildingAnimation.Play ("Building_Upgrade");
		Manager.Get_Audio_Manager ().Play_SFX ("effect_building_start");

		float fTime = m_BuildingData.fUpgradeTime [m_iLevel - 1];

		m_fBuildingTime = Time.time + fTime;
		// Gauge playback speed is the inverse of the build time, e.g. a 4 second build plays it at
		// 0.25.
		m_BuildingGuageAnimation.speed = 1f / fTime;
		m_BuildingGuage.SetActive (true);
		m_bBuild = true;			
		return true;
	}

	public bool	UpgradeDia ()
	{
		if (!IsPossibleUpgradeByDia()) {
			return false;
		}

		// Stopping a running gold build here keeps Update from completing it a second time after
		// the instant upgrade.
		if (m_bBuild) {
			m_bBuild = false;
			m_BuildingGuage.SetActive (false);
		}

		int iDia = Manager.Get_Data_Manager ().Diamond;
		Manager.Get_Data_Manager ().Diamond = iDia - m_BuildingData.iUpgradeDia [m_iLevel - 1];

		BuildComplete (UPGRADE_KIND.DIA);
		return true;
	}

	public void	BuildComplete(UPGRADE_KIND eKind = UPGRADE_KIND.GOLD)
	{
		// The animation state follows the new level, e.g. reaching level 2 plays Building_2.
		m_iLevel++;

		m_BuildingAnimation.Play ("Building_" + m_iLevel);

		GameScene._t.m_Field_Effect.Add_Effect ("building_complete", gameObject);
		GameScene._t.GetUnitBoard ().BuildingUpgrade ();
		GameScene._t.m_GameSceneUI_Guage_Board.UpgradeBuildingHp (m_iLevel);

		// The diamond path already cleared m_bBuild in UpgradeDia, so only the gold path clears it
		// and notifies the UI.
		if (eKind == UPGRADE_KIND.GOLD) {
			m_bBuild = false;
			GameScene._t.GetUI ().BuildComplete ();
		}
	}
	
	bool	IsPossibleUpgradeByGold() {
		return 	IsPossibleUpgrade(UPGRADE_KIND.GOLD);
	}
	
	bool	IsPossibleUpgradeByDia() {
		return 	IsPossibleUpgrade(UPGRADE_KIND.DIA);
	}

	bool	IsPossibleUpgrade( UPGRADE_KIND eKind = UPGRADE_KIND.GOLD )
	{
		if (Manager.Get_Data_Manager ().m_bGame_Over) {
			return false;	
		}

		if (m_iLevel >= m_iMaxLevel) {
			return false;	
		}

		// Gold checks refuse while a build is running and diamond checks do not, which is what
		// lets a diamond upgrade finish a running build.
		if (eKind == UPGRADE_KIND.GOLD) {
			if (m_bBuild) {
				return false;
			}
			
			int iGold = Manager.Get_Data_Manager ().Gold;
			if (iGold < m_BuildingData.iUpgradeGold[m_iLevel - 1]) {
				return false;
			}
		}
		else {
			int iDia = Manager.Get_Data_Manager ().Diamond;
			if (iDia < m_BuildingData.iUpgradeDia[m_iLevel - 1]) {
				return false;
			}
		}

		return true;	
	}
}
