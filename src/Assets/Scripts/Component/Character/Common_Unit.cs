/*
 * Drives one pooled battle unit or turret. It loads stats from CSV character data, then each frame
 * picks a target in the opposing spawner or building, walks toward it and attacks on a timer kept
 * by a local clock. Attacks and skills land through public hit-point methods that deal damage
 * directly or through projectiles, and Damage and Die end the unit and return it to the pool.
 * Skill buffs, auras, heals and slows are timed against the same clock, and two static fields let
 * one hero's aura reach every user unit. Awake must run before SetData, and the serial number
 * given in OnEnable lets cached references notice that a pooled object was reused.
 */
using UnityEngine;
using System.Collections;

public class Common_Unit : MonoBehaviour
{
	/// <summary>
	/// Values are compared with the character data's skill index by casting, so each member must
	/// equal that index exactly.
	/// </summary>
	public enum SKILL
	{
		NONE = 0,
		INC_HP_AURA = 51010,			//인 80퍼 - hp 버프
		INC_ATTACK_SPEED_AURA = 51020,	//비올레타 - 공속 버프
		PIERCING = 51030,				//린 - 관통 바닐라 아이즈
		GRENADE = 51040,				//발터 - 폭발
		DASH = 51050,					//타격 - 대시
		HEAL = 51060,					//솔레이 - 힐
		TYPHOON = 51070,				//백금 - 태풍
		SLOW = 51080,					//녹트 - 슬로우 
		THUNDER = 51090					//다이야 - 번개
	}
	/// <summary>
	/// Only STOP and MOVE do per-frame work in Update; the other actions wait for a public end
	/// method to switch back to STOP.
	/// </summary>
	public enum ACTION
	{
		ACTION_MOVE = 0,
		ACTION_ATTACK,
		ACTION_HIT,
		ACTION_STOP,
		ACTION_VICTORY,
		ACTION_SKILL
	}
	// 방향
	public enum DIR																						
	{ 
		DIR_NONE = 0, 
		DIR_LEFT = 1, 
		DIR_RIGHT = 2 
	}					 
	public bool m_Fly = false;
	public bool m_Enemy = false;
	public bool m_Turret = false;
	public GameObject m_Body;				
	public GameObject m_Hp_Bar_Guage;
	[HideInInspector] public GameObject m_Hp_Bar;							// 체력바(default는 비활성화 상태) 
	public string m_Attack_Sound;
	public string m_Skill_Attack_Sound;

	private GameSceneUI_Item_Buff		m_pItem_Buff;
	private int							m_iTurretPos;
	private Animator					m_Animator;				// 애니매이터
	private MiniMap_Unit				m_MiniMap_Unit;						
	private Skill_Icon					m_pSkill_Icon;
	[HideInInspector] public DIR		m_Direction;			// 캐릭터의 진행 방향

	/// <summary>
	/// The unit's own spawner, used only to remove this unit on death.
	/// </summary>
	private Character_Spawn				m_pCharacter_Spawn;
	/// <summary>
	/// Spawner of the opposing side, searched for attack targets and skill victims.
	/// </summary>
	private Character_Spawn				m_pOther_Character_Spawn;					
	private ACTION						m_Action = ACTION.ACTION_STOP;
	public CSV_CHAR_DATA				m_pCSV_Char_Data;
	private Common_Unit					m_pTarget_Unit;					// 현재 Target
	/// <summary>
	/// Serial of m_pTarget_Unit when it was chosen; IsAlive compares against it so a pooled object
	/// reused as another unit is not hit.
	/// </summary>
	private int							m_iTarget_Serial;

	private Common_Building				m_pTarget_Building;				// 현재 Target
	private Common_Building				m_pOther_Building;

	// Change_Dir 체크용
	private Common_Unit					m_pPre_Check_Change_Dir;		// 방향 체크용 
	private int							m_iPre_Check_Change_Dir_Serial;

	// 공격 체크용
	private Common_Unit					m_pPre_Check_Attack_Range;		// 공격 범위 체크용
	private int							m_iPre_Check_Attack_Range_Serial;

	public CSV_SKILLDETAIL_DATA			m_pSkillDetailData;
	
	private SKILL						m_Buff_Skill = SKILL.NONE;				// 발동중인 버프 스킬
	/// <summary>
	/// Clock time, in m_fTime terms, at which the active buff ends.
	/// </summary>
	private float						m_fBuff_Time = 0.0f;

	//////////////////////////////////////////////////////////
	// 스텟
	[HideInInspector] public int		m_iAttackPower;
	private float						m_fAttackSpeed;	
	private int							m_iNowHp;
	private int							m_iMaxHp;
	private int							m_iLevel;			
	[HideInInspector] public float		m_fSkillRange = 0.0f;
	public int							m_iSerial;

	//////////////////////////////////////////////////////////
	// 액션 관련
	private float						m_fMoveSpeed = 0.889f;		// 캐릭터의 이동 속도
	/// <summary>
	/// Local clock that advances only while the unit is alive; attack, buff and slow deadlines are
	/// all measured against it.
	/// </summary>
	private float						m_fTime = 0.0f;
	/// <summary>
	/// Clock time before which no new attack may start.
	/// </summary>
	private float						m_fAttack_Delay = 0.0f;

	private bool						m_bDie = false;
	private bool						m_bSuper_Mode = false;
	/// <summary>
	/// Length of the current one-second window in which super mode counts hits.
	/// </summary>
	private float						m_fSuper_Mode_Time = 0.0f;
	/// <summary>
	/// Hits taken in the current window; Damage ignores hits after the fifth until the window
	/// resets.
	/// </summary>
	private int							m_iSuper_Mode_Count = 0;
	private bool						m_bIsBoss = false;
	//////////////////////////////////////////////////////////
	// 스킬 버프
	private static Common_Unit			m_pHero_Skill_Inc_Hp;
	private static Common_Unit			m_pHero_Skill_Inc_Attack_Speed;

