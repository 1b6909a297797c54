/*
 * Takes a pooled damage-number effect, writes the damage into it, parents it here and places it
 * 3.3 units below the given position before activating it.
 */
using UnityEngine;

public class Damage_Text : MonoBehaviour
{
    public void Add_Damage_Text( int iDamage, Vector3 vPos )
    {
        GameObject go_damage_text = Pool_Manager.CreateObject( "PreFab/Effect/DamageTextEffect" );
        Transform go_damage_textTr = go_damage_text.transform;
        go_damage_text.GetComponent<Damage_Text_Effect>().SetText(iDamage.ToString());
        
        // Parenting happens before the scale is set, so the unit localScale is relative to this
        // object.
        go_damage_textTr.parent = transform;
        go_damage_textTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go_damage_textTr.position = new Vector3( vPos.x, vPos.y - 3.3f, vPos.z );
        go_damage_text.gameObject.SetActive(true);
    }
}
