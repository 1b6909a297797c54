/*
 * Spawns units from pooled prefabs and keeps the list of live units for one side, which the
 * targeting queries scan. CharacterSpawn looks up the unit's texture name, places the instance at
 * a fixed worker spot or one of five spawn points, then calls SetData and registers it. Update
 * re-sorts the list by hit-point x every 0.3 seconds, and both Find methods rely on that order,
 * the enemy side scanning from lowest x and the other side from highest. A worker count and its
 * cap decide IsFullWorker.
 */
using UnityEngine;
using System.Collections.Generic;

public class Character_Spawn : MonoBehaviour
{
	public	const	int	m_iDefaultMaxWorkerCount = 8;

	/// <summary>
	/// Raised by building level through ChangeMaxWorkerByBuildingLevel and compared with
	/// m_iWorkerCount, which CharacterSpawn increments for each worker it spawns.
	/// </summary>
	public int m_iMaxWorkerCount = m_iDefaultMaxWorkerCount;
	public Transform[] SpawnLocation;
	public bool m_Enemy;
	[HideInInspector]
	public int m_iWorkerCount;

	public	List<Common_Unit>	m_pUnit_List = new List<Common_Unit>();

	float m_fSortTime;

// Method _______________________________________________________________________________________ //

	public Character_Spawn()
	{
	}

	public Common_Unit CharacterSpawn( int iIndex, int iLevel )
	{
		if( iIndex > 44001 && iIndex < 44999 ) {
			GameScene._t.Active_Warning();
		}

		string szTextureName = CSV_Manager.Char_Data(iIndex).szTextureName;

		GameObject target = Pool_Manager.CreateObject ("PreFab/Character/" + szTextureName);
		Transform target_Tr = target.transform;
		
		target_Tr.parent = transform;
		target_Tr.localScale = new Vector3 (1, 1, 1);	
	
		Vector3 vPos;

		if (iIndex == Data_Manager.m_iWorkerIndex) {
			vPos = new Vector3( -11.5f, -1.35f, 0f );
			m_iWorkerCount++;
		}
		else {
			// Random.Range with ints excludes the upper bound, so only SpawnLocation[0] to [4] are
			// picked and the array needs at least five entries.
			vPos =  SpawnLocation [Random.Range (0, 5)].localPosition;
		}

		float fMinX = vPos.x;
		// On the enemy side in boss mode every spawn is moved to x 15.8, keeping the chosen
		// point's y and z.
		if (m_Enemy && GameScene._t.IsBossMode())
		{
			fMinX = 15.8f;	
		}
		target_Tr.localPosition = new Vector3 (fMinX, vPos.y, vPos.z);

		Common_Unit pUnit = target.GetComponent<Common_Unit> ();

		if (pUnit != null) {
			pUnit.SetData( iIndex, iLevel, this );
			AddObject(pUnit);
		}

		return pUnit;
	}

	void Update ()
	{
		m_fSortTime += Time.deltaTime;

		if (m_fSortTime > 0.3f) {
			m_fSortTime = 0;
			// Ascending x order is what lets Find_AttackRange stop at the first unit out of reach.
			m_pUnit_List.Sort((pA, pB) => pA.m_MyHitPointTr.position.x.CompareTo(pB.m_MyHitPointTr.position.x) );
		}
	}

	public	void	AddObject( Common_Unit pCommon_Unit )
	{
		m_pUnit_List.Add (pCommon_Unit);
	}

	public	void	RemoveObject( Common_Unit pCommon_Unit )
	{
		m_pUnit_List.Remove (pCommon_Unit);
	}

	public	Common_Unit[]	Get_Children()
	{
		return	m_pUnit_List.ToArray();
	}

	/// <summary>
	/// Returns the first unit in scan order within fAttackRange by straight-line distance; once a
	/// unit lies past vPos.x plus the range (enemy side) or before vPos.x minus it, the rest of the
	/// sorted list is skipped. For example, from x 0 with range 2, an enemy-side unit at x 3 ends
	/// the search with null.
	/// </summary>
	public	Common_Unit	Find_AttackRange( Vector3 vPos, float fAttackRange)
	{
		int iCnt = m_pUnit_List.Count;

		if (iCnt <= 0)
		{
			return null;
		}
		
		if (m_Enemy) {
			for (int i = 0; i < iCnt; ++i)
			{
				if (vPos.x + fAttackRange > m_pUnit_List[i].m_MyHitPointTr.position.x )
				{
					float fDistance = Vector3.Distance(vPos, m_pUnit_List[i].m_MyHitPointTr.position);
					if( fDistance < fAttackRange ) {
						return m_pUnit_List[i];
					}
				}
				else {
					return null;
				}
			}
		}
		else {
			for (int i = (iCnt - 1); i >= 0; --i)
			{
				if (vPos.x - fAttackRange < m_pUnit_List[i].m_MyHitPointTr.position.x )
				{
					float fDistance = Vector3.Distance(vPos, m_pUnit_List[i].m_MyHitPointTr.position);
					if( fDistance < fAttackRange ) {
						return m_pUnit_List[i];
					}
				} else {
					return null;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Checks only vertical distance, so any unit whose hit-point y is within the range qualifies
	/// whatever its x; the enemy side returns the lowest-x match and the other side the highest-x
	/// match.
	/// </summary>
	public	Common_Unit	Find_Attack_Able_Target( Vector3 vPos, float fAttackRange)
	{
		int iCnt = m_pUnit_List.Count;
		
		if (iCnt <= 0)
		{
			return null;
		}
		
		if (m_Enemy) {
			for (int i = 0; i < iCnt; ++i)
			{
				float fDistanceY = Mathf.Abs(vPos.y - m_pUnit_List[i].m_MyHitPointTr.position.y );

				if (fDistanceY < fAttackRange )
				{
					return m_pUnit_List[i];
				}
			}
		}
		else {
			for (int i = ( iCnt - 1 ); i >= 0; --i)
			{
				float fDistanceY = Mathf.Abs(vPos.y - m_pUnit_List[i].m_MyHitPointTr.position.y );

				if (fDistanceY < fAttackRange )
				{
					return m_pUnit_List[i];
				}
			}
		}
		
		return null;
	}

	public bool IsFullWorker() {
		return m_iWorkerCount >= m_iMaxWorkerCount;
	}

	public void ChangeMaxWorkerByBuildingLevel( int iBuildingLevel ) {
		// Level 1 gives 8, level 2 gives 11, level 3 gives 14.
		m_iMaxWorkerCount = m_iDefaultMaxWorkerCount + ( ( iBuildingLevel - 1 ) * 3 );
	}

	public void Victory( bool bVictory ) {
		if (bVictory == true) {
			// Get_Children returns an array copy, so the loop stays valid even if Victory or Die
			// changes m_pUnit_List.
			Common_Unit[] child = Get_Children ();
			foreach( Common_Unit p in child ) {
				p.Victory ();
			}

			Worker_Unit[] arrWorker = GetComponentsInChildren<Worker_Unit> ();
			foreach( Worker_Unit p in arrWorker ) {
				p.Victory ();
			}
		}
		else {
			Common_Unit[] child = Get_Children ();
			foreach( Common_Unit p in child ) {
				p.Die ();
			}
			
			Worker_Unit[] arrWorker = GetComponentsInChildren<Worker_Unit> ();
			foreach( Worker_Unit p in arrWorker ) {
				p.Die ();
			}
		}
	}
}