	private bool						m_bBuff_Inc_Hp_Aura = false;
	private bool						m_bBuff_Inc_Attack_Speed_Aura = false;
	private bool						m_bWarning = false;
	private GameObject					m_pHero_6_SkillBack;
	/// <summary>
	/// Seconds since the last heal pulse; Start_Skill_Buff sets it to 1 so the first pulse fires on
	/// the next frame.
	/// </summary>
	private float						m_fHeal_Time;
	private bool						m_bSlow = false;
	private float						m_fSlow_Time;
	private GameObject					m_Magic8_Effect;
	/// <summary>
	/// Time.time before which damage sound, text and hit effects are suppressed, limiting them to
	/// one set per 0.1 seconds.
	/// </summary>
	private float						m_fEffectTime = 0.0f;
	private Transform					m_ThisTr;
	private Transform					m_BodyTr;
	public Transform					m_MyHitPointTr;
	private Transform					m_BuildingHitPointTr;
	
	private Transform					m_HpBarTr;
	private Transform					m_HpBarGuageTr;
	/// <summary>
	/// Target hit-point position saved when an attack starts, used as a projectile destination if
	/// the target is gone by the hit frame.
	/// </summary>
	private Vector3						m_pTargetPos;
	
//*************************************
// pool manager에서 default 컴포넌트 주입 방식 추가
// Awake 설정은 pool 1회 생성시 1회만 호출됨
// OnEnable은 최초 obj 생성시 and pool 사용 재사용시 호출됨
/////////////////////////////////////// 
	
	private static int m_sNextSerial = 1;
	void Awake()
	{
		// Each side resolves the opposing building, whose hit point later serves as the fallback
		// attack and steering target. An enemy unit reads UserBuilding without a check, while the
		// enemy building is optional.
		if(m_Enemy)
		{
			m_pOther_Building = GameScene._t.UserBuilding.GetComponent<Common_Building>();			
		}
		else
		{
			if(GameScene._t.EnemyBuilding)
			{
				m_pOther_Building = GameScene._t.EnemyBuilding.GetComponent<Common_Building>();
			}
		}		
		m_pSkill_Icon = GetComponent<Skill_Icon>();		
		m_pItem_Buff = GameScene._t.GetItemBuff();

		m_Hp_Bar = m_Hp_Bar_Guage.transform.parent.gameObject;
		m_Animator = m_Body.GetComponent<Animator>();
		m_MiniMap_Unit = GetComponent<MiniMap_Unit>();
		
		Common_Target_Point pTarget_Point = GetComponent<Common_Target_Point>();
		m_ThisTr = transform;
		m_BodyTr = m_Body.transform;
		// The unit's own hit point is used for every distance check, both as attacker and as
		// target.
		m_MyHitPointTr = pTarget_Point.hit_point.transform;	
		
		if(m_pOther_Building)
		{						
			pTarget_Point = m_pOther_Building.GetComponent<Common_Target_Point>();
			m_BuildingHitPointTr = pTarget_Point.hit_point.transform;
		}		
		m_HpBarTr = m_Hp_Bar.transform;
		m_HpBarGuageTr = m_Hp_Bar_Guage.transform;		
	}
	
	void OnEnable()
	{
		// Pooled objects keep their old field values, so every piece of per-life state is reset
		// here before SetData runs.
		m_Action = ACTION.ACTION_STOP;
		m_Buff_Skill = SKILL.NONE;
		m_fBuff_Time = 0.0f;

		m_pTarget_Unit = null;
		m_iTarget_Serial = 0;
		m_pTarget_Building = null;

		m_pPre_Check_Change_Dir = null;
		m_iPre_Check_Change_Dir_Serial = 0;

		m_pPre_Check_Attack_Range = null;
		m_iPre_Check_Attack_Range_Serial = 0;

		m_fSkillRange = 0.0f;
		m_fTime = 0.0f;
		m_fAttack_Delay = 0.0f;
		
		m_bDie = false;
		m_bSuper_Mode = false;

		m_bBuff_Inc_Hp_Aura = false;
		m_bBuff_Inc_Attack_Speed_Aura = false;
		
		m_pHero_6_SkillBack = null;
		m_bSlow = false;

		// A new serial on every enable makes earlier cached references to this object fail
		// IsAlive.
		m_iSerial = m_sNextSerial;	
		m_sNextSerial++;

		SpriteRenderer SpriteRenderer_Guage = m_Hp_Bar_Guage.GetComponent<SpriteRenderer>();
		// Undoes the green tint that the HP aura may have left on the gauge in a previous life.
		SpriteRenderer_Guage.color = Color.white;
		
		m_MiniMap_Unit.enabled = true;
	}
		
	/// <summary>
	/// Must follow enabling: it relies on the transforms from Awake and fixes level, stats,
	/// direction and skill data for this life. iLevel is 1-based and indexes per-level arrays with
	/// iLevel - 1.
	/// </summary>
	public void SetData(int iIndex, int iLevel, Character_Spawn pCharacter_Spawn)
	{
		m_iLevel = iLevel;
		m_pCharacter_Spawn = pCharacter_Spawn;

		if(m_Enemy)
		{
			m_pOther_Character_Spawn = GameScene._t.m_Character_User;
		}
		else
		{
			m_pOther_Character_Spawn = GameScene._t.m_Character_Enemy;
		}	
	
		if (!m_Turret)
		{
			Renderer rendererer = m_Body.GetComponent<Renderer>();
			// Lower units draw in front. Example: y = 1.5 gives -1 × ((1.5 - 2) × 100) = 50, while
			// y = 2.5 gives -50.
			rendererer.sortingOrder = (int)(-1.0f * (((m_ThisTr.position.y) - 2.0f) * 100.0f));
		}
				
		m_pCSV_Char_Data = CSV_Manager.Char_Data(iIndex);

		if (m_pCSV_Char_Data.iSkillIndex != 0)
		{
			CSV_SKILL_DATA pSkillData = CSV_Manager.Skill_Data(m_pCSV_Char_Data.iSkillIndex);
			m_pSkillDetailData = CSV_Manager.SkillDetail_Data(pSkillData.iDetailIndex[m_iLevel - 1]);
			// Converts the table range to world units with an extra 1.3 factor. Example: fRange
			// 150 gives 150 / 150 × 1.3 = 1.3.
			m_fSkillRange = m_pSkillDetailData.fRange / 150.0f * 1.3f;
		}

		if (m_Enemy)
		{
			SetDataEnemy();
		}
		else
		{
			SetDataUser();
		}

		// Indexes in these two ranges take hits under the super-mode cap in Damage.
		if (iIndex >= 33000 && iIndex <= 34000)       //  리나 레벨업!!
		{
			m_bSuper_Mode = true;
		}

		if (iIndex >= 44000 && iIndex <= 45000)          //  서먼 레벨업!!
		{
			m_bSuper_Mode = true;
		}
		
		// Sets the HP bar for the new stats (hidden at full HP), and the STOP action lets the
		// first Update choose between attacking and moving.
		Update_Hp_Bar();
		Change_Action(Common_Unit.ACTION.ACTION_STOP);

		if (m_MiniMap_Unit != null)
		{
			m_MiniMap_Unit.InitSetting();
		}
	}
	
