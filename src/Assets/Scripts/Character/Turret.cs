/*
 * Spawns the stage's enemy turrets when the scene starts. There are six slots, and each slot whose
 * tower level in the stage data is nonzero gets a turret from the pool. The turret is parented
 * here, placed across the field width, added to the enemy group and given its level and slot
 * index.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

    private const int m_iMaxTurret = 6;

    public UIWidget m_Field;

	// Use this for initialization
	void Start () {

        CSV_STAGE_DATA pStageDataCSV = Manager.Get_Data_Manager().m_pCSV_Stage_Data;

        float[] xPos = { 0.51f, 0.58f, 0.65f, 0.72f, 0.79f, 0.95f };

        for (int i = 0; i < m_iMaxTurret; ++i)
        {
            if (pStageDataCSV.iTowersLevel[i] != 0)
            {
                GameObject pTurret_go = Pool_Manager.CreateObject("PreFab/Turret/enemy_turret");
                Common_Unit pTurret = pTurret_go.GetComponent<Common_Unit>();
                Transform pTransform = pTurret_go.transform;
                pTransform.parent = transform;
                float yPos = -1.13f;    //센터에 있는것 높이다르다

                if (i == 5)
                    yPos = -1.55f;

                // The fraction of the width is shifted so the field centre is zero, then scaled by
                // 0.01. For example, width 1000 in slot 0 gives (510 - 500) * 0.01 = 0.1.
                pTransform.localPosition = new Vector3((m_Field.width * xPos[i] - m_Field.width / 2) * 0.01f, yPos, 0);
                pTransform.localScale = new Vector3(1f, 1f, 1f);

                GameScene._t.m_Character_Enemy.AddObject(pTurret);
                pTurret.SetData(43010, pStageDataCSV.iTowersLevel[i], GameScene._t.m_Character_Enemy);
                pTurret.SetTurretPos(i);
            }
        }
	}
}
