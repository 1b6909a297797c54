/*
 * Two pooled effects. Skill_Icon keeps one icon object per shown skill and lays the icons out in a
 * centred row above the unit's HP bar. Skill_Slow is a projectile set up by SetSkillData with a
 * start point, a target and a speed. Update then interpolates its position from 0 to 1, follows
 * the target while it lives, and on arrival slows every enemy within a radius before releasing
 * itself to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill_Icon : MonoBehaviour {

    public List<Skill_Icon_Node> m_pIconList = new List<Skill_Icon_Node>();
    /// <summary>
    /// Anchor for the icon row, taken from the HP bar's local position in Start.
    /// </summary>
    private Vector3 m_pPosition;


    // Use this for initialization
    void Start () {

        Common_Unit pUnit = GetComponent<Common_Unit>();
        m_pPosition = pUnit.m_Hp_Bar.transform.localPosition;
	}

    void OnEnable()
    {
        // Clears icons left over from an earlier use of this pooled object. On the first enable
        // this runs before Start.
        foreach (Skill_Icon_Node pNode in m_pIconList)
        {
            Pool_Manager.ReleaseObject(pNode.m_pGameobject);
        }
        m_pIconList.Clear();
    }

    public void Show_Icon(Common_Unit.SKILL Skill, bool bShow)
    {
        if (bShow)
        {
            // Takes the tens digit of the skill value: 1234 % 100 = 34, and 34 / 10 = 3, which
            // loads "skill_icon_03".
            int iIconNumber = ((int)Skill % 100) / 10;

            GameObject pPrefab = Pool_Manager.CreateObject("PreFab/Skill/skill_icon_0" + iIconNumber);
            Transform pTr = pPrefab.transform;
            pTr.parent = transform;
            pTr.localScale = new Vector3(1f, 1f, 1f);

            Skill_Icon_Node pNode;
            pNode = new Skill_Icon_Node();
            pNode.m_pSkill = Skill;
            pNode.m_pGameobject = pPrefab;
            m_pIconList.Add(pNode);
        }

        else
        {
            // Only the first matching node is removed. The break is required because continuing a
            // foreach after List.Remove throws InvalidOperationException.
            foreach (Skill_Icon_Node pNode in m_pIconList)
            {
                if (pNode.m_pSkill == Skill)
                {
                    Pool_Manager.ReleaseObject(pNode.m_pGameobject);
                    m_pIconList.Remove(pNode);
                    break;
                }

            }
        }

        UpdatePosition();
    }

    public void UpdatePosition()
    {
        // Centres the row. With 3 icons the start is -0.35, so the icons sit at -0.35, 0 and +0.35
        // from the anchor x, and 0.25 above it.
        float fDistance = -((m_pIconList.Count - 1)*0.35f / 2);
        float fGap = 0f;

        foreach ( Skill_Icon_Node pNode in m_pIconList)
        {
            pNode.m_pGameobject.transform.localPosition = new Vector3(fDistance + m_pPosition.x + fGap, m_pPosition.y + 0.25f, 0);
            fGap = fGap + 0.35f;
        }
    }

}

public class Skill_Slow : MonoBehaviour
{

    private Vector3 m_vStartPos;
    private Vector3 m_vTargetPos;

    private Common_Unit m_pTarget;
    private Common_Target_Point m_pTarget_Point;
    private int m_iTarget_Serial;


    private float m_fSpeed = 2.5f;
    private float m_fDuration;
    private float m_fTime;

    private Transform m_ThisTr;


    public void OnEnable()
    {
        m_ThisTr = transform;
        m_pTarget = null;
        m_pTarget_Point = null;

        m_iTarget_Serial = 0;
        m_fDuration = 0;
        m_fTime = 0;
        m_fSpeed = 2.5f;
    }

    public void SetSkillData(Common_Unit pUnit)
    {

        m_fDuration = pUnit.m_pSkillDetailData.fDuration;

        Common_Target_Point pTarget_Point = pUnit.GetComponent<Common_Target_Point>();

        m_vStartPos = pTarget_Point.fire_point.position;

        float fDist = 0;
        bool bChk = false;
        // Only enemies ahead of the fire point in the caster's facing count. The first one in
        // child order within range + 1 becomes the target, which is not necessarily the nearest.
        foreach (Common_Unit pEnemy in GameScene._t.m_Character_Enemy.Get_Children())
        {

            bChk = false;
            Transform pPos = pEnemy.transform;
            if (pUnit.m_Direction == Common_Unit.DIR.DIR_LEFT)
            {
                if (m_vStartPos.x > pPos.position.x)
                {
                    bChk = true;
                }
            }
            else
            {
                if (m_vStartPos.x < pPos.position.x)
                {
                    bChk = true;
                }
            }

            if (bChk)
            {

                fDist = Vector3.Distance(m_vStartPos, pEnemy.m_MyHitPointTr.position);

                if (fDist < pUnit.m_fSkillRange + 1)
                {
                    m_pTarget = pEnemy;
                    m_pTarget_Point = pEnemy.GetComponent<Common_Target_Point>();
                    m_iTarget_Serial = pEnemy.m_iSerial;
                    m_vTargetPos = m_pTarget_Point.hit_point.position;

                    break;

                }
            }


        }


        // With no target, the projectile aims at a point skill range ahead of the caster's own hit
        // point, at the same height.
        if (m_pTarget == null)
        {
            float fPosX = 0f;
            float fPosY = pTarget_Point.hit_point.position.y;

            if (pUnit.m_Direction == Common_Unit.DIR.DIR_RIGHT)
                fPosX = pTarget_Point.hit_point.position.x + pUnit.m_fSkillRange;
            else
                fPosX = pTarget_Point.hit_point.position.x - pUnit.m_fSkillRange;

            m_vTargetPos = new Vector3(fPosX, fPosY, 0);
        }

        m_ThisTr.position = m_vStartPos;


        fDist = Vector3.Distance(m_vStartPos, m_vTargetPos);
        // m_fTime runs from 0 to 1, so dividing by the distance gives a fixed 2.5 units per
        // second. For example, a distance of 5 gives 0.5, which takes 2 seconds. A distance of
        // zero gives Infinity, so the projectile lands on the first Update.
        m_fSpeed = 2.5f / fDist;

    }

    void Update()
    {


        m_fTime = m_fTime + Time.deltaTime * m_fSpeed;
        // Slow is applied around the position from the previous frame, because the final step to
        // the target is never drawn.
        if (m_fTime >= 1f)
        {
            Slow();
            Pool_Manager.ReleaseObject(gameObject);

            return;
        }

        // The target is followed only while it is the same spawn (matching serial). Otherwise the
        // last known point is kept.
        if (m_pTarget)
        {
            if (m_pTarget.IsAlive(m_iTarget_Serial))
                m_vTargetPos = m_pTarget_Point.hit_point.position;
            
        }

        Vector3 vAddPos = m_ThisTr.position;

        float nChangeX = Mathf.Lerp(m_vStartPos.x, m_vTargetPos.x, m_fTime);
        float nChangeY = Mathf.Lerp(m_vStartPos.y, m_vTargetPos.y, m_fTime);

        m_ThisTr.position = new Vector3(nChangeX, nChangeY, 0);

        // Faces along the vector from the new position back to the previous one.
        Vector3 vDir = vAddPos - m_ThisTr.position;
        float rotateZ = Mathf.Atan2(vDir.y, vDir.x);
        m_ThisTr.rotation = Quaternion.Euler(0f, 0f, rotateZ * Mathf.Rad2Deg);

    }

    void Slow()
    {
        foreach (Common_Unit pEnemy in GameScene._t.m_Character_Enemy.Get_Children())
        {

            float fDist = Vector3.Distance(m_ThisTr.position, pEnemy.m_MyHitPointTr.position);

            // Every enemy within about 1.33 units of the landing point is slowed for the skill's
            // duration.
            if (fDist < 1.3333334f)
            {
                pEnemy.Slow(m_fDuration);
            }

        }

    }

}
