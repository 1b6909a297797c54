/*
 * On boss stages, adds one icon per boss monster in the stage's attack waves and sets the enemy
 * building HP to the bosses' combined HP. Each DeadBoss call then removes one icon.
 */
using UnityEngine;
using TouchScript.Gestures; using System;
using System.Collections.Generic;

public class GameSceneUI_Boss_Count : MonoBehaviour 
{
	/// <summary>
	/// Character indexes 44001 to 44999 inclusive count as bosses.
	/// </summary>
	private const int m_iBossIndexMin = 44001;
	private const int m_iBossIndexMax = 44999;

	private List<GameObject> m_BossIconList = new List<GameObject>();

	void Start ()
	{
		if(!GameScene._t.IsBossMode())
		{
			return;
		}

		InitBossIcon();
	}

	void InitBossIcon()
	{
		int stage = Manager.Get_Data_Manager().m_iPlayStage;
		CSV_WAVE_DATA waveData = null;
		CSV_STAGE_DATA stageData = CSV_Manager.Stage_Data(stage);
		CSV_CHAR_DATA csvChar = null;

		float fPosX = 0.0f;
		int iBossHp = 0;

		for(int i = 0; i<5; ++i)
		{
			// Up to five waves per stage and five monster slots per wave are checked; a wave index
			// of 0 or less skips the wave.
			if(stageData.iAttackWaveIndexes[i] > 0)	// if waveindex make use of tuple
			{
				waveData = CSV_Manager.Wave_Data(stageData.iAttackWaveIndexes[i]);

				for(int j=0; j<5; ++j)
				{
					if(IsBoss(waveData.monsters[j].nIndex))
					{
						csvChar = CSV_Manager.Char_Data(waveData.monsters[j].nIndex);
						// HP is indexed by level - 1, so a level 3 boss adds iMaxHP[2].
						iBossHp += csvChar.iMaxHP[waveData.monsters[j].nLevel-1];

						GameObject obj = Instantiate(Resources.Load("PreFab/Common/Boss_Icon")) as GameObject;
						Transform theChild = obj.transform;
						theChild.parent = transform;
						theChild.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						theChild.localPosition = new Vector3(fPosX, 0.0f, 0.0f);
						// Icons run right to left 30 units apart: 0, -30, -60.
						fPosX -= 30.0f;

						m_BossIconList.Add( obj );
					}
				}
			}
		}

		if(GameScene._t.IsBossMode())
		{
			Manager.Get_Data_Manager().Set_Enemy_Build_Hp( iBossHp ); 
		}
	}

	public bool IsBoss(int iIndex)
	{
		if(m_iBossIndexMin <= iIndex && m_iBossIndexMax >= iIndex)
			return true;
		return false;
	}

	public void DeadBoss()
	{
		if(m_BossIconList.Count > 0)
		{
			// Removes the last added, leftmost icon; on an empty list nothing happens.
			GameObject obj = m_BossIconList[m_BossIconList.Count-1];
			m_BossIconList.Remove(obj);
			Destroy(obj);
		}
	}
}
