/*
 * Spawns pooled attack effects for units: each method takes a prefab named by the unit's data from
 * Pool_Manager under PreFab/Effect/, parents it under this object, resets its local scale, then
 * hands the unit and its target to the components found on it. The Add_Projectile overloads differ
 * only in taking a target position or a GameObject.
 */
using UnityEngine;

public class Character_Projectile : MonoBehaviour
{
// Method _______________________________________________________________________________________ //

	public void Add_Projectile( Common_Unit pUnit, Vector3 pTargetPos )
	{
		GameObject target = Pool_Manager.CreateObject ("PreFab/Effect/" + pUnit.m_pCSV_Char_Data.szProjTextureName);
		Transform target_Tr = target.transform;
		target_Tr.parent = transform;
		
		// Assigning parent keeps the world scale, so the local scale is set afterwards to make the
		// instance match this object's scale.
		target_Tr.localScale = new Vector3 (1, 1, 1);	

		Projectile pProjectile = target.GetComponent<Projectile> ();
		if (pProjectile != null) {
			pProjectile.SetData(pUnit, pTargetPos);		
		}
	}

	public void Add_Projectile( Common_Unit pUnit, GameObject pTarget )
	{
		GameObject target = Pool_Manager.CreateObject ("PreFab/Effect/" + pUnit.m_pCSV_Char_Data.szProjTextureName);
		Transform target_Tr = target.transform;
		target_Tr.parent = transform;
		
		target_Tr.localScale = new Vector3 (1, 1, 1);	
		
		Projectile pProjectile = target.GetComponent<Projectile> ();
		if (pProjectile != null) {
			pProjectile.SetData(pUnit, pTarget);		
		}
	}

	/// <summary>
	/// Uses the skill texture name and no target, and each of the three skill components present on
	/// the instance gets the unit.
	/// </summary>
	public void Add_Skill_Projectile( Common_Unit pUnit )
	{
		GameObject target = Pool_Manager.CreateObject ("PreFab/Effect/" + pUnit.m_pCSV_Char_Data.szSkillProjTextureName);
		Transform target_Tr = target.transform;
	
		target_Tr.parent = transform;
		target_Tr.localScale = new Vector3 (1, 1, 1);	

		Projectile pProjectile = target.GetComponent<Projectile> ();
		if (pProjectile != null) {
			pProjectile.SetSkillData(pUnit);		
		}

		Skill_typhoon pSkill_typhoon = target.GetComponent<Skill_typhoon>();
		if (pSkill_typhoon != null) {
			pSkill_typhoon.SetSkillData(pUnit);		
		}

		Skill_Slow pSkill_Slow = target.GetComponent<Skill_Slow>();
		if (pSkill_Slow != null) {
			pSkill_Slow.SetSkillData(pUnit);		
		}
	}
}
