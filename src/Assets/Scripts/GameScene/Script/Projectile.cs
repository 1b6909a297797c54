/*
 * Pooled projectile that travels from its firer's fire point to a target over a normalized time
 * from 0 to 1. OnEnable resets its state, so one of the SetData calls must follow activation; they
 * also rely on the transform cached there. The first SetData flies to a fixed point, the second
 * tracks a unit or building hit point, and SetSkillData aims a skill range ahead. Update moves it
 * along a Bézier arc or a straight line, turns it with its motion, and at t = 1 applies damage and
 * returns it to the pool.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    // Private Field
    private bool m_bEnemy;

    private Vector3 m_vStartPos;
    private Vector3 m_vTargetPos;
    private Common_Unit m_pTarget_Unit;
    private Common_Building m_pTarget_Building;
    private Transform m_pTarget_Hit_Point;
    /// <summary>
    /// Serial of the target unit recorded when the target is set. It is passed to IsAlive before
    /// the projectile tracks or damages that unit.
    /// </summary>
    private int m_iTarget_Serial;
    private int m_iAttackPower;

    private float m_fTime = 0.0f;
    
    private int m_iDamage_Type = 0;

    /// <summary>
    /// Normalized time per second, so a flight lasts 1/m_fSpeed seconds.
    /// </summary>
    private float m_fSpeed = 2.5f;

	private bool m_bSkill_Attack = false;
	private Common_Unit.SKILL m_Skill_Type = Common_Unit.SKILL.NONE;

    // Public Field
    public bool m_Curved = false;
    /// <summary>
    /// Not exposed, unlike m_Curved, and reset to true on every enable.
    /// </summary>
    private bool m_bRotation = true;

    private Transform m_ThisTr;

    public void OnEnable()
    {
        m_ThisTr = transform;

        m_bEnemy            = false;

        m_pTarget_Unit      = null;
        m_pTarget_Building  = null;
        m_pTarget_Hit_Point = null;
        m_iTarget_Serial    = 0;
        m_iAttackPower = 0;

        m_fTime             = 0.0f;
    
        m_iDamage_Type      = 0;

        m_fSpeed            = 2.5f;

		m_bSkill_Attack = false;
		m_Skill_Type = Common_Unit.SKILL.NONE;

	    m_bRotation = true;
    }

    public void SetData( Common_Unit pUnit, Vector3 pTargetPos )
    {
        m_bEnemy            = pUnit.m_Enemy;
        m_iAttackPower      = pUnit.m_iAttackPower;
        m_iDamage_Type      = pUnit.m_pCSV_Char_Data.iDamageType;
        
        Common_Target_Point pTarget_Point = pUnit.GetComponent<Common_Target_Point>();
        m_vStartPos = pTarget_Point.fire_point.position;
        m_vTargetPos        = pTargetPos;

        m_ThisTr.position = m_vStartPos;

        float fDistance = Vector3.Distance( m_vStartPos, m_vTargetPos ); 
        // Dividing by distance gives a constant 2.5 units per second along a straight path. For
        // example, a distance of 5 gives a speed of 0.5, so the flight takes 2 s.
        m_fSpeed = 2.5f / fDistance;
    }
    public void SetData( Common_Unit pUnit, GameObject pTarget )
    {
        m_bEnemy            = pUnit.m_Enemy;
        m_pTarget_Unit      = pTarget.GetComponent<Common_Unit>();
        // Either component may be missing; Damage checks the building first.
        m_pTarget_Building  = pTarget.GetComponent<Common_Building>();
        
        Common_Target_Point pTarget_Point = pTarget.GetComponent<Common_Target_Point>();
        m_pTarget_Hit_Point = pTarget_Point.hit_point;
        if( m_pTarget_Unit )
        {
            m_iTarget_Serial = m_pTarget_Unit.m_iSerial;
        }
        m_iAttackPower      = pUnit.m_iAttackPower;
        m_iDamage_Type      = pUnit.m_pCSV_Char_Data.iDamageType;
        
        pTarget_Point = pUnit.GetComponent<Common_Target_Point>();
        m_vStartPos = pTarget_Point.fire_point.position;
        
        m_ThisTr.position = m_vStartPos;

        // The target position must be read from the hit point before it is used for the distance
        // and speed.
        Update_TargetPos();

        float fDistance = Vector3.Distance( m_vStartPos, m_vTargetPos ); 
        m_fSpeed = 2.5f / fDistance;
    }

	public void SetSkillData( Common_Unit pUnit )
	{
		m_bSkill_Attack = true;
		m_bEnemy            = pUnit.m_Enemy;
        m_iAttackPower      = pUnit.m_pSkillDetailData.iDamage;
        m_iDamage_Type      = pUnit.m_pCSV_Char_Data.iSkillDamageType;
        
        Common_Target_Point pTarget_Point = pUnit.GetComponent<Common_Target_Point>();
        m_vStartPos = pTarget_Point.fire_point.position;

		m_ThisTr.position = m_vStartPos;

		// The skill target is the skill range ahead of the firer's own hit point, at that point's
		// height.
		float fTargetX = 0.0f, fTargetY = pTarget_Point.hit_point.position.y;
		if( pUnit.m_Direction == Common_Unit.DIR.DIR_RIGHT )
		    fTargetX = pTarget_Point.hit_point.position.x + pUnit.m_fSkillRange;
		else
		    fTargetX = pTarget_Point.hit_point.position.x - pUnit.m_fSkillRange;

		m_Skill_Type = (Common_Unit.SKILL)pUnit.m_pCSV_Char_Data.iSkillIndex;
		// The grenade lands 0.15 lower.
		if( m_Skill_Type == Common_Unit.SKILL.GRENADE )
			fTargetY -= 0.15f;

		m_vTargetPos = new Vector3(fTargetX, fTargetY, 0.0f);

		float fDistance = Vector3.Distance( m_vStartPos, m_vTargetPos ); 
        m_fSpeed = 2.5f / fDistance;
	}

    void Update()
    {
        // 베지어 곡선 공식 
        // B(t) = (1-t)^3 * p0 + 3 * (1-t)^2 * t * p1 + 3 * (1-t) * t^2 * p2 + t^3 * p3, 0 <= t <= 1
        m_fTime += Time.deltaTime * m_fSpeed;

        // The end check runs before moving, so on the final frame the projectile acts from its
        // previous position.
        if( m_fTime >= 1.0f )
        {
            Damage();
            Pool_Manager.ReleaseObject( gameObject );
            return;
        }
        // This re-reads the target's hit point so tracked targets are followed during flight.
        Update_TargetPos();

		Vector3 prev = m_ThisTr.position;
		
        // 포물선
        if( m_Curved )
        {
            // 포지션 설정
            float p1XPos = (m_vStartPos.x + m_vTargetPos.x) / 2.0f;
            float distanceX = Mathf.Abs( m_vStartPos.x - m_vTargetPos.x );

            float heightOffset = 0.4f;
            // Short shots get a flatter arc of 0.72 times the horizontal distance, floored at
            // 0.13. For example, 0.3 gives 0.216, and 0.1 gives 0.13.
            if( distanceX < 0.5f )
            {
                heightOffset = 0.4f * distanceX * 1.8f;
                if( heightOffset < 0.13f )
                    heightOffset = 0.13f;
            }
            // The control points sit a quarter and three quarters of the way across in x, raised
            // by heightOffset above the start and target heights.
            Vector3 p1 = new Vector3( (m_vStartPos.x + p1XPos) / 2.0f, m_vStartPos.y + heightOffset, m_vStartPos.z );
            Vector3 p2 = new Vector3( (m_vTargetPos.x + p1XPos) / 2.0f, m_vTargetPos.y + heightOffset, m_vStartPos.z );

            m_ThisTr.position = CalculateBezierPoint( m_fTime, m_vStartPos, p1, p2, m_vTargetPos);
        }
        // 직선
        else
        {
            Vector3 pos;
            pos.x = Mathf.Lerp( m_vStartPos.x, m_vTargetPos.x, m_fTime );
			pos.y = Mathf.Lerp( m_vStartPos.y, m_vTargetPos.y, m_fTime );
            pos.z = 0.0f;
            m_ThisTr.position = pos;
        }

		if( m_bRotation )
		{
			// delta points from the new position back to the previous one. The resulting angle is
			// 180° from the travel direction.
			Vector3 delta = prev - m_ThisTr.position;
			float angle = Mathf.Atan2( delta.y, delta.x );
			m_ThisTr.rotation = Quaternion.Euler(0.0f, 0.0f, angle * Mathf.Rad2Deg );
		}
    }
    
    void Update_TargetPos()
    {
        if( m_pTarget_Unit )
        {
            // Once the unit fails IsAlive, the target position stays at its last known value. A
            // building's hit point is always followed.
            if( m_pTarget_Unit.IsAlive( m_iTarget_Serial ) )
                m_vTargetPos = m_pTarget_Hit_Point.position;
        }
        
        if( m_pTarget_Building )
        {
            m_vTargetPos = m_pTarget_Hit_Point.position;
        }
    }

	/// <summary>
	/// Cubic Bézier with y = 1 − t. At t = 0.5 the weights on p0 through p3 are 0.125, 0.375, 0.375
	/// and 0.125.
	/// </summary>
	Vector3 CalculateBezierPoint( float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3 )
	{
	    float y = 1.0f - t;
	    
	    // 3차
	    float fTime2 = t * t;
	    float fy2 = y * y;
	    float fy3 = fy2 * y;
	    float fTime3 = fTime2 * t;
		Vector3 newPos = (fy3 * p0) +
						 (3.0f * fy2 * t * p1) +
						 (3.0f * y * fTime2 * p2) +
						 (fTime3 * p3);
		return newPos;
	}

    void Damage()
    {
		// 스킬 공격
		if( m_bSkill_Attack )
		{
			switch( m_Skill_Type )
			{
				// SLOW applies no impact damage here.
				case Common_Unit.SKILL.SLOW: break;
				case Common_Unit.SKILL.GRENADE: Skill_Damage_Grenade(); break;
			}
		}
        // 일반 공격
		else if( m_pTarget_Building  )
        {
            m_pTarget_Building.Damage( m_iDamage_Type, m_iAttackPower, m_bEnemy );
        }
        else
        {
            bool bEffect = false;
            if( m_pTarget_Unit )
            {
                if( m_pTarget_Unit.IsAlive( m_iTarget_Serial ) )
                {
                    m_pTarget_Unit.Damage( m_iDamage_Type, m_iAttackPower );
                    bEffect = true;
                }
            }

            // The hit effect appears only when no living target unit was damaged, for example a
            // fixed-point shot or a dead target.
            if( !bEffect )
            {
                GameScene._t.m_Field_Effect.Add_Hit_Effect( m_iDamage_Type, gameObject.transform.position );
            }
        }
    }

	void Skill_Damage_Grenade()
	{
		// The explosion is spawned at the projectile, at 1.5 times width.
		GameScene._t.m_Field_Effect.Add_Effect( "bomb_explosion", gameObject, new Vector3(1.5f, 1.0f, 1.0f) );

		float fDistance = 0.0f;
		// Every enemy unit within 1.0 of the impact point is damaged, and the enemy building is
		// checked the same way below.
		foreach( Common_Unit pEnemy in GameScene._t.m_Character_Enemy.Get_Children() )
		{
			fDistance = Vector3.Distance( m_ThisTr.position, pEnemy.m_MyHitPointTr.position );
			if( fDistance < 1.0f )
				pEnemy.Damage( m_iDamage_Type, m_iAttackPower );
		}
		if( GameScene._t.EnemyBuilding )
		{
			Common_Target_Point pTarget_Point = GameScene._t.EnemyBuilding.GetComponent<Common_Target_Point>();
        	fDistance = Vector3.Distance( m_ThisTr.position, pTarget_Point.hit_point.transform.position );
			if( fDistance < 1.0f )
			{
				Common_Building pBuilding = GameScene._t.EnemyBuilding.GetComponent<Common_Building>();
        		pBuilding.Damage( m_iDamage_Type, m_iAttackPower, m_bEnemy );
			}
		}
	}
}