	public void SetTurretPos(int iPos)
	{
		m_iTurretPos = iPos;
	}
	
	private void SetDataUser()
	{
		// Item rates are percentages with integer division. Example: base 200 at rate 120 gives
		// 200 × 120 / 100 = 240.
		m_iAttackPower = (m_pCSV_Char_Data.iAttackPower[m_iLevel - 1] * GameScene._t.GetItemBuff().GetIncAttackRate()) / 100;
		m_fAttackSpeed = m_pCSV_Char_Data.fAttackSpeed;		
		m_iMaxHp = (m_pCSV_Char_Data.iMaxHP[m_iLevel - 1] * GameScene._t.GetItemBuff().GetIncHpRate()) / 100;		
		m_iNowHp = m_iMaxHp;					
		Change_Dir(DIR.DIR_RIGHT);			
	}
	
	private void SetDataEnemy()
	{
		// Only in boss mode do indexes 44001 to 44999 count as bosses, which feed the gauge board
		// on damage and the boss count on death.
		if (GameScene._t.IsBossMode() && m_pCSV_Char_Data.iIndex >= 44001 && m_pCSV_Char_Data.iIndex <= 44999)
		{
			m_bIsBoss = true;
		}

		m_iAttackPower = m_pCSV_Char_Data.iAttackPower[m_iLevel - 1];
		m_fAttackSpeed = m_pCSV_Char_Data.fAttackSpeed;		
		m_iMaxHp = m_pCSV_Char_Data.iMaxHP[m_iLevel - 1];		
		m_iNowHp = m_iMaxHp;					
		Change_Dir(DIR.DIR_LEFT);			
	}
	
	/// <summary>
	/// Speed is recomputed only when the direction actually changes; Update_MoveSpeed covers speed
	/// changes while facing the same way.
	/// </summary>
	public void Change_Dir(DIR Direction)
	{
		if(m_Direction == Direction)
		{
			return;
		}
				
		m_Direction = Direction;						
		if(m_Direction == DIR.DIR_RIGHT)
		{
			// Flipping the body's x scale mirrors the sprite, and the sign of m_fMoveSpeed carries
			// the direction of travel.
			m_BodyTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			m_fMoveSpeed  = GetMoveSpeed();
		}
		else
		{
			m_BodyTr.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			m_fMoveSpeed  =-GetMoveSpeed();
		}
	}

	/// <summary>
	/// Returns an unsigned speed. Example: table speed 50 gives 1.56 × 0.5 = 0.78, or 0.39 for a
	/// slowed enemy; user units scale by the item move-speed rate and are never halved here.
	/// </summary>
	private float GetMoveSpeed()
	{
		if (m_Enemy)
		{
			if (m_bSlow)
			{
				return (1.56f * (m_pCSV_Char_Data.fMoveSpeed / 100.0f)) * 0.5f;
			}
			else
			{
				return (1.56f * (m_pCSV_Char_Data.fMoveSpeed / 100.0f));
			}
		}
		else
		{
			return (1.56f * ((m_pCSV_Char_Data.fMoveSpeed / 100.0f) * m_pItem_Buff.GetIncMoveSpeedRate()));
		}
	}

	private void Update_MoveSpeed()
	{
		//스피드를 갱신	
		if (m_Direction == DIR.DIR_RIGHT)
		{			
			m_fMoveSpeed = GetMoveSpeed();
		}
		else
		{
			m_fMoveSpeed = -GetMoveSpeed();
		}
		

		// Dropping from MOVE to STOP makes the next Update re-check range and start moving again
		// at the new speed.
		if(m_Action == ACTION.ACTION_MOVE )
		{			
			Change_Action(ACTION.ACTION_STOP);
		}
	}
	
	/// <summary>
	/// Returns the delay between attacks, so smaller means faster. The aura halves it and slow
	/// doubles it, and the aura wins when both apply.
	/// </summary>
	private float GetAttackSpeed()
	{
		if(m_bBuff_Inc_Attack_Speed_Aura)
		{
			return m_fAttackSpeed * 0.5f;
		}
		else if(m_bSlow)
		{
			return m_fAttackSpeed * 2.0f;
		}
		return m_fAttackSpeed;
	}
	
	private void Change_Action(ACTION Action)
	{
		// VICTORY is final: once set, no later action replaces it.
		if(m_Action == ACTION.ACTION_VICTORY )
		{
			return;
		}
		
		m_Action = Action; 
		
		switch(Action)
		{
		case ACTION.ACTION_MOVE: // 이동
			m_Animator.Play("move");
			break;
			
		case ACTION.ACTION_ATTACK: // 공격
			// Restarting from normalized time 0 replays the clip for each attack, even when the
			// unit is already in ATTACK.
			m_Animator.Play("attack",-1,0);
			Manager.Get_Audio_Manager().Play_SFX(m_Attack_Sound);
			break;
			
		case ACTION.ACTION_STOP: // STOP 예외 처리
			m_Animator.Play("move");
			break;

		case ACTION.ACTION_VICTORY: // 승리
			StartCoroutine( "AnimationVictory" );
			break;
			
		case ACTION.ACTION_SKILL:
			m_Animator.Play("skill", -1, 0.0f);
			break;		
		}						
	}
	
	IEnumerator AnimationVictory()
	{
		if (!m_Turret)
		{
			// The random delay of up to one second keeps units from celebrating in sync.
			yield return new WaitForSeconds(Random.Range(0.0f, 1.0f));
			m_Animator.Play("victory");
		}
	}

