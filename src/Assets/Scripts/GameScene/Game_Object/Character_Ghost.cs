/*
 * Spawns a pooled ghost prefab under this object, chosen by index range with ghost_cat as the
 * default, and places it 0.33 below the given world position. Each range includes its lower bound
 * and excludes its upper, so 42999 maps to ghost_enemy and 43000 to ghost_cat.
 */
using UnityEngine;

public class Character_Ghost : MonoBehaviour
{
// Method _______________________________________________________________________________________ //

	public void Add_Ghost( int iIndex, Vector3 vPos )
	{
		string szEffectName = "ghost_cat";
		if (iIndex >= 33000 && iIndex < 34000)
		{
			szEffectName = "ghost_hero";
		}
		else if (iIndex >= 42000 && iIndex < 43000)
		{
			szEffectName = "ghost_enemy";
		}
		else if (iIndex >= 44000 && iIndex < 45000)
		{
			szEffectName = "ghost_boss";
		}

		GameObject target = Pool_Manager.CreateObject ("PreFab/Character/" + szEffectName);
		Transform target_Tr = target.transform;
		target_Tr.parent = transform;

		target_Tr.localScale = new Vector3 (1, 1, 1);	

		target_Tr.position = new Vector3 (vPos.x, vPos.y - 0.33f, vPos.z);
	}
}
