using UnityEngine;

// Skill_Icon: 표시중인 스킬 아이콘 하나
public class Skill_Icon_Node
{
	public Common_Unit.SKILL	m_pSkill;
	public GameObject			m_pGameobject;
}