	void Update()
	{	
		// A dead unit stops all processing, including its clock, while its release coroutine runs.
		if(m_bDie)
		{
			return;
		}
		
		m_fTime += Time.deltaTime;

		// Resets the hit count every second, so a super-mode unit takes at most five hits per
		// window.
		if (m_bSuper_Mode)
		{
			m_fSuper_Mode_Time += Time.deltaTime;
			if (m_fSuper_Mode_Time > 1.0f)
			{
				m_iSuper_Mode_Count = 0;
				m_fSuper_Mode_Time = 0.0f;
			}
		}


		// 스킬 버프 체크
		Check_Skill_Buff();
		if(m_Buff_Skill == SKILL.HEAL)
		{
			Check_Heal();
		}
		// Buffs expire once the clock passes the end time set in Start_Skill_Buff.
		if(m_Buff_Skill != SKILL.NONE)
		{
			if(m_fBuff_Time < m_fTime)
			{
				End_Skill_Buff();
			}
		}
		
		// 슬로우 체크
		if (m_bSlow)
		{
			Check_Slow();
		}

		// 유닛의 상태에 따른 처리(달리기 or 공격)
		switch(m_Action)
		{
		case ACTION.ACTION_STOP: // 정지상태
			// In STOP the unit stays put until the attack delay passes; out of range it starts
			// moving.
			if(Check_Attack_Range())	// 공격 범위내에 들어오면 공격
			{
				if(m_fAttack_Delay < m_fTime)
				{
					DoAttack();
				}
			}
			else  // 범위 밖이면 달리기							
			{
				Change_Action(ACTION.ACTION_MOVE);
			}
			break;

		case ACTION.ACTION_MOVE: // 이동		
			// Steering runs before the range check, so the unit faces its goal before any attack
			// direction is chosen.
			Check_Change_Dir();	
			if(Check_Attack_Range())	// 공격 범위내에 들어오면 공격
			{
				if(m_fAttack_Delay < m_fTime)
				{
					DoAttack();
				}
				else
				{
					// In range but still cooling down, the unit stops. The movement step below
					// still runs on this frame.
					Change_Action(ACTION.ACTION_STOP);
				}
			}
			
			float fPosX = m_ThisTr.localPosition.x + m_fMoveSpeed * Time.deltaTime;
			float fPosY = m_ThisTr.localPosition.y;	
			
			if(m_Fly)
			{
				// Flying units climb 0.024 per frame until they reach 0.36.
				if(fPosY < 0.36f)
				{
					fPosY += 0.024f	;
				}
			}
			m_ThisTr.localPosition = new Vector3(fPosX, fPosY, m_ThisTr.localPosition.z);
			break;			
		}		
	}
	
	// 공격 거리까지 도달했는지 체크	
	private bool Check_Attack_Range()
	{
		float fDistance = 0.0f;

		// Table range uses the same 150-unit scale as the skill range. Example: 225 gives 1.5
		// world units.
		float fAttackRange = m_pCSV_Char_Data.fAttackRange / 150.0f;
		if (m_Buff_Skill == SKILL.PIERCING)
		{
			// While piercing is active, attacks use the larger skill range.
			fAttackRange = m_fSkillRange;
		}		
		
		// 현재 타겟의 공격 Range내에 들어왔는지 체크, 너무 Update에서 Distance를 계산하는 횟수를 줄여 최적화
		if (m_pPre_Check_Attack_Range)
		{
			if (m_pPre_Check_Attack_Range.IsAlive(m_iPre_Check_Attack_Range_Serial))
			{
				fDistance = Vector3.Distance(m_MyHitPointTr.position, m_pPre_Check_Attack_Range.m_MyHitPointTr.position);		
				if (fDistance < fAttackRange)
				{
					return true;
				}
			}
			
			// Reached only when the cached unit died, was reused or left range, so the full search
			// below runs.
			m_pPre_Check_Attack_Range = null;			
		}
		
		// 일반적인 경우 체크
		m_pTarget_Unit = null;
		m_pTarget_Building = null;			
					
		Common_Unit pTarget_Unit = m_pOther_Character_Spawn.Find_AttackRange(m_MyHitPointTr.position, fAttackRange);
		// target unit 확인
		if (pTarget_Unit)
		{
			m_pTarget_Unit = pTarget_Unit;
			m_iTarget_Serial = pTarget_Unit.m_iSerial;
			
			m_pPre_Check_Attack_Range = pTarget_Unit;
			m_iPre_Check_Attack_Range_Serial = pTarget_Unit.m_iSerial;
			return true;
		}
		
		// building
		if(m_pOther_Building)
		{
			fDistance = Vector3.Distance(m_MyHitPointTr.position, m_BuildingHitPointTr.position);		
			if(fDistance < fAttackRange)
			{
				m_pTarget_Building = m_pOther_Building;
				return true;
			}
		}		
		return false;
	}


	/// <summary>
	/// Chooses a goal x and faces toward it. A cached or newly found attackable unit comes first,
	/// then the enemy building's hit point, then fixed fallbacks.
	/// </summary>
	private void Check_Change_Dir()
	{
		bool bLock = false;
		// The ±100 default puts the goal far toward the enemy side; it is kept only when the
		// cached target is invalid and replaced below.
		float fGoalX = 100.0f;
		
		if(m_Enemy)
		{
			fGoalX = -100.0f;
		}
		
		bool bInPreCheck = false;

		if(m_pPre_Check_Change_Dir)
		{
			if(m_pPre_Check_Change_Dir.IsAlive(m_iPre_Check_Change_Dir_Serial))
			{
				bInPreCheck = true;
				fGoalX = m_pPre_Check_Change_Dir.transform.position.x;
			}
			else
			{
				m_pPre_Check_Change_Dir = null;
			}
		}
		
		if(!bInPreCheck)
		{
			// 유닛의 공격 사정거리
			float fAttackRangeMin = m_pCSV_Char_Data.fAttackRange / 150.0f;

			Common_Unit pTarget = m_pOther_Character_Spawn.Find_Attack_Able_Target(m_MyHitPointTr.position, fAttackRangeMin);
			if(pTarget)
			{
				m_pPre_Check_Change_Dir = pTarget;
				m_iPre_Check_Change_Dir_Serial = pTarget.m_iSerial;
				fGoalX = pTarget.m_ThisTr.position.x;
				bLock = true;
			} 

			if(!bLock)
			{
				if(m_pOther_Building)
				{
					fGoalX = m_BuildingHitPointTr.position.x;
				}
				else
				{
					if(m_Direction == DIR.DIR_RIGHT)			// 일단 어쩔수 없이 기본값을 주었다.
					{
						fGoalX = 4.5f;
					}
					else
					{
						fGoalX = 2.25f;						// 프로필 사이즈가 0.5 축소되고 그만큼 이동하고 있음
					}
				}			
			}		
		}

		// A goal exactly at the unit's x counts as to the right.
		if(fGoalX < m_ThisTr.position.x)
		{
			Change_Dir(DIR.DIR_LEFT);
		}
		else
		{
			Change_Dir(DIR.DIR_RIGHT);
		}
	}	

