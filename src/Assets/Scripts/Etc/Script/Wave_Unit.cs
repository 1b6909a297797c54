using UnityEngine;

// 웨이브에서 나올 유닛 하나 (Enemy_Wave)
public class Wave_Unit
{
	public float	m_fDelay_Time;	// 등장 시간
	public int		m_iIndex;		// 캐릭터 인덱스
	public int		m_iLevel;		// 레벨
}
