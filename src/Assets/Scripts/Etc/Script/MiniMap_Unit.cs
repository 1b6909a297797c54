/*
 * Mirrors a world object as an icon on the game scene minimap. InitSetting creates the icon from
 * m_szPrefabName on its first call, registers it with the minimap, then positions it. Moving units
 * are repositioned every frame, while fixed ones are placed once. Enabling and disabling toggle
 * the icon sprite, destroying this object destroys the icon, and DamageUnit flashes the icon gray
 * for 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class MiniMap_Unit : MonoBehaviour
{
	public string m_szPrefabName;
	public bool m_bUnit = true;
	
	private GameSceneUI_Mini_Map m_Mini_Map;
	private GameObject m_Mini_Map_Unit;
	private UI2DSprite m_Mini_Map_Unit_Sprite;

	private bool m_bDamageEffect = false;

    private Transform m_thisTr;
    private Transform m_minimapUnitTr;

	public void InitSetting()
	{
		// The null check makes repeated InitSetting calls reuse the existing icon and only
		// reposition it.
		if( m_Mini_Map == null )
		{
			m_Mini_Map = GameScene._t.m_pGameSceneUI_Mini_Map;
			m_Mini_Map_Unit = Instantiate( Resources.Load( m_szPrefabName ) ) as GameObject;
			m_Mini_Map.AddUnit( m_Mini_Map_Unit );
			m_Mini_Map_Unit_Sprite = m_Mini_Map_Unit.GetComponent<UI2DSprite>();

            m_thisTr = transform;
            m_minimapUnitTr = m_Mini_Map_Unit.transform;
		}
		
		if( m_bUnit )
			MoveMiniMapPosition();
		else
			FixMiniMapPosition();
	}

	/// <summary>
	/// Re-enabling from the pool clears any gray flash that was left unfinished when the object was
	/// disabled.
	/// </summary>
	void OnEnable()
	{
		m_bDamageEffect = false;
        m_thisTr = transform;

		if( m_Mini_Map_Unit )
		{
		    m_minimapUnitTr = m_Mini_Map_Unit.transform;
			MoveMiniMapPosition();
		}

		if( m_Mini_Map_Unit_Sprite )
		{
			m_Mini_Map_Unit_Sprite.enabled = true;
			m_Mini_Map_Unit_Sprite.color = Color.white;
		}
	}

	void OnDisable()
	{
		if( m_Mini_Map_Unit_Sprite )
		{
			m_Mini_Map_Unit_Sprite.enabled = false;
		}
	}

	void OnDestroy()
	{
		Destroy( m_Mini_Map_Unit );
	}

	void FixMiniMapPosition()
	{
        // Local x and y are scaled from world size to minimap size. For example, width 220
        // (220−20=200), x 5 and world width 1000 give 200·5/1000·100 = 100.
        float fWidthPos = ( m_Mini_Map.m_fMiniMapWidth - 20.0f) * m_thisTr.localPosition.x / (m_Mini_Map.m_fWorldWidth) * 100.0f;
        float fHeightPos = ( m_Mini_Map.m_fMiniMapHeight - 12.0f) * m_thisTr.localPosition.y / (m_Mini_Map.m_fWorldHeight) * 100.0f;

		// Only fixed objects on the negative side are shifted 10 to the right.
		if(fWidthPos < 0.0f)
		    fWidthPos +=  10.0f;

		m_minimapUnitTr.localPosition = new Vector3( fWidthPos, (fHeightPos + 4.0f), m_minimapUnitTr.localPosition.z );
	}

	public void MoveMiniMapPosition()
	{
        // Before InitSetting runs, m_Mini_Map is null, so Update does nothing.
        if(null == m_Mini_Map)
            return;

		float fWidthPos = (GameScene._t.m_pGameSceneUI_Mini_Map.m_fMiniMapWidth - 20.0f) * m_thisTr.localPosition.x / (GameScene._t.m_pGameSceneUI_Mini_Map.m_fWorldWidth) * 100.0f;
        float fHeightPos = (GameScene._t.m_pGameSceneUI_Mini_Map.m_fMiniMapHeight - 12.0f) * m_thisTr.localPosition.y / (GameScene._t.m_pGameSceneUI_Mini_Map.m_fWorldHeight) * 100.0f;
		m_minimapUnitTr.localPosition = new Vector3( fWidthPos, (fHeightPos + 4.0f), m_minimapUnitTr.localPosition.z );
	}

	public void DamageUnit()
	{
		// The flag stops a second flash from starting while one is running.
		if( !m_bDamageEffect )
		{
			m_bDamageEffect = true;
			m_Mini_Map_Unit_Sprite.color = Color.gray;
			// Coroutines cannot start on an inactive object. In that case the gray tint and flag
			// stay until OnEnable resets them.
			if( isActiveAndEnabled )
				StartCoroutine("EndDamageUnit");
		}
	}

	IEnumerator EndDamageUnit()
	{
		yield return new WaitForSeconds(0.1f);

		m_Mini_Map_Unit_Sprite.color = Color.white;
		m_bDamageEffect = false;
	}

	void Update()
	{
		if( m_bUnit )
			MoveMiniMapPosition();
	}
}
