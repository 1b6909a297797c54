/*
 * Schedules enemy spawns against a clock that runs only after Start_Enemy_Wave. Attack waves come
 * from the stage data and are chained: the next one is queued only when the attack list is empty.
 * Tower and defense waves are queued by outside calls into a second list. AddWave expands a wave
 * record into shuffled, time-stamped units. Update spawns at most one due unit per list per frame
 * through Character_Spawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy_Wave : MonoBehaviour
{
    private float m_fTime = 0.0f;

	// Attack Wave
    private const int m_iLastWave = 4;
	/// <summary>
	/// Index of the next attack wave to queue. It is capped at m_iLastWave, so once the cap is
	/// reached, that final entry is queued again each time the attack list empties.
	/// </summary>
	private int m_iAttack_Wave = 0;

    public List<Wave_Unit> m_pWave_Attack_List = new List<Wave_Unit>();
	public List<Wave_Unit> m_pWave_Other_List = new List<Wave_Unit>();

	public Character_Spawn m_Character_Spawn;

	private CSV_STAGE_DATA m_pCSV_Stage_Data;

	private bool m_bStart_Enemy_Wave = false;

	/// <summary>
	/// Set when the index hits the cap. Repeated final waves then start fUnitDelay after the
	/// current time instead of fWaveDelay.
	/// </summary>
	private bool m_bNoStartDelay = false;

    void Start()
    {
        m_pCSV_Stage_Data = Manager.Get_Data_Manager().m_pCSV_Stage_Data;
    }

	public void Start_Enemy_Wave()
	{
		m_bStart_Enemy_Wave = true;
	}

	public void Start_Enemy_Wave_Tutorial() // 튜토리얼 전용
	{
		Start_Enemy_Wave();

		// The first attack wave is queued immediately here instead of waiting for Update.
		if(0 != m_pCSV_Stage_Data.iAttackWaveIndexes[m_iAttack_Wave])
		{
			Add_AttackWave(m_iAttack_Wave++);
			if(m_iAttack_Wave > m_iLastWave)
				m_iAttack_Wave = m_iLastWave;
		}

		// The clock jumps to the earliest queued unit time, so the first unit spawns on the next
		// Update rather than after the wave delay.
		float first_start = 1000.0f;
		foreach( Wave_Unit pWaveUnit in m_pWave_Attack_List )
		{
		    if( first_start > pWaveUnit.m_fDelay_Time )
		        first_start = pWaveUnit.m_fDelay_Time;
		}
		m_fTime = first_start;
	}
	
    void Update() 
    {
		if( !m_bStart_Enemy_Wave )
			return;

        m_fTime += Time.deltaTime;

        CheckWave( m_pWave_Attack_List );
		CheckWave( m_pWave_Other_List );

        // A zero entry in iAttackWaveIndexes stops the chain, because no further attack wave is
        // queued.
        if( (0 == m_pWave_Attack_List.Count) && (0 != m_pCSV_Stage_Data.iAttackWaveIndexes[m_iAttack_Wave]) )
        {
            Add_AttackWave( m_iAttack_Wave++ );
            if(m_iAttack_Wave > m_iLastWave)
            {
                m_iAttack_Wave = m_iLastWave;
                m_bNoStartDelay = true;
            }
        }
    }

    /// <summary>
    /// Only the first due unit is spawned before returning. That limits spawns to one per list per
    /// frame, and the early return also means the foreach does not continue over a list it just
    /// modified.
    /// </summary>
    void CheckWave( List<Wave_Unit> pList )
    {
        foreach( Wave_Unit pWaveUnit in pList )
        {
            if( m_fTime < pWaveUnit.m_fDelay_Time )
                continue;

            Spawn( pWaveUnit );
            pList.Remove( pWaveUnit );
            return;
        }
    }

    void Spawn( Wave_Unit pWaveUnit )
    {
        m_Character_Spawn.CharacterSpawn( pWaveUnit.m_iIndex, pWaveUnit.m_iLevel );
    }

	void Add_AttackWave( int iIndex )
	{
		AddWave( m_pWave_Attack_List, m_pCSV_Stage_Data.iAttackWaveIndexes[iIndex], true, m_bNoStartDelay );
	}
	public void Add_TowerWave( int iIndex )
	{
		AddWave( m_pWave_Other_List, m_pCSV_Stage_Data.iTowerWaveIndexes[iIndex], false, false );
	}
	public void Add_DefenseWave( int iIndex )
	{
		AddWave( m_pWave_Other_List, m_pCSV_Stage_Data.iDefenseWaveIndexes[iIndex], true, false );
	}
	/// <summary>
	/// A wave index of 0 means no wave and queues nothing.
	/// </summary>
	void AddWave( List<Wave_Unit> pList, int iWave_Index, bool bUnitDelay, bool bNoStartDelay )
	{
		if( 0 == iWave_Index )
			return;

		CSV_WAVE_DATA cCSV_WAVE_DATA = CSV_Manager.Wave_Data( iWave_Index );

		List<int> monsters = new List<int>();
		// Each of the five monster slots with a nonzero nIndex adds its slot number nCount times.
		// For example, slot 0 with count 2 and slot 2 with count 1 give [0,0,2].
		for( int i=0; i<5; ++i )
		{
			if( 0 == cCSV_WAVE_DATA.monsters[i].nIndex )
				continue;

			for( int j=0; j<cCSV_WAVE_DATA.monsters[i].nCount; ++j )
				monsters.Add( i );
		}
		
		// A Fisher–Yates shuffle randomises the spawn order of the slot list.
		for( int i=monsters.Count-1; i>0; --i )
		{
			int j = Random.Range( 0, i+1 );
			int iTemp = monsters[i];
			monsters[i] = monsters[j];
			monsters[j] = iTemp;
		}

		// Tower waves start now. Attack and defense waves start after fWaveDelay, and the
		// no-start-delay case overrides that with fUnitDelay.
		float fTime = m_fTime;
		if( bUnitDelay )
			fTime = m_fTime + cCSV_WAVE_DATA.fWaveDelay;
		if( bNoStartDelay )
			fTime = m_fTime + cCSV_WAVE_DATA.fUnitDelay;

		for( int i=0; i<monsters.Count; ++i )
		{
			Wave_Unit cWave_Unit = new Wave_Unit();
			cWave_Unit.m_fDelay_Time = fTime;
			cWave_Unit.m_iIndex = cCSV_WAVE_DATA.monsters[monsters[i]].nIndex;
			cWave_Unit.m_iLevel = cCSV_WAVE_DATA.monsters[monsters[i]].nLevel;
			pList.Add( cWave_Unit );

			// For example, with the clock at 10, fWaveDelay 2 and fUnitDelay 0.5, three attack
			// units get times 12, 12.5 and 13.
			if( bUnitDelay )
				fTime += cCSV_WAVE_DATA.fUnitDelay;
			else
				fTime += cCSV_WAVE_DATA.fUnitDelayForTower;
		}
	}
}