	// 공격할 dir 체크
	private void Check_Attack_Dir()
	{
		if(m_pTarget_Unit)
		{
			if(m_ThisTr.position.x < m_pTarget_Unit.m_ThisTr.position.x)
			{
				Change_Dir(DIR.DIR_RIGHT);
			}
			else
			{
				Change_Dir(DIR.DIR_LEFT);
			}		
		}
		else if(m_pTarget_Building)
		{
			if(m_ThisTr.position.x < m_pTarget_Building.transform.position.x)
			{
				Change_Dir(DIR.DIR_RIGHT);
			}
			else
			{
				Change_Dir(DIR.DIR_LEFT);
			}					
		}
	}
	
	/// <summary>
	/// Returns true only if the object is active and still has the serial that was recorded, which
	/// rejects pooled objects reused as other units.
	/// </summary>
	public bool IsAlive(int iSerial)
	{
		if(m_iSerial != iSerial)
		{
			return false;
		}
		return gameObject.activeSelf;
	}
	
	public void Action_Attack_End()
	{
		Change_Action(ACTION.ACTION_STOP);
	}
	
	/// <summary>
	/// Hit moment of a normal attack. A projectile is used unless the projectile texture name is
	/// "~", in which case damage applies immediately.
	/// </summary>
	public void Action_Attack_Point()
	{
		if(m_pTarget_Unit)
		{
			if(m_pTarget_Unit.IsAlive(m_iTarget_Serial))
			{
				if(m_pCSV_Char_Data.szProjTextureName != "~")
				{
					GameScene._t.m_Character_Projectile.Add_Projectile(this, m_pTarget_Unit.gameObject);
				}
				else
				{
					m_pTarget_Unit.Damage(m_pCSV_Char_Data.iDamageType, m_iAttackPower);
				}			
			}
			else // TargetUnit이 죽었고, Projectile을 사용할 경우에는 투사체를 공격하는 시점 기준으로 타겟의 위치로 발사된다.
			{
				// A melee unit whose target is gone deals no damage.
				if(m_pCSV_Char_Data.szProjTextureName != "~")
				{
					GameScene._t.m_Character_Projectile.Add_Projectile(this, m_pTargetPos);
				}				
			}
		}
		else if(m_pTarget_Building)
		{
			if(m_pCSV_Char_Data.szProjTextureName != "~")
			{
				GameScene._t.m_Character_Projectile.Add_Projectile(this, m_pTarget_Building.gameObject);
			}
			else
			{
				m_pTarget_Building.Damage(m_pCSV_Char_Data.iDamageType, m_iAttackPower, m_Enemy);
			}			
		}
	}

	// 공격
	private void DoAttack()
	{
		// Once the game is over, no new attacks start.
		if(Manager.Get_Data_Manager().m_bGame_Over)
		{
			return;
		}

		if(m_pTarget_Unit)
		{
			Common_Target_Point pTarget_Point = m_pTarget_Unit.GetComponent<Common_Target_Point>();
			
			// Saved so Action_Attack_Point can still aim a projectile here if the target dies
			// before the hit frame.
			m_pTargetPos = pTarget_Point.hit_point.position;
		}
		
		m_fAttack_Delay = (m_fTime + GetAttackSpeed());
		
		// During the piercing buff, each attack plays the skill animation, whose hit point calls
		// Action_Skill_Attack_Point and deals area damage.
		if(m_Buff_Skill == SKILL.PIERCING)
		{
			Check_Attack_Dir();
			Change_Action(ACTION.ACTION_SKILL);
		}
		else
		{
			Check_Attack_Dir();
			Change_Action(ACTION.ACTION_ATTACK);
		}		
	}
	
	/// <summary>
	/// Applies one hit. It first checks death, the tutorial hook and the super-mode cap, then
	/// adjusts and clamps the damage, then updates effects, animation and warnings, and may call
	/// Die.
	/// </summary>
	public void Damage(int iDamageType, int iDamage)
	{
		if(m_bDie) 	return;

		if (GameScene._t.IsTutorialMode() && m_pCSV_Char_Data.iIndex == 33030)
		{
			GameScene._t.GetTutorial().DamageHero();
		}
		
		if (m_bSuper_Mode)
		{
			if (m_iSuper_Mode_Count >= 5)
			{
				return;
			}

			m_iSuper_Mode_Count++;
		}

		// -10~+10%의 Damage의 Random 효과
		int iRandom = (((Random.Range(-1, 2) * 10) * iDamage) / 100);
		iDamage += iRandom;
		
		// The number shown on screen is the rolled value before clamping, so overkill damage still
		// shows in full.
		int iDamage_Text = iDamage;

		// Clamping keeps HP from going below zero and keeps the boss gauge from receiving more
		// than the HP that was left.
		if(iDamage > m_iNowHp)
		{
			iDamage = m_iNowHp;
		}
		
		m_iNowHp -= iDamage;
		
		if (m_bIsBoss)
		{
			GameScene._t.m_GameSceneUI_Guage_Board.Damage_Building(false, iDamage);
		}
		
		// 데미지 계산후 변경된 체력을 적용한다
		// 단 0이하면 오브젝트 제거
		
		if(m_fEffectTime < Time.time)
		{
			Manager.Get_Audio_Manager().Play_SFX("effect_damage");
			m_MiniMap_Unit.DamageUnit();
			
			GameScene._t.m_Damage_Text.Add_Damage_Text(iDamage_Text, m_HpBarTr.position);
			if (iDamageType != 0)
			{
				if(iDamageType == 7)
				{
					GameScene._t.m_Field_Effect.Add_Hit_Effect(iDamageType, gameObject.transform.position);
				}
				else
				{
					GameScene._t.m_Field_Effect.Add_Hit_Effect(iDamageType, m_MyHitPointTr.position);
				}
			}
			
			m_fEffectTime = Time.time + 0.1f;
		}
		
		// Attacking or casting units keep their animation; others play the hit clip, which the
		// coroutine replaces with move after 0.3 seconds.
		if(m_Action == ACTION.ACTION_STOP || m_Action == ACTION.ACTION_MOVE)
		{
			if (!m_Turret)
			{
				if (m_iNowHp > 0)
				{
					m_Animator.Play("hit");
					StartCoroutine("Stop_Hit_Coroutine");
				}
			}
		}

		// player일 시에만 체크 
		if (m_Turret)
		{
			CheckWarnigEffect();	
		}
		
		
		if(m_iNowHp <= 0)
		{
			Die();
		}		
		
		// 체력바 
		Update_Hp_Bar();
	}

