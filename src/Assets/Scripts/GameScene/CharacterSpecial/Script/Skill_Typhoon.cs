/*
 * Moves a projectile horizontally from the caster's hit point toward a point skill range away, at
 * one unit per second. Each frame it damages any enemy unit, and the enemy building, within 0.3
 * units. m_AttackList records what has been hit, so each object takes damage once per flight. The
 * object returns to the pool once it passes its destination.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill_typhoon : MonoBehaviour {

    /// <summary>
    /// Cleared in OnEnable so a reused pooled instance can hit the same objects again.
    /// </summary>
    private List<GameObject> m_AttackList = new List<GameObject>();

    private Common_Unit.DIR m_Direction;

    private int m_iAttackPower;
    private int m_iDamage_Type;
    private float m_fDestPosX;


    private Transform m_ThisTr;

    public void OnEnable()
    {
        m_ThisTr = transform;
        m_AttackList.Clear();
    }

    public void SetSkillData(Common_Unit pUnit)
    {
        m_Direction = pUnit.m_Direction;

        m_iAttackPower = pUnit.m_pSkillDetailData.iDamage;

        m_iDamage_Type = pUnit.m_pCSV_Char_Data.iSkillDamageType;

        Common_Target_Point pTarget_Point = pUnit.GetComponent<Common_Target_Point>();

        // The destination is the caster's hit point x, plus or minus the skill range depending on
        // facing.
        if (m_Direction == Common_Unit.DIR.DIR_RIGHT)
        {
            m_fDestPosX = pTarget_Point.hit_point.position.x + pUnit.m_fSkillRange;
        }
        else
        {
            m_fDestPosX = pTarget_Point.hit_point.position.x - pUnit.m_fSkillRange;
        }

        m_ThisTr.position = new Vector3(pTarget_Point.hit_point.position.x, pTarget_Point.hit_point.position.y + 0.05f, 0);
    }
	// Update is called once per frame
	void Update () {
	
        // Damage is checked before the move, so the frame that passes the destination still deals
        // damage at the last position.
        CheckDamage();

        Vector3 pPosition = m_ThisTr.position;
        if (m_Direction == Common_Unit.DIR.DIR_RIGHT)
        {
            if (pPosition.x > m_fDestPosX)
            {
                Pool_Manager.ReleaseObject(gameObject);
                return;
            }

            // Moves Time.deltaTime per frame, which is one unit per second, so a range of 3 takes
            // about 3 seconds.
            m_ThisTr.position = new Vector3(pPosition.x + Time.deltaTime, pPosition.y, 0);
        }
        else
        {
            if (pPosition.x < m_fDestPosX)
            {
                Pool_Manager.ReleaseObject(gameObject);
                return;
            }
            m_ThisTr.position = new Vector3(pPosition.x - Time.deltaTime, pPosition.y, 0);
        }
	}


    void CheckDamage()
    {
        //Enemy
        float fDist = 0;
        foreach (Common_Unit pEnemy in GameScene._t.m_Character_Enemy.Get_Children())
        {
            fDist = Vector3.Distance(m_ThisTr.position, pEnemy.m_MyHitPointTr.position);
            // Contact radius of 0.3 units between the projectile and the enemy's hit point.
            if (fDist < 0.3f)
            {
                if (!IsAttackList(pEnemy.gameObject))
                {
                    pEnemy.Damage(m_iDamage_Type, m_iAttackPower);
                    m_AttackList.Add(pEnemy.gameObject);
                }
            }
        }

        //Building
        if (GameScene._t.EnemyBuilding)
        {
            Common_Target_Point pEnemyData = GameScene._t.EnemyBuilding.GetComponent<Common_Target_Point>();
            fDist = Vector3.Distance(m_ThisTr.position, pEnemyData.hit_point.transform.position);
            if (fDist < 0.3f)
            {
                if (!IsAttackList(GameScene._t.EnemyBuilding))
                {
                    // The building gets its hit effect spawned here and is damaged with false as
                    // the third argument.
                    GameScene._t.m_Field_Effect.Add_Hit_Effect(m_iDamage_Type, pEnemyData.hit_point.position);
                    Common_Building pUnit = GameScene._t.EnemyBuilding.GetComponent<Common_Building>();
                    pUnit.Damage(m_iDamage_Type, m_iAttackPower, false);
                    m_AttackList.Add(GameScene._t.EnemyBuilding);
                }
            }
        }
    }

    /// <summary>
    /// A linear search that compares GameObject references.
    /// </summary>
    bool IsAttackList(GameObject find_go)
    {
        foreach (GameObject pGo in m_AttackList)
        {
            if (pGo == find_go)
                return true;
        }
        return false;
    }
}
