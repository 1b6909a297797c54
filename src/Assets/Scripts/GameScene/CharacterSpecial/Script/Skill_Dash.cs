/*
 * Performs a two-pass dash for the owning Common_Unit. Start_Skill records damage and the original
 * facing, and SetDir aims 1.3 times the skill range ahead. Update accelerates toward that point,
 * damaging each enemy unit and enemy building within 0.3 once per pass, and reverses after
 * overshooting. The third SetDir call ends the skill: it restores the facing and calls
 * Action_Skill_Attack_End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Dash : MonoBehaviour 
{
    private Common_Unit.DIR m_Direction;
    private Common_Unit.DIR m_Ori_Direction;

    private float m_fDestPosX;
    private int m_iAttackPower;
    
    private int m_iDamage_Type;

    private Common_Unit m_pCommon_Unit;
	private bool m_bSkill;
	/// <summary>
	/// Number of passes started. Start_Skill resets it to 0, and each SetDir that starts a pass
	/// increments it.
	/// </summary>
	private int m_iAttack_Time;

	/// <summary>
	/// Targets already hit in the current pass, so each one is damaged at most once per pass.
	/// </summary>
	private List<GameObject> m_AttackList = new List<GameObject>();

    /// <summary>
    /// Multiplies deltaTime to give movement per frame. Each pass restarts it at 0.1.
    /// </summary>
    private float m_fAcceleration = 0.1f;

    private Transform m_ThisTr;
    private Transform m_CommonUnitTr;

    void Start()
    {
        m_pCommon_Unit = GetComponent<Common_Unit>();
        m_ThisTr = transform;
        m_CommonUnitTr = m_pCommon_Unit.transform;
    }

	public void Start_Skill()
	{
        m_iAttackPower      = m_pCommon_Unit.m_pSkillDetailData.iDamage;
        m_iDamage_Type      = m_pCommon_Unit.m_pCSV_Char_Data.iSkillDamageType;

		m_iAttack_Time = 0;

		m_Ori_Direction = m_pCommon_Unit.m_Direction;
        SetDir( m_pCommon_Unit.m_Direction );

		m_bSkill = true;
	}

	void SetDir( Common_Unit.DIR Direction )
	{
		// Start_Skill begins pass 1 and the first reversal begins pass 2. The second reversal
		// reaches this check with 2 and ends the dash.
		if( m_iAttack_Time >= 2 )
		{
			End_Skill();
			return;
		}

		m_Direction = Direction;
		m_pCommon_Unit.Change_Dir( m_Direction );

	    // For example, a skill range of 1 sets the turn point 1.3 to the right or left of the
	    // current x.
	    float fRange = m_pCommon_Unit.m_fSkillRange*1.3f;

	    if( m_Direction == Common_Unit.DIR.DIR_RIGHT )
	        m_fDestPosX = m_CommonUnitTr.position.x + fRange;
	    else
	        m_fDestPosX = m_CommonUnitTr.position.x - fRange;

		// The start position is passed by value, so the trail appears there 0.15 s later. Its
		// prefab name is the opposite of the dash direction.
		StartCoroutine( "Add_Effect", gameObject.transform.position );
		m_fAcceleration = 0.1f;
		// Clearing the list lets the return pass hit the same targets again.
		m_AttackList.Clear();
		m_iAttack_Time++;
	}


	IEnumerator Add_Effect( Vector3 pos )
	{
		yield return new WaitForSeconds( 0.15f );

		Vector3 pEffectPos = new Vector3( pos.x, pos.y + 0.1f, 0.0f );
		if( m_Direction == Common_Unit.DIR.DIR_RIGHT )
		{
			GameScene._t.m_Field_Effect.Add_Effect( "Dash_Left", pEffectPos );
		}
		else
		{
			GameScene._t.m_Field_Effect.Add_Effect( "Dash_Right", pEffectPos );
		}
	}

    void Update()
    {
		if( !m_bSkill )
			return;

		CheckDamage();

		Vector3 prev = m_ThisTr.position;
		// The step uses the multiplier before it grows. The growth is 0.2 per frame whatever the
		// frame time: 0.1, 0.3, 0.5 and so on, reaching the 3.0 cap after 15 frames.
		float frameTime = Time.deltaTime * m_fAcceleration;

		m_fAcceleration += 0.2f;
		if( m_fAcceleration > 3.0f )
			m_fAcceleration = 3.0f;

		if( m_Direction == Common_Unit.DIR.DIR_RIGHT )
		{
			// The turn happens only after passing the destination, so the unit overshoots by up to
			// one frame step.
			if( prev.x > m_fDestPosX )
			{
				SetDir( Common_Unit.DIR.DIR_LEFT );
				return;
			}

			m_ThisTr.position = new Vector3(prev.x + frameTime, prev.y, 0.0f);
		
		}
		else
		{
			if( prev.x < m_fDestPosX )
			{
				SetDir( Common_Unit.DIR.DIR_RIGHT );
				return;
			}

			m_ThisTr.position = new Vector3(prev.x - frameTime, prev.y, 0.0f);
		}
    }

	void CheckDamage()
	{
		float fDistance = 0.0f;
        foreach( Common_Unit pEnemy in GameScene._t.m_Character_Enemy.Get_Children() )
        {
			fDistance = Vector3.Distance( m_ThisTr.position, pEnemy.m_MyHitPointTr.position );
            // A 0.3 distance from the unit's hit point counts as contact.
            if( fDistance < 0.3f && !IsAttackList( pEnemy.gameObject ) )
			{
                pEnemy.Damage( m_iDamage_Type, m_iAttackPower );
				m_AttackList.Add( pEnemy.gameObject );
			}
        }
        if( GameScene._t.EnemyBuilding )
        {
			Common_Target_Point pTarget_Point = GameScene._t.EnemyBuilding.GetComponent<Common_Target_Point>();
        	fDistance = Vector3.Distance( m_ThisTr.position, pTarget_Point.hit_point.transform.position );
			if( fDistance < 0.3f && !IsAttackList( GameScene._t.EnemyBuilding ) )
			{
				Common_Building pBuilding = GameScene._t.EnemyBuilding.GetComponent<Common_Building>();
                pBuilding.Damage( m_iDamage_Type, m_iAttackPower, false );
				m_AttackList.Add( GameScene._t.EnemyBuilding );
			}
        }
	}

	bool IsAttackList( GameObject find_go )
	{
		foreach( GameObject go in m_AttackList )
		{
			if( go == find_go )
				return true;
		}

		return false;
	}

	void End_Skill()
	{
		m_bSkill = false;
		// The unit's original facing is restored even though the second pass moved in the opposite
		// direction.
		m_pCommon_Unit.Change_Dir( m_Ori_Direction );
		m_pCommon_Unit.Action_Skill_Attack_End();
	}
}
