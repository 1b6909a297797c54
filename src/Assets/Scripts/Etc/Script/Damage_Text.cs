using UnityEngine;

public class Damage_Text : MonoBehaviour
{
    public void Add_Damage_Text( int iDamage, Vector3 vPos )
    {
        GameObject go_count_down_unit = Pool_Manager.CreateObject( "PreFab/Effect/DamageTextEffect" );
        Transform go_count_down_unitTr = go_count_down_unit.transform;
        go_count_down_unit.GetComponent<Damage_Text_Effect>().SetText(iDamage.ToString());
        
        go_count_down_unitTr.parent = transform;
        go_count_down_unitTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go_count_down_unitTr.position = new Vector3( vPos.x, vPos.y - 3.3f, vPos.z );
        go_count_down_unit.gameObject.SetActive(true);
    }
}