	private void CheckWarnigEffect()
	{
		// Example: 69 of 100 HP gives 69, which is at most 70, so the tower wave and warning fire.
		// m_bWarning limits this to once per life.
		int iHp = (int)(((float)m_iNowHp / (float)m_iMaxHp) * 100.0f);
		
		if (iHp <= 70 && !m_bWarning)
		{
			GameScene._t.m_Enemy_Wave.Add_TowerWave(m_iTurretPos);
			GameScene._t.Active_Warning();
			
			m_bWarning = true;
		}
	}
	
	IEnumerator Stop_Hit_Coroutine()
	{
		yield return new WaitForSeconds(0.3f);
		if(m_Action == ACTION.ACTION_STOP || m_Action == ACTION.ACTION_MOVE)
		{
			if (!m_Turret)
			{
				m_Animator.Play("move");		
			}
		}
	}
	
	/// <summary>
	/// Ends slow and any active buff first, releasing their effects and clearing any static aura
	/// pointer, before marking the unit dead.
	/// </summary>
	public void Die()
	{	
		if(m_bSlow)
		{
			End_Slow();
		}
		if(m_Buff_Skill != SKILL.NONE)
		{
			End_Skill_Buff();
		}
		
		m_bDie = true;
		
		// 히어로
		if(m_pCSV_Char_Data.iIndex >= 33000 && m_pCSV_Char_Data.iIndex < 34000)
		{
			GameScene._t.GetHeroBoard().DieHero(m_pCSV_Char_Data.iIndex);
		}
		
		if (m_Turret)
		{	
			m_Animator.Play("destroy");
			Manager.Get_Audio_Manager().Play_SFX("effect_building_remove");
			StartCoroutine("DestroyObject");
		} 
		else 
		{
			GameScene._t.m_Character_Ghost.Add_Ghost(m_pCSV_Char_Data.iIndex, m_HpBarTr.position);
			StartCoroutine("DestroyObject_DefaultAnimation");
			
			if (GameScene._t.IsTutorialMode() && !m_Enemy)
			{
				GameScene._t.GetTutorial().DestroyBattleUnit();
			}
		}

		if (m_bIsBoss)
		{
			GameScene._t.GetBossCount().DeadBoss();	
		}
		
		// Removes the unit from its spawner right away, while the release coroutine is still
		// pending, so it stops appearing in searches.
		m_pCharacter_Spawn.RemoveObject(this);		
	}
		
	/// <summary>
	/// Gives the destroy animation one second before the turret goes back to the pool.
	/// </summary>
	IEnumerator DestroyObject()
	{		
		yield return new WaitForSeconds(1.0f);	
		Pool_Manager.ReleaseObject(gameObject);
	}

	IEnumerator DestroyObject_DefaultAnimation()
	{		
		// Restarts the move clip at frame 0 and waits two frames before release, so the object
		// goes back to the pool in that animator state.
		m_Animator.Play("move", -1, 0.0f);
		yield return null;
		yield return null;
		Pool_Manager.ReleaseObject(gameObject);
	}
	
	private void Update_Hp_Bar()
	{		
		if(m_iNowHp == m_iMaxHp || m_bDie)			// 풀 피 이거나 죽었으면 감추자
		{
			m_Hp_Bar.SetActive(false);
			m_HpBarGuageTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			return;
		}
		
		m_Hp_Bar.SetActive(true);
		// Example: 30 of 120 HP scales the gauge to 0.25 on x.
		float fPos = ((float)m_iNowHp / (float)m_iMaxHp);		
		m_HpBarGuageTr.localScale = new Vector3(fPos, 1.0f, 1.0f);
	}
	
	public void Victory()
	{
		Change_Action(ACTION.ACTION_VICTORY);
	}
		
	
	/// <summary>
	/// Piercing starts its buff at once with no cast animation. Dash plays the skill clip and
	/// starts Skill_Dash. Every other skill plays the skill clip and takes effect at
	/// Action_Skill_Attack_Point.
	/// </summary>
	public void UseSkill()
	{	
		// 스킬 사용유저 카메라 이동
		GameScene._t.ForceCameraMove(m_ThisTr.localPosition.x * 100.0f);
		
		GameScene._t.m_pGameSceneUI.Show_Hero_Skill(m_pCSV_Char_Data.szSkillButtonTextureName);
		
		switch((SKILL)m_pCSV_Char_Data.iSkillIndex)
		{
		case SKILL.PIERCING:			// 린
			Start_Skill_Buff();
			break;
		case SKILL.DASH:				// 타격
			Change_Action(ACTION.ACTION_SKILL);	
			Skill_Dash pSkill_Dash = GetComponent<Skill_Dash>();
			pSkill_Dash.Start_Skill();
			break;
		default:
			Change_Action(ACTION.ACTION_SKILL);		
			break;
		}
	}
		

	// 스킬 실제 사용 시점
	public void Action_Skill_Attack_Point()
	{
		switch((SKILL)m_pCSV_Char_Data.iSkillIndex)
		{
			case SKILL.INC_HP_AURA:			// 인
				m_pHero_Skill_Inc_Hp = this;
				Start_Skill_Buff();
				break;
			case SKILL.INC_ATTACK_SPEED_AURA:
				m_pHero_Skill_Inc_Attack_Speed = this;
				Start_Skill_Buff();				
				break;				
			case SKILL.HEAL:				// 솔레이
				Start_Skill_Buff();
				break;
			case SKILL.PIERCING:			// 린
				GameScene._t.m_Shake_Field.enabled = true;
				Use_Skill_Damage_Area();
				break;
			case SKILL.THUNDER:				// 다이야
			{
				GameScene._t.m_Shake_Field.enabled = true;
				// Places the effect 0.2 short of the skill range on the facing side. Example:
				// range 1.3 gives an offset of 1.1, or -1.1 when facing left.
				float fPos = m_fSkillRange - 0.2f;
				
				if(m_Direction == DIR.DIR_LEFT)
				{
					fPos = -fPos;
				}
				
				GameScene._t.m_Field_Effect.Add_Effect("Magic_9", new Vector3(m_ThisTr.position.x + fPos, m_ThisTr.position.y, 0));
				Use_Skill_Damage_Area();
				}
				break;

			case SKILL.GRENADE:				// 발터
			case SKILL.TYPHOON:				// 백금
			case SKILL.SLOW:				// 녹트
				GameScene._t.m_Character_Projectile.Add_Skill_Projectile(this);
				break;
		}
		
		Manager.Get_Audio_Manager().Play_SFX(m_Skill_Attack_Sound);
	}
	
