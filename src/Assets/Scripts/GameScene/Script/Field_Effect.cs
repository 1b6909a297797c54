/*
 * Spawns pooled effect prefabs under PreFab/Effect by name. Each is parented to this object and
 * placed at a given world position or a target's position, with either a given scale or unit
 * scale.
 */
using UnityEngine;

public class Field_Effect : MonoBehaviour
{
    public void Add_Hit_Effect( int iIndex, Vector3 vPos )
    {
        // The prefab is chosen by index. For example, damage type 2 loads PreFab/Effect/hit_2.
        Create_Effect( "PreFab/Effect/hit_" + iIndex, vPos, new Vector3(1.0f, 1.0f, 1.0f) );
    }

	public void Add_Effect( string szFileName, GameObject pTarget )
	{
		Create_Effect( "PreFab/Effect/" + szFileName, pTarget.transform.position, new Vector3(1.0f, 1.0f, 1.0f) );
	}

	public void Add_Effect( string szFileName, GameObject pTarget, Vector3 localScale )
	{
		Create_Effect( "PreFab/Effect/" + szFileName, pTarget.transform.position, localScale );
	}

    public void Add_Effect( string szFileName, Vector3 vPos )
    {
        Create_Effect( "PreFab/Effect/" + szFileName, vPos, new Vector3(1.0f, 1.0f, 1.0f) );
    }

    void Create_Effect( string szPathFileName, Vector3 vPos,Vector3 localScale )
    {
        GameObject pEffect = Pool_Manager.CreateObject( szPathFileName );
        Transform pEffectTr = pEffect.transform;
        // Parenting comes first so that localScale is relative to this object. Position is then
        // set in world space.
        pEffectTr.parent = this.transform;
        
        pEffectTr.localScale = localScale;
        pEffectTr.position = vPos;
    }
}
