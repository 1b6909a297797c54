/*
 * Drives one hero slot button through three states: None when no hero is picked, Hero when a click
 * spawns the hero for gold (free in boss mode), and Skill when a click fires the spawned hero's
 * skill. Cooldowns are overlay objects whose Animator speed is set from the cooldown length; while
 * an overlay is active m_CoolReady stays hidden, and m_CoolReady being shown is itself the last
 * gate for spawning. The hero board's m_iHeroCount and Data_Manager gold are shared with the other
 * slots, and a hero's death returns the slot to Hero with a build cooldown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneUI_Hero_Board_Slot : MonoBehaviour 
{
    public enum Slot_Status { None , Hero , Skill }
    private Slot_Status m_Status = Slot_Status.Hero;
    public Jalteren_UIButton m_Button;

    public UILabel m_TextLv;
    public UILabel m_TextPrice;

    public Character_Spawn m_Character_Spawn;
    public GameObject m_CoolReady;
    public GameObject m_SkillCoolTime;
    public GameObject m_HeroCoolTime;

    public int m_iSlotNum;
    public GameObject m_Lock;

    private UISprite m_Sprite;
    private CSV_CHAR_DATA m_CharCsvData;
    /// <summary>
    /// Negative means no hero in this slot; CheckVisibleSlot then does nothing.
    /// </summary>
    private int m_iHeroIndex;
    private int m_iLevel;

    private string m_szHeroTextureName;
    private string m_szSkillTextureName;
    private Animator m_AniSkillCoolTime;
    private Animator m_AniHeroCoolTime;
    private float m_fSkillCoolTime;

    /// <summary>
    /// The unit spawned by this slot, cleared in DieHero when that hero dies.
    /// </summary>
    private Common_Unit m_pHero_Common_Unit;

	// Use this for initialization
	void Start () 
    {
        m_Sprite = GetComponent<UISprite>();
        m_AniSkillCoolTime = m_SkillCoolTime.GetComponent<Animator>();
        m_AniHeroCoolTime = m_HeroCoolTime.GetComponent<Animator>();
        m_Button.disabledColor = Color.gray;

        ChangeHero();
        CheckVisibleSlot();
	}

    public void ChangeHero()
    {
        m_iHeroIndex = Manager.Get_Data_Manager().GetHeroSelect(m_iSlotNum);
        if (m_iHeroIndex < 0)
        {
            m_TextLv.text = string.Empty;
            m_TextPrice.text = string.Empty;
            m_CoolReady.SetActive(false);

            SetStatus("bt_char_00", Slot_Status.None);
            return;
        }

        m_CharCsvData = CSV_Manager.Char_Data(m_iHeroIndex);
        m_iLevel = Manager.Get_Data_Manager().GetCharData(m_iHeroIndex).iLevel;
        m_szHeroTextureName = m_CharCsvData.szButtonTextureName;
        m_szSkillTextureName = m_CharCsvData.szSkillButtonTextureName;

        m_TextLv.text = "LV." + m_iLevel.ToString();
        m_TextPrice.text = m_CharCsvData.iNeedMoney.ToString();
    
        CSV_SKILL_DATA csv_skill = CSV_Manager.Skill_Data(m_CharCsvData.iSkillIndex);
        // The level is 1-based: level 3 reads iDetailIndex[2], so a level below 1 has no entry.
        CSV_SKILLDETAIL_DATA csv_skilldetail = CSV_Manager.SkillDetail_Data(csv_skill.iDetailIndex[m_iLevel-1]);
        m_fSkillCoolTime = csv_skilldetail.fCoolTime;
        
        SetStatus(m_szHeroTextureName, Slot_Status.Hero);
        // In tutorial mode a picked hero starts locked until ReleaseLock.
        if (GameScene._t.IsTutorialMode()) SetLock(true);
    }

    private void SetStatus(string szTextureName , Slot_Status eStatus)
    {
        m_Button.normalSprite = szTextureName;
        m_Status = eStatus;

        if (eStatus == Slot_Status.Skill)
        {
            // No price in Skill status, since UseSkill takes no gold.
            m_TextPrice.enabled = false;
        }
        else
        {
            m_TextPrice.enabled = true;
        }
    }

    public void CheckVisibleSlot()
    {
        if (m_iHeroIndex < 0) return;
        int iCurGold;

        switch (m_Status)
        {
            case Slot_Status.Hero:
                // Outside boss mode any living hero, from any slot, grays and disables every
                // Hero-status slot, so only one hero is out at a time; boss mode allows more.
                if (GameScene._t.IsBossMode() == false && GameScene._t.GetHeroBoard().m_iHeroCount > 0)
                {
                    SetEnoughGoldSprite(false);
                    m_CoolReady.SetActive(false);
                }
                else
                {
                    iCurGold = Manager.Get_Data_Manager().Gold;
                    if (IsEnoughGold(iCurGold) == true)
                    {
                        SetEnoughGoldSprite(true);
                        // Ready only with enough gold and neither cooldown overlay active.
                        m_CoolReady.SetActive(!m_SkillCoolTime.activeSelf && !m_HeroCoolTime.activeSelf);
                    }
                    else
                    {
                        SetEnoughGoldSprite(false);
                        m_CoolReady.SetActive(false);
                    }
                }
                break;

            case Slot_Status.Skill:
	            // A Skill slot is not grayed here, and its button's enabled flag is left as it is.
	            m_CoolReady.SetActive(! m_SkillCoolTime.activeSelf);
                m_Sprite.color = Color.white;
                m_Button.defaultColor = m_Sprite.color;
                m_Button.hover = m_Sprite.color;
                break;
        }
    }

    private void SetEnoughGoldSprite(bool bSet)
    {
        if (bSet == true)
        {
            m_Sprite.color = Color.white;
        }
        else
        {
            m_Sprite.color = Color.gray;
        }

        m_Button.defaultColor = m_Sprite.color;
        m_Button.hover = m_Sprite.color;
        // The button itself is disabled too, not just recolored.
        m_Button.enabled = bSet;
    }

    private bool IsEnoughGold(int iCurGold)
    {
        return (iCurGold >= m_CharCsvData.iNeedMoney);
    }

    public void onClick()
    {
        switch (m_Status)
        {
            case Slot_Status.Hero:
                CreateHero();
                break;

            case Slot_Status.Skill:
                UseSkill();
                break;
        }
    }

    private void CreateHero()
    {
        int iCurGold;

        // Checks run in order: lock, build cooldown, gold, then the ready indicator, which
        // CheckVisibleSlot shows only when gold suffices and no overlay is active.
        if ((m_Lock != null) && (m_Lock.activeSelf))
            return;
        
        if(m_HeroCoolTime.activeSelf) 
			return;
        
        iCurGold = Manager.Get_Data_Manager().Gold;
        if (!IsEnoughGold(iCurGold))
		{
            return;
		}
        
        if ( !m_CoolReady.activeSelf ) 
			return;

        m_pHero_Common_Unit = m_Character_Spawn.CharacterSpawn(m_iHeroIndex, m_iLevel);
        GameScene._t.GetHeroBoard().m_iHeroCount++;

        // Boss mode spawns for free; otherwise, e.g., 500 gold and a price of 120 leave 380.
        if (GameScene._t.IsBossMode() == false)
        {
            Manager.Get_Data_Manager().Gold = iCurGold - m_CharCsvData.iNeedMoney;
        }
        
        SetStatus( m_szSkillTextureName, Slot_Status.Skill );
        // A fresh hero gets a fixed 2 second skill cooldown before its first skill.
        PlaySkillCoolTime( 2.0f );

        GameScene._t.GetUI().CheckVisibleSlot();

        // In the tutorial the slot is locked again after the first spawn and the tutorial is told.
        if(GameScene._t.IsTutorialMode())
        {
            StopAnimationBlink();
            SetLock(true);
            GameScene._t.GetTutorial().CreateHero();
        }
    }

    private void PlaySkillCoolTime(float fCoolTime)
    {
        m_CoolReady.SetActive( false );
        // Animator speed is 1 over the cooldown, so 2.0 seconds plays the overlay at half speed;
        // the overlay stays active until it is turned off elsewhere, for example by
        // PlayHeroCoolTime.
        m_AniSkillCoolTime.speed = 1.0f / fCoolTime;
        m_SkillCoolTime.SetActive( true );
    }

    private void UseSkill()
    {
        if (m_SkillCoolTime.activeSelf) return;

        // If the hero unit is gone, no skill fires, but the cooldown still starts.
        if (m_pHero_Common_Unit)
        {
			if (GameScene._t.IsTutorialMode())
			{
				GameScene._t.GetTutorial().UseSkill();
				StopAnimationBlink();
			}
            m_pHero_Common_Unit.UseSkill();
        }

        PlaySkillCoolTime(m_fSkillCoolTime);
    }


    public void DieHero(int iIndex)
    {
        // Every slot receives each death; only the slot holding that hero index reacts.
        if (iIndex != m_iHeroIndex) return;

        m_pHero_Common_Unit = null;
        SetStatus(m_szHeroTextureName, Slot_Status.Hero);

        PlayHeroCoolTime();

        GameScene._t.GetUI().CheckVisibleSlot();
    }

    private void PlayHeroCoolTime()
    {
        m_CoolReady.SetActive(false);
        m_SkillCoolTime.SetActive(false);
        // Same speed rule as the skill cooldown: an fBuildTime of 4 gives speed 0.25.
        m_AniHeroCoolTime.speed = 1.0f / m_CharCsvData.fBuildTime;
        m_HeroCoolTime.SetActive(true);
    }

    private void SetLock(bool bSet)
    {
        if (m_Lock == null) return;

        m_Lock.SetActive(bSet);
        // Lock and collider are opposite, so a locked slot takes no touches; slots without a lock
        // object are left alone.
        GetComponent<BoxCollider2D>().enabled = !bSet;
    }

    public void ReleaseLock()
    {
        SetLock(false);
        StartAnimationBlink();
    }

    public void StartAnimationBlink()
    {
        m_bBlink = true;
        // Started by name, and stopped only through m_bBlink.
        StartCoroutine( "AnimationBlink" );
    }

    private bool m_bBlink;
    private IEnumerator AnimationBlink()
    {
        UISprite spr = GetComponent<UISprite>();
        UI2DSprite coolspr = m_CoolReady.GetComponent<UI2DSprite>();

        bool bActive = false;

        // Every 0.5 seconds labels and fills flip between hidden and shown, starting hidden; a
        // cleared flag ends the loop only after the current wait and one more flip.
        while (m_bBlink)
        {
            yield return new WaitForSeconds(0.5f);

            m_TextLv.enabled = bActive;
            if (m_Status == Slot_Status.Skill)
            {
                m_TextPrice.enabled = false;
            }
            else
            {
                m_TextPrice.enabled = bActive;
            }

            if (bActive)
            {
                coolspr.fillAmount = 1.0f;
                spr.fillAmount = 1.0f;
            }
            else
            {
                coolspr.fillAmount = 0.0f;
                spr.fillAmount = 0.0f;
            }

            bActive = !bActive;
        }

        // After the loop the slot is left fully shown, with the price hidden in Skill status.
        spr.fillAmount = 1.0f;
        coolspr.fillAmount = 1.0f;

        m_TextLv.enabled = true;
        if (m_Status == Slot_Status.Skill)
        {
            m_TextPrice.enabled = false;
        }
        else
        {
            m_TextPrice.enabled = true;
        }

    }

    public void StopAnimationBlink()
    {
        // The shown state is restored at once, without waiting for the coroutine's last tick.
        m_bBlink = false;

        UISprite spr = GetComponent<UISprite>();
        UI2DSprite coolspr = m_CoolReady.GetComponent<UI2DSprite>();
        spr.fillAmount       = 1.0f;
        coolspr.fillAmount   = 1.0f;

        m_TextLv.enabled = true;
        if (m_Status == Slot_Status.Skill)
        {
            m_TextPrice.enabled = false;
        }
        else
        {
            m_TextPrice.enabled = true;
        }
    }
}
