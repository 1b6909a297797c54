/*
 * Applies damage to a building: the amount is varied, always forwarded to the gauge board, and
 * shown through minimap, text, hit and stone effects throttled by two timers. Start needs a
 * Common_Target_Point on the same object for its hit point.
 */
using UnityEngine;

public class Common_Building : MonoBehaviour
{
	MiniMap_Unit m_MiniMap_Unit;
	
	Common_Target_Point m_Target_Point;
	float m_fEffectTime = 0f;
	
	float m_fStoneTime = 0f;
	
	Transform m_ThisTr;
	Transform m_TargetHitPointTr;
	
	void Start ()
	{
		m_MiniMap_Unit = GetComponent<MiniMap_Unit> ();
		
		m_Target_Point = GetComponent<Common_Target_Point> ();
		
		m_ThisTr = transform;
		m_TargetHitPointTr = m_Target_Point.hit_point;
		
		if (m_MiniMap_Unit != null)
		{
			m_MiniMap_Unit.InitSetting ();
		}
	}
	
	// Method _______________________________________________________________________________________ //
	
	public void Damage( int iDamageType, int iDamage, bool bEnemy )
	{
		// 데미지 +-10% 
		int iIncreaseDamage = iDamage * Random.Range( -1, 2 ) * 10 / 100;
		// Random.Range(-1, 2) gives -1, 0 or 1 and integer division truncates, so 55 damage
		// becomes 50, 55 or 60, and damage below 10 never varies.
		iDamage += iIncreaseDamage;

		Vector3 vStonePos;

		if (bEnemy)
		{
			vStonePos = new Vector3 (m_ThisTr.position.x, m_ThisTr.position.y + 0.5f, m_ThisTr.position.z);
		}
		else
		{
			vStonePos = new Vector3 (m_ThisTr.position.x + 0.4f, m_ThisTr.position.y + 0.7f, m_ThisTr.position.z);
		}
		
		GameScene._t.m_GameSceneUI_Guage_Board.Damage_Building (bEnemy, iDamage);
		
		// Text, minimap flash and hit effect run at most once per 0.1 seconds, while the stone
		// effect below runs at most once per second.
		if (m_fEffectTime < Time.time)
		{
			if (m_MiniMap_Unit != null)
				m_MiniMap_Unit.DamageUnit();
			
			Vector3 vDamagePos = new Vector3(m_TargetHitPointTr.position.x, m_TargetHitPointTr.position.y + 0.1f, m_TargetHitPointTr.position.z);
			
			GameScene._t.m_Damage_Text.Add_Damage_Text(iDamage, vDamagePos);
			
			if( iDamageType != 0 )
			{
				// Type 7 is placed at the building's origin instead of the hit point; type 0 shows
				// no hit effect.
				if( iDamageType == 7 )
				{
					GameScene._t.m_Field_Effect.Add_Hit_Effect( iDamageType, gameObject.transform.position);
				}
				else
				{
					GameScene._t.m_Field_Effect.Add_Hit_Effect( iDamageType, m_Target_Point.hit_point.position);
				}
			}
			
			m_fEffectTime = Time.time + 0.1f;
		}
		
		if (m_fStoneTime < Time.time)
		{
			GameScene._t.m_Field_Effect.Add_Effect ("stone", vStonePos);
			
			m_fStoneTime = Time.time + 1f;
		}
	}
}
