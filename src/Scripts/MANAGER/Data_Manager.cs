/*
 * Holds the player's settings and progress as IntEncrypt values, a dictionary of per-character
 * nodes, the in-game hero and item selections, and building hit points for the current match. The
 * constructor builds each IntEncrypt by key and restores up to three hero selections from the
 * HeroSelect_ slots. It then builds character nodes in id steps of 10 and applies the special case
 * for hero 33030, which needs those nodes to exist. InitGameSceneData must run before
 * UpgradeBuildingHp because it sets the cat building level index. The Diamond and Gold setters
 * push changes to UI objects held in the _For_Update fields, and those fields are cleared on each
 * level load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Data_Manager
{
	private void Test_StageSettiing()
	{
		// Marks all 100 stages as reached and gives each one 1 to 3 random stars, since
		// Random.Range with ints excludes its upper bound.
		int iMax = m_iMaxMinigamePoint;

		m_iStage.Set(iMax);

		for(int i = 0; i < iMax; i++)
		{
			m_iStarCount[i].Set(UnityEngine.Random.Range(1, 4));
		}

	}

	private const int m_iMaxHeroSelect = 3;	// 최대 영웅 선택 3명
	/// <summary>
	/// Ids are grouped by id / 1000: 33xxx are heroes and 61xxx are items, e.g. 33020 / 1000 = 33.
	/// </summary>
	private const int m_iHeroIndexPrefix = 33;
	private const int m_iMaxItemSelect = 4;	// 최대 아이템 선택 4개
	private const int m_iItemIndexPrefix = 61;
	public const int m_iBuildingUserIndex = 10010;
	public const int m_iWorkerIndex = 31010;

	public const int m_iKarosIndex = 32010;
	public const int m_iRobinIndex = 32020;
	public const int m_iSpeed2Index = 61090;
	public const int m_iSpeed3Index = 61100;

	public const int m_iMaxMinigamePoint = 100;	// 최대 보물 좌표

	public const int m_iTutorialRewardHeroIndex = 33020;

	public IntEncrypt m_bBGM;			// 배경 사운드
	public IntEncrypt m_bSFX;			// 효과음
	public IntEncrypt m_bPush;
	public IntEncrypt m_iStage;			// 챕터
	public IntEncrypt m_bTutoial;		// 튜토리얼
	public IntEncrypt m_iShopFreeCoolTime;

	private IntEncrypt m_iDiamond;		// 다이아몬드
	private IntEncrypt m_iGold;			// 골드
	private IntEncrypt m_iBonusGameIndex;	// 보너스게임 최종 인덱스
	private IntEncrypt m_iMinigamePoint;	// 보물 좌표
	private Dictionary<int, IntEncrypt> m_pCheckReviewStage;// 리뷰 보상

	private Dictionary<int, CharDataNode> m_pCharDic;

	public IntEncrypt[]	m_iStarCount;	// 스테이지별 별개수

	public IntEncrypt[] m_bBossClearThreeStar;

	public CSV_STAGE_DATA	m_pCSV_Stage_Data;

	public int					m_iPlayStage = 1;

	public bool m_bPlayGame;

	public bool m_bGame_Over;

	public int m_iUser_Build_MaxHp;
	public int m_iUser_Build_NowHp;

	public int m_iEnemy_Build_MaxHp;
	public int m_iEnemy_Build_NowHp;

	public List<int>			m_pHeroSelect = new List<int>();	// 게임 씬 영웅 중복 채크용
	public List<int>			m_pItemSelect = new List<int>();	// 게임 씬 아이템 중복 채크용


	/// <summary>
	/// Zero-based index into the building iMaxHP arrays, taken from the stage's 1-based cat home
	/// level.
	/// </summary>
	private int	m_iCatBuildingDataIndex; // 고양이집 레벨에 따라 loadcsv 파일 인덱스

	public Data_Manager()
	{
		m_bBGM = new IntEncrypt(1, "BGM", true);
		m_bSFX = new IntEncrypt(1, "SFX", true);
		m_bPush = new IntEncrypt(1, "Push", true);

		m_iStage = new IntEncrypt(1, "Stage", true);
		m_bTutoial = new IntEncrypt(0, "Tutorial", true);
		m_iDiamond = new IntEncrypt(300, "Diamond", true);
		m_iGold = new IntEncrypt(0, "Gold", false);
		m_iBonusGameIndex = new IntEncrypt(1, "BonusGameIndex", true);
		m_iMinigamePoint = new IntEncrypt(0, "MinigamePoint", true);		

		m_iShopFreeCoolTime = new IntEncrypt(0, "ShopFreeCoolTime", true);		

		m_pCharDic = new Dictionary<int, CharDataNode>();

		// Only stages 10, 30, 60 and 90 have entries, so any other stage never offers a review.
		m_pCheckReviewStage = new Dictionary<int, IntEncrypt>
		{
			{ 10, new IntEncrypt(0, "Review_" + 10, true) },
			{ 30, new IntEncrypt(0, "Review_" + 30, true) },
			{ 60, new IntEncrypt(0, "Review_" + 60, true) },
			{ 90, new IntEncrypt(0, "Review_" + 90, true) },
		};

		// 스테이지 별
		m_iStarCount = new IntEncrypt[m_iMaxMinigamePoint];

		for(int i = 0; i < m_iMaxMinigamePoint; i++)
		{				
			m_iStarCount[i] = new IntEncrypt(0, "StarCount_" + (i + 1), true);
		}

		// 보스클리어 3스타
		m_bBossClearThreeStar = new IntEncrypt[10];

		for(int i = 0; i < 10; i++)
		{
			m_bBossClearThreeStar[i] = new IntEncrypt(0, "BossClearThreeStar_" + (i + 1), true);
		}	

		// 게임 씬 유닛 선택
		for(int i = 0; i < m_iMaxHeroSelect; i++)
		{
			// Reads back the value SaveHeroSelect writes under the same key; a 0 marks an empty
			// slot and is skipped.
			IntEncrypt pTempData = new IntEncrypt(0, "HeroSelect_" + i.ToString(), true);

			if (pTempData.Get() != 0)
			{
				m_pHeroSelect.Add(pTempData.Get());
			}
		}

		m_bCouponFlag = new IntEncrypt(0, "Coupon", true);

		// Keys step by 10 between the bounds, so 32010..32090 gives 9 nodes, 33010..33090 gives
		// nine heroes and 61010..61100 gives ten items.
		Make_CharDataNode(Data_Manager.m_iKarosIndex, 32090);
		Make_CharDataNode(33010, 33090);
		Make_CharDataNode(61010, Data_Manager.m_iSpeed3Index);

		// 여기는 예외 처리
		InitHeroDuncan();
	}

	// 듄칸 영웅은 특별한 조건을 가짐
	void InitHeroDuncan()
	{
		int iKey = 33030; // 듄칸 영웅 아이디
		CharDataNode node = GetCharData(iKey);

		// Acts only while the hero is not yet playable: it makes the hero playable and, if at most
		// three heroes are now playable in total, adds it to the selection.
		if (node.bPlayable == false)
		{
			node.bPlayable = true;

			// 기존 훈련 및 게임시작 중복 영웅 추가 체크
			if (IsHeroSelect() == false)
			{
				AddHeroSelect(iKey);
			}

		}
	}

	private void Make_CharDataNode(int iStart, int iEnd)
	{
		// Dictionary.Add throws on a repeated key, so the ranges passed in must not overlap.
		for (int i = iStart; i <= iEnd; i += 10)
		{
			CharDataNode node = new CharDataNode();
			node.m_bPlayable = new IntEncrypt(0, "Playable_" + i, true);
			node.m_iLevel = new IntEncrypt(1, "Level_" + i, true);
			node.m_iCount = new IntEncrypt(0, "Count_" + i, true);
			m_pCharDic.Add(i, node);
		}
	}

	/// <summary>
	/// Resets only the chapter and the per-stage stars; currency, characters, boss flags and review
	/// flags are left as they are.
	/// </summary>
	public void ResetData()
	{	// 스테이지 데이터 초기화

		//스테이지
		m_iStage.InitData();

		foreach(IntEncrypt item in m_iStarCount)
		{
			item.InitData();
		}		
	}

	public void InitGameSceneData()
	{
		m_bPlayGame = false;
		m_bGame_Over = false;

		m_pCSV_Stage_Data = CSV_Manager.Stage_Data(m_iPlayStage);

		// Stage levels are 1-based, so cat home level 3 reads iMaxHP[2].
		m_iCatBuildingDataIndex = m_pCSV_Stage_Data.iCatHomeLevel-1;

		// 유저 건물
		m_iUser_Build_MaxHp = CSV_Manager.Building_Data(m_iBuildingUserIndex).iMaxHP[m_iCatBuildingDataIndex];
		m_iUser_Build_NowHp = m_iUser_Build_MaxHp;
	

		// 적군 건물
		Set_Enemy_Build_Hp(CSV_Manager.Building_Data(20010).iMaxHP[m_pCSV_Stage_Data.iDogHomeLevel-1]);
	}

	public void Set_Enemy_Build_Hp(int iHp)
	{
		m_iEnemy_Build_MaxHp = iHp;
		m_iEnemy_Build_NowHp = iHp;
	}

	public void UpgradeBuildingHp(int iLev)
	{
		if (m_bGame_Over == false)
		{
			// The upgrade level is an offset from the stage's base level: cat home level 3 (index
			// 2) with iLev 2 reads iMaxHP[3]. After game over, nothing changes.
			m_iUser_Build_MaxHp = CSV_Manager.Building_Data(m_iBuildingUserIndex).
				iMaxHP[m_iCatBuildingDataIndex + (iLev-1)];
			m_iUser_Build_NowHp = m_iUser_Build_MaxHp;
		}
	}

	public CharDataNode GetCharData(int iIndex)
	{
		// A missing id logs the failure, pauses the editor with Debug.Break and throws
		// ArgumentNullException, so callers never get a null node.
		try
		{
			return m_pCharDic[iIndex];
		}
		catch (Exception e)
		{
			Debug.LogException(e);
			Debug.Break();
			throw new ArgumentNullException();

		}
	}


	// 튜토리얼 종료시점에서 가능한 영웅 3명 및 아이템 슬롯이 설정되지 않은 경우 튜토리얼로 분기
	public bool IsOpenInGameSelect()
	{
		int count = 0;

		foreach(var item in m_pCharDic)
		{
			// Returns true as soon as a fourth playable hero is counted. Any item below 61090 with
			// a count above 0 also returns true, while the speed items 61090 and 61100 are
			// ignored.
			if (item.Key / 1000 == m_iHeroIndexPrefix)
			{
				CharDataNode node = item.Value;
				if (node.m_bPlayable.Get_Bool())
				{
					count+=1;

					if (count > m_iMaxHeroSelect)
					{
						return true;
					}
				}
			}
			else if (item.Key / 1000 == m_iItemIndexPrefix && item.Key < m_iSpeed2Index)
			{	// 수량도 체크
				if (item.Value.m_iCount.Get() > 0)
				{
					return true;
				}
			}
		}



		return false;
	}

	/// <summary>
	/// Same hero count as IsOpenInGameSelect but without the item check: true only when four or
	/// more heroes are playable.
	/// </summary>
	public bool IsHeroSelect()
	{
		int count = 0;

		foreach (var item in m_pCharDic)
		{
			if (item.Key / 1000 == m_iHeroIndexPrefix)
			{
				CharDataNode node = item.Value;
				if (node.m_bPlayable.Get_Bool())
				{
					count+=1;

					if (count > m_iMaxHeroSelect)
					{
						return true;
					}
				}
			}
		}

		return false;
	}


	[HideInInspector]
	public ShopScene m_pShopScene_For_Update;

	public GameSceneUI_Dia_Gold m_pGameSceneUI_Dia_Gold_For_Update;

	//씬이 변경될때 참조를 제거해 줘야 함
	public void OnLevelWasLoaded(int level)
	{
		// The UI objects registered here belong to the scene that was just unloaded; Manager
		// forwards its own OnLevelWasLoaded to this method.
		m_pShopScene_For_Update = null;

		m_pGameSceneUI_Dia_Gold_For_Update = null;
	}



	////////////////////////////////////////////////////////////////////////// 영웅
	public bool IsHeroSelect(int iIndex)
	{
		return m_pHeroSelect.Contains(iIndex);
	}

	public bool AddHeroSelect(int iIndex)
	{
		// Refuses duplicates and id 0, and the list never grows past three; each accepted hero
		// rewrites all saved slots.
		if (IsHeroSelect(iIndex))
		{
			return false;
		}		
		
		if (iIndex != 0 && m_pHeroSelect.Count < Data_Manager.m_iMaxHeroSelect)
		{
			m_pHeroSelect.Add(iIndex);			

			SaveHeroSelectList();

			return true;
		}

		return false;
	}

	public void DelHeroSelect(int iIndex)
	{
		if(m_pHeroSelect.Remove(iIndex))
		{
			SaveHeroSelectList();
		}
	}	

	public int GetHeroSelect(int iHeroSlotIndex)
	{
		// An out-of-range slot returns -1 instead of throwing, e.g. with two heroes slot 2 gives
		// -1; negative slots are not checked.
		if (m_pHeroSelect.Count - 1 < iHeroSlotIndex)
		{
			return -1;
		}
		
		return m_pHeroSelect[iHeroSlotIndex];
	}

	private void SaveHeroSelectList()
	{
		// Writes all three slots every time, so after a removal the shifted list is saved and the
		// trailing slots become 0, e.g. [A,B] saves A, B, 0.
		for(int i = 0; i < Data_Manager.m_iMaxHeroSelect; i++)
		{
			if (i < m_pHeroSelect.Count)
			{
				SaveHeroSelect(i, m_pHeroSelect[i]);
			}
			else
			{
				SaveHeroSelect(i, 0);
			}
		}
	}

	private void SaveHeroSelect(int iSlot, int iData)
	{
		// A new IntEncrypt on the same key the constructor reads, so Set writes through that key.
		IntEncrypt pTempData = new IntEncrypt(0, "HeroSelect_" + iSlot.ToString(), true);
			
		pTempData.Set(iData);
	}

	////////////////////////////////////////////////////////////////////////// 아이템
	public bool IsItemSelect(int iIndex)
	{
		return m_pItemSelect.Contains(iIndex);
	}

	public bool AddItemSelect(int iIndex)
	{
		if (IsItemSelect(iIndex))
		{
			return false;
		}		

		// Items follow the same rules with a limit of four, but this list is not written to any
		// slot here.
		if (iIndex != 0 && m_pItemSelect.Count < Data_Manager.m_iMaxItemSelect)
		{
			m_pItemSelect.Add(iIndex);
			return true;
		}

		return false;
	}

	public void DelItemSelect(int iIndex)
	{
		m_pItemSelect.Remove(iIndex);
	}

	//////////////////////////////////////////////////////////////////////////
	public bool IsFirstBossClearThreeStar(int iChapter)
	{
		// Chapters are 1-based from 1 to 10, so chapter 1 reads element 0.
		return (m_bBossClearThreeStar[iChapter - 1].Get() == 0);
	}

	public void SetFirstBossClearThreeStar(int iChapter)
	{
		m_bBossClearThreeStar[iChapter - 1].Set(1);
	}

	public bool IsOpenReview(int iStage)
	{
		if (!m_pCheckReviewStage.ContainsKey(iStage))
		{
			return false;
		}

		if (m_pCheckReviewStage[iStage].Get() != 0)
		{
			return false;
		}

		return true;
	}

	public void SaveUseReview(int iStage)
	{
		if (!m_pCheckReviewStage.ContainsKey(iStage))
		{
			return;
		}

		m_pCheckReviewStage[iStage].Set(1);
	}



	////////////////////////////////////////////////////////////////////////// 프로퍼티
	public int Diamond
	{
		get
		{
			return m_iDiamond.Get();
		}
		set
		{
			// The new value is stored first and then each registered UI is told to refresh; a
			// reference that was never set converts to false and is skipped.
			m_iDiamond.Set(value);

			if (m_pShopScene_For_Update)
			{
				m_pShopScene_For_Update.DiaUpdate();
			}

			if (m_pGameSceneUI_Dia_Gold_For_Update)
			{
				m_pGameSceneUI_Dia_Gold_For_Update.DiaUpdate();
			}
		}
	}

	public int Gold
	{
		get
		{
			return m_iGold.Get();
		}
		set
		{
			m_iGold.Set(value);

			if (m_pGameSceneUI_Dia_Gold_For_Update)
			{
				m_pGameSceneUI_Dia_Gold_For_Update.GoldUpdate();
			}
		}
	}

	public int BonusGameIndex
	{
		get
		{
			return m_iBonusGameIndex.Get();
		}
		set
		{
			m_iBonusGameIndex.Set(value);
		}
	}

	public int MinigamePoint
	{
		get
		{
			return m_iMinigamePoint.Get();
		}
		set
		{
			// Only the upper bound is clamped: 150 becomes 100, while negative values are stored
			// as given.
			if (value > Data_Manager.m_iMaxMinigamePoint)
			{
				value = Data_Manager.m_iMaxMinigamePoint;
			}

			m_iMinigamePoint.Set(value);
		}
	}

	public IntEncrypt m_bCouponFlag;	// 쿠폰 코드 등록

}