	public void Action_Skill_Attack_End()
	{
		Change_Action(ACTION.ACTION_STOP);
	}
	
	
	// 버프류 스킬
	private void Start_Skill_Buff()
	{
		m_Buff_Skill = (SKILL)m_pCSV_Char_Data.iSkillIndex;
		// The end time is measured on the local clock, so it does not advance after the unit dies.
		m_fBuff_Time = (m_fTime + m_pSkillDetailData.fDuration);

		switch((SKILL)m_pCSV_Char_Data.iSkillIndex)
		{
			case SKILL.PIERCING:
				m_pSkill_Icon.Show_Icon((SKILL)m_pCSV_Char_Data.iSkillIndex, true);				
			break;
			case SKILL.HEAL:
				m_pSkill_Icon.Show_Icon((SKILL)m_pCSV_Char_Data.iSkillIndex, true);				
				m_pHero_6_SkillBack = Pool_Manager.CreateObject("PreFab/Effect/hero_06_skillback");
				Transform skillTr = m_pHero_6_SkillBack.transform;
				skillTr.parent = m_ThisTr;
				skillTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			skillTr.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				m_fHeal_Time = 1.0f;
			break;
		}				
	}	
	
	
	/// <summary>
	/// Clearing a static aura pointer makes every unit drop that aura on its next Check_Skill_Buff.
	/// </summary>
	private void End_Skill_Buff()
	{
		m_Buff_Skill = SKILL.NONE;
		
		switch((SKILL)m_pCSV_Char_Data.iSkillIndex)
		{
			case SKILL.PIERCING:
				if (GameScene._t.IsTutorialMode())
				{
					GameScene._t.GetTutorial().EndSkill();					
				}

				m_pSkill_Icon.Show_Icon((SKILL)m_pCSV_Char_Data.iSkillIndex, false);
				break;
			case SKILL.HEAL:
				m_pSkill_Icon.Show_Icon((SKILL)m_pCSV_Char_Data.iSkillIndex, false);								
				Pool_Manager.ReleaseObject(m_pHero_6_SkillBack);
				m_pHero_6_SkillBack = null;
				break;
			case SKILL.INC_HP_AURA:
				m_pHero_Skill_Inc_Hp = null;
				break;
			case SKILL.INC_ATTACK_SPEED_AURA:
				m_pHero_Skill_Inc_Attack_Speed = null;
				break;
		}
	}
	
	/// <summary>
	/// Returns this unit's active buff only when pOther's hit point lies within the skill range.
	/// Callers still check that the buff is the type they expect.
	/// </summary>
	public SKILL IsSkillBuff(Common_Unit pOther)
	{
		if (m_pSkillDetailData == null)
		{
			return SKILL.NONE;
		}
		// 영역 체크
		float fDistance = Vector3.Distance(m_MyHitPointTr.position, pOther.m_MyHitPointTr.position);
		if (fDistance > m_fSkillRange)
		{
			return SKILL.NONE;
		}

		return m_Buff_Skill;  // 스킬에 따라 변경
	}
	
	// 버프 체크
	private void Check_Skill_Buff()
	{
		// 적군이면 리턴
		if (m_Enemy)
		{
			return;
		}

		SKILL skill_Inc_Hp = SKILL.NONE;
		SKILL skill_Inc_Attack_Speed = SKILL.NONE;
		
		bool bBuff_Inc_Hp_Aura = false;
		bool bBuff_Inc_Attack_Speed_Aura = false;
		float fInc_Hp_Rate = 0.0f;
		// 스킬 버프 체크
		if (m_pHero_Skill_Inc_Hp)
		{
			skill_Inc_Hp = m_pHero_Skill_Inc_Hp.IsSkillBuff(this);
			if(skill_Inc_Hp == SKILL.INC_HP_AURA)
			{
				bBuff_Inc_Hp_Aura = true;
				// The HP rate comes from the aura source's skill detail, not this unit's.
				fInc_Hp_Rate = m_pHero_Skill_Inc_Hp.Get_Inc_Hp_Rate();
			}
		}
		
		if (m_pHero_Skill_Inc_Attack_Speed)
		{
			skill_Inc_Attack_Speed = m_pHero_Skill_Inc_Attack_Speed.IsSkillBuff(this);
			if(skill_Inc_Attack_Speed == SKILL.INC_ATTACK_SPEED_AURA)
			{
			bBuff_Inc_Attack_Speed_Aura = true;
			}		
		}
		
		if(m_bBuff_Inc_Hp_Aura != bBuff_Inc_Hp_Aura)
		{
			m_bBuff_Inc_Hp_Aura = bBuff_Inc_Hp_Aura;
			m_pSkill_Icon.Show_Icon(SKILL.INC_HP_AURA, m_bBuff_Inc_Hp_Aura);
			if(m_bBuff_Inc_Hp_Aura)
			{
				GameScene._t.m_Field_Effect.Add_Effect("Magic_1", this.gameObject);
				Start_Inc_Hp(fInc_Hp_Rate);
			}
			else
			{
				End_Inc_Hp();	
			}
		}
		
		// This flag alone halves the attack delay in GetAttackSpeed; no other state changes.
		if(m_bBuff_Inc_Attack_Speed_Aura != bBuff_Inc_Attack_Speed_Aura)
		{
			m_bBuff_Inc_Attack_Speed_Aura = bBuff_Inc_Attack_Speed_Aura;
			m_pSkill_Icon.Show_Icon(SKILL.INC_ATTACK_SPEED_AURA, m_bBuff_Inc_Attack_Speed_Aura);
			if(m_bBuff_Inc_Attack_Speed_Aura)
			{
				GameScene._t.m_Field_Effect.Add_Effect("Magic_2", this.gameObject);		
			}
		}
	}
	
