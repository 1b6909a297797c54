/*
 * Holds the battle UI panels that GameScene reaches through its getters, and re-checks slots and
 * upgrade buttons after changes.
 */
using UnityEngine;
using TouchScript.Gestures; using System;

public class GameSceneUI : MonoBehaviour 
{
	public GameSceneUI_Unit_Board m_pUnitBoard;
    public GameSceneUI_Hero_Board m_pHeroBoard;
    public GameObject m_pUIHeroVSBoss;
	public GameSceneUI_Speed m_pSpeed;
	public GameSceneUI_Building_Upgrade m_pBuildUpgrade;
	public GameSceneUI_Item_Buff m_pItemBuff;
	public GameSceneUI_Tutorial m_pTutorial;
	public GameSceneUI_Boss_Count m_pBossCount;

	public void CheckVisibleSlot()
	{
		m_pUnitBoard.CheckVisibleSlot();
		m_pHeroBoard.CheckVisibleSlot();

		// Upgrade buttons are re-checked only while that panel is active and enabled;
		// BuildComplete re-checks them regardless.
		if(m_pBuildUpgrade.isActiveAndEnabled)
		{
			m_pBuildUpgrade.CheckVisibleButton();
		}
	}

	public void BuildComplete()
	{
		m_pBuildUpgrade.CheckVisibleButton();
	}

    public void Show_Hero_Skill(string szFileName)
    {
        // Only the last character of the name is used: "hero3" loads PreFab/Skill/hero_03_SkillBG,
        // placed at this UI's origin at scale 1.
        GameObject obj = Instantiate(Resources.Load("PreFab/Skill/hero_0" + szFileName[szFileName.Length - 1] + "_SkillBG")) as GameObject;
        Transform theChild = obj.transform;
        theChild.parent = transform;
        theChild.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        theChild.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }
}
