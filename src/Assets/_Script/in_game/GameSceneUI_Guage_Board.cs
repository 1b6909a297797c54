/*
 * Applies damage to the player's or the enemy's building HP kept in Data_Manager, ends the game
 * when that HP reaches zero, and refreshes that side's fill gauge, building animator and fire
 * effects. Fires light in stages at 90, 60 and 30 percent of max HP and are only switched on here;
 * UpgradeBuildingHp switches the player's fires off again. Outside boss mode, the enemy building
 * entering a new stage also adds a defense wave and raises a danger alert.
 */
using UnityEngine;

public class GameSceneUI_Guage_Board : MonoBehaviour 
{
    /// <summary>
    /// m_DangerPhase starts at BELOW_100, the first value, so the first drop to 90 percent or less
    /// counts as a change of stage.
    /// </summary>
    private enum HP_PHASE { BELOW_100, BELOW_90, BELOW_60, BELOW_30 }

    public GameObject Guage_user;
    public GameObject Guage_enemy;

    private UI2DSprite Guage_User_Sprite;
    private UI2DSprite Guage_Enemy_Sprite;

    private Data_Manager m_pData_Manager;
    private Building_Animator m_pBuilding_Animator_User;
    private Building_Animator m_pBuilding_Animator_Enemy;

    public GameObject[] m_UserEffectFire;
    public GameObject[] m_EnemyEffectFire;

    private HP_PHASE m_DangerPhase;
    private int m_iStage;

    // Use this for initialization
    private void Start()
    {
        Guage_User_Sprite = Guage_user.GetComponent<UI2DSprite>();
        Guage_Enemy_Sprite = Guage_enemy.GetComponent<UI2DSprite>();
        m_pData_Manager = Manager.Get_Data_Manager();
        m_pBuilding_Animator_User = GameScene._t.UserBuilding.GetComponent<Building_Animator>();
        // The enemy building may be absent, which leaves its animator null; AnimationEnemyBuilding
        // allows for that.
        if (GameScene._t.EnemyBuilding)
        {
            m_pBuilding_Animator_Enemy = GameScene._t.EnemyBuilding.GetComponent<Building_Animator>();
        }

        // m_iStage must be set before SetStageText shows it.
        SetChapterAndStage();
        SetStageText();
    }

    private void SetChapterAndStage()
    {
        m_iStage = Manager.Get_Data_Manager().m_iPlayStage;
    }

    private void SetStageText()
    {
        // A scene object named Text_StageNumber must exist for this to work.
        GameObject text = GameObject.Find("Text_StageNumber").gameObject;
        UILabel m_Lb = text.GetComponent<UILabel>();
        m_Lb.text = m_iStage.ToString();
    }

    public void Damage_Building(bool bEnemy , int iDamage)
    {
        // Once Data_Manager reports the game as over, further hits change nothing.
        if (Manager.Get_Data_Manager().m_bGame_Over) return;

        // User Building
        if (bEnemy == true)
        {
            // bEnemy true means the enemy dealt the hit, so the player's building loses HP; it is
            // clamped at 0 before Game_Over(false) is called.
            m_pData_Manager.m_iUser_Build_NowHp -= iDamage;
            if (m_pData_Manager.m_iUser_Build_NowHp <= 0)
            {
                m_pData_Manager.m_iUser_Build_NowHp = 0;
                GameScene._t.Game_Over(false);
            }
            AnimationUserBuilding();
            CheckFireEffect( m_pData_Manager.m_iUser_Build_MaxHp , m_pData_Manager.m_iUser_Build_NowHp ,  m_UserEffectFire );
        }
        // Enemy Building
        else
        {
            m_pData_Manager.m_iEnemy_Build_NowHp -= iDamage;
            if (m_pData_Manager.m_iEnemy_Build_NowHp <= 0)
            {
                m_pData_Manager.m_iEnemy_Build_NowHp = 0;
                GameScene._t.Game_Over(true);
            }
            AnimationEnemyBuilding();

            // Boss mode skips the danger waves and the enemy fire effects, so only HP, gauge and
            // animator change.
            if (!GameScene._t.IsBossMode())
            {
                CheckDangerEffect();
                CheckFireEffect( m_pData_Manager.m_iEnemy_Build_MaxHp , m_pData_Manager.m_iEnemy_Build_NowHp ,  m_EnemyEffectFire );
            }
        }
    }