	// 솔레이다 힐링 검사
	private void Check_Heal()
	{
		m_fHeal_Time += Time.deltaTime;
		if(m_fHeal_Time > 1)
		{
			m_fHeal_Time = 0;
			foreach(Common_Unit pChild in GameScene._t.m_Character_User.Get_Children())
			{
				float fDistance = Vector3.Distance(m_MyHitPointTr.position, pChild.m_MyHitPointTr.position);
				if(fDistance < 1.0f)
				{
					pChild.Heal();
				}
			}
		}		
	}
	
	private void Heal()
	{
		GameScene._t.m_Field_Effect.Add_Effect("Magic_6", this.gameObject);		
		// Restores 80% of max HP, then clamps. Example: 50 of 200 HP gives 50 + 160 = 210, clamped
		// to 200.
		m_iNowHp += (int)(((float)m_iMaxHp) * 0.8f);
		if(m_iNowHp > m_iMaxHp)
		{
			m_iNowHp = m_iMaxHp;
		}
		Update_Hp_Bar();
	}

	// 인 스킬
	private float Get_Inc_Hp_Rate()
	{
		return m_pSkillDetailData.fHPIncRate;
	}
	
	private void Start_Inc_Hp(float fInc_Hp_Rate)
	{
		// Example: base 1000, item rate 110 and aura rate 0.2 give a max of 1100 + 200 = 1300, and
		// HP is refilled to that value.
		int iCurrentHp = (int)((float)m_pCSV_Char_Data.iMaxHP[m_iLevel - 1] * fInc_Hp_Rate);		
		m_iMaxHp = ((m_pCSV_Char_Data.iMaxHP[m_iLevel - 1] * GameScene._t.GetItemBuff().GetIncHpRate()) / 100) + iCurrentHp;
		m_iNowHp = m_iMaxHp;
		
		SpriteRenderer SpriteRenderer_Guage = m_Hp_Bar_Guage.GetComponent<SpriteRenderer>();
		SpriteRenderer_Guage.color = Color.green;
		
		Update_Hp_Bar();
	}
	
	private void End_Inc_Hp()
	{
		// Returns max HP to the item-buffed base and clamps current HP, so HP gained from the aura
		// above that base is lost.
		m_iMaxHp = (m_pCSV_Char_Data.iMaxHP[m_iLevel - 1] * GameScene._t.GetItemBuff().GetIncHpRate()) / 100;
		if(m_iNowHp > m_iMaxHp)
		{
			m_iNowHp = m_iMaxHp;
		}
		SpriteRenderer SpriteRenderer_Guage = m_Hp_Bar_Guage.GetComponent<SpriteRenderer>();
		SpriteRenderer_Guage.color = Color.white;
		
		Update_Hp_Bar();
	}
	
	// 슬로우
	public void Slow(float fDuration)
	{
		m_bSlow = true;
		m_fSlow_Time = (m_fTime + fDuration);		
		
		SpriteRenderer SpriteRenderer = m_Body.GetComponent<SpriteRenderer>();		
		SpriteRenderer.color = new Color(116.0f / 255.0f, 163.0f / 255.0f, 255.0f / 255.0f);		
		
		if(m_Magic8_Effect != null)
			Pool_Manager.ReleaseObject(m_Magic8_Effect);
		m_Magic8_Effect = Pool_Manager.CreateObject("PreFab/Effect/Magic_8");
		Transform skillTr = m_Magic8_Effect.transform;
		skillTr.parent = m_ThisTr;
		skillTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		skillTr.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		Renderer rendererer = m_Magic8_Effect.GetComponentInChildren<Renderer>();
		// Matches the effect's draw order to the body so it layers with this unit.
		rendererer.sortingOrder = SpriteRenderer.sortingOrder;
		
		// The move speed changes only for enemies; the doubled attack delay applies to any slowed
		// unit.
		Update_MoveSpeed();		
	}
	
	// 슬로우 체크
	private void Check_Slow()
	{
		if(m_fSlow_Time < m_fTime)
		{
			End_Slow();
		}
	}
	
	private void End_Slow()
	{
		m_bSlow = false;

		SpriteRenderer SpriteRenderer = m_Body.GetComponent<SpriteRenderer>();
		SpriteRenderer.color = Color.white;
		
		Pool_Manager.ReleaseObject(m_Magic8_Effect);
		m_Magic8_Effect = null;
		
		Update_MoveSpeed();
	}
	
	// 스킬 데미지 적용
	private void Use_Skill_Damage_Area()
	{
		int iDamage = m_pSkillDetailData.iDamage;
		if (iDamage == 0)
		{
			iDamage = m_iAttackPower;
		}

		float fDistance = 0;
		bool bIsDirectionRight;

		foreach(Common_Unit pChild in m_pOther_Character_Spawn.Get_Children())
		{
			Transform childTr = pChild.transform;
			bIsDirectionRight = false;
			if(m_Direction == DIR.DIR_LEFT)
			{
				if(m_ThisTr.position.x > childTr.position.x)
				{
					bIsDirectionRight = true;
				}
			}
			else
			{
				if(m_ThisTr.position.x < childTr.position.x)
				{
					bIsDirectionRight = true;
				}
			}
			
			if(bIsDirectionRight)
			{
				fDistance = Vector3.Distance(m_MyHitPointTr.position, pChild.m_MyHitPointTr.position);
				if(fDistance < m_fSkillRange)
				{
					pChild.Damage(m_pCSV_Char_Data.iSkillDamageType, iDamage);
				}
			}
		}

		if(m_pOther_Building)
		{
			bIsDirectionRight = false;
			if(m_Direction == DIR.DIR_LEFT)
			{
				if(m_ThisTr.position.x  > m_BuildingHitPointTr.position.x)
				{
					bIsDirectionRight = true;
				}
			}
			else
			{
				if(m_ThisTr.position.x < m_BuildingHitPointTr.position.x)
				{
					bIsDirectionRight = true;
				}
			}
			
			if(bIsDirectionRight)
			{
				fDistance = Vector3.Distance(m_MyHitPointTr.position, m_BuildingHitPointTr.position);
				if(fDistance < m_fSkillRange)
				{
					// The building is checked separately, using its hit point for both the facing
					// test and the distance test.
					m_pOther_Building.Damage(m_pCSV_Char_Data.iSkillDamageType, iDamage, m_Enemy);
				}				
			}			
		}		
	}	
}