    void CheckFireEffect( int iMaxHP , int iCurHP , GameObject[] UnitEffectFire )
    {
        // Percent of HP left, truncated: 45 of 150 gives 30, the lowest stage, so fires 0 to 2 are
        // lit and the array needs at least three entries.
        int nCurHpRatio = (int)( ( (float)iCurHP / (float)iMaxHP ) * 100.0f);
        if (nCurHpRatio <= 30)
        {
            for (int i = 0; i < 3; i++)
            {
                if ( !UnitEffectFire[i].activeSelf )
                    UnitEffectFire[i].SetActive(true);
            }
        }
        else if (nCurHpRatio <= 60)
        {
            for (int i = 0; i < 2; i++)
            {
                if ( !UnitEffectFire[i].activeSelf )
                    UnitEffectFire[i].SetActive(true);
            }
        }
        else if (nCurHpRatio <= 90)
        {
            if ( !UnitEffectFire[0].activeSelf )
                UnitEffectFire[0].SetActive(true);
        }
    }

    private void CheckDangerEffect()
    {
        // Same truncated percent as CheckFireEffect, mapped to wave index 2, 1 or 0 for the 30, 60
        // and 90 stages.
        int nCurHpRatio = (int)((float)m_pData_Manager.m_iEnemy_Build_NowHp / (float)m_pData_Manager.m_iEnemy_Build_MaxHp * 100.0f);
        if (nCurHpRatio <= 30)
        {
            Active_Danger(2, HP_PHASE.BELOW_30);
        }
        else if (nCurHpRatio <= 60)
        {
            Active_Danger(1, HP_PHASE.BELOW_60);
        }
        else if (nCurHpRatio <= 90)
        {
            Active_Danger(0, HP_PHASE.BELOW_90);
        }
    }

    private void Active_Danger(int iWaveIndex, HP_PHASE DangerPhase)
    {
        // Only a change of stage adds a wave; a jump from above 90 straight to 25 percent adds
        // wave 2 alone.
        if (m_DangerPhase != DangerPhase)
        {
            GameScene._t.m_Enemy_Wave.Add_DefenseWave(iWaveIndex);
            GameScene._t.Active_Danger();

            m_DangerPhase = DangerPhase;
        }
    }

    private void AnimationUserBuilding()
    {
        m_pBuilding_Animator_User.SetHp(m_pData_Manager.m_iUser_Build_NowHp);
		// Fill is current over max HP, e.g. 300 of 1200 gives 0.25.
		Guage_User_Sprite.fillAmount = (float)m_pData_Manager.m_iUser_Build_NowHp / (float)m_pData_Manager.m_iUser_Build_MaxHp;
    }

    private void AnimationEnemyBuilding()
    {
        if (m_pBuilding_Animator_Enemy)
        {
            m_pBuilding_Animator_Enemy.SetHp(m_pData_Manager.m_iEnemy_Build_NowHp);
        }
		Guage_Enemy_Sprite.fillAmount = (float)m_pData_Manager.m_iEnemy_Build_NowHp / (float)m_pData_Manager.m_iEnemy_Build_MaxHp;
    }
	
	public void UpgradeBuildingHp(int iLev)
	{
        m_pData_Manager.UpgradeBuildingHp(iLev);
		AnimationUserBuilding();
        // With HP raised, all three player fires go off; the next hit re-lights them from the new
        // ratio.
        for (int i = 0; i < 3; i++)
        {
            m_UserEffectFire[i].SetActive(false);
        }
	}
}
