using UnityEngine;

// BONUS : Index,Scale
public class CSV_BONUS_DATA : CSV_Row
{
	public int iScale;		// 보너스 게임 배수 (0~10)

	public override void Parse(string[] pColumns)
	{
		iScale = ToInt(pColumns[1]);
	}
}

// BUILDING : Index,HP1..HP20,UpgradeGold1..2,UpgradeDia1..2,UpgradeTime1..2
public class CSV_BUILDING_DATA : CSV_Row
{
	public int[] iMaxHP;			// 집 레벨별 체력
	public int[] iUpgradeGold;		// 게임 중 건물 레벨별 업그레이드 골드
	public int[] iUpgradeDia;		// 게임 중 건물 레벨별 업그레이드 다이아
	public float[] fUpgradeTime;	// 게임 중 건물 레벨별 업그레이드 시간(초)

	public override void Parse(string[] pColumns)
	{
		iMaxHP = ToInts(pColumns, 1, 20);
		iUpgradeGold = ToInts(pColumns, 21, 2);
		iUpgradeDia = ToInts(pColumns, 23, 2);
		fUpgradeTime = ToFloats(pColumns, 25, 2);
	}
}

// CHAR : Index,Texture,Proj,SkillProj,Button,SkillButton,NeedMoney,BuildTime,MoveSpeed,AttackSpeed,AttackRange,
//        DamageType,Skill,SkillDamageType,HP1..20,Power1..20,LvPrice1..20,LvStage1..20  ("~" = 없음)
public class CSV_CHAR_DATA : CSV_Row
{
	public string szTextureName;			// PreFab/Character/ 의 프리팹 이름
	public string szProjTextureName;		// PreFab/Effect/ 의 투사체, "~" 는 근접
	public string szSkillProjTextureName;	// PreFab/Effect/ 의 스킬 투사체
	public string szButtonTextureName;		// 영웅 버튼 스프라이트
	public string szSkillButtonTextureName;	// 영웅 스킬 버튼 스프라이트 (끝 글자 = 영웅 번호)
	public int iNeedMoney;					// 생산 골드
	public float fBuildTime;				// 생산 쿨타임(초)
	public float fMoveSpeed;				// 이동 속도(%)
	public float fAttackSpeed;				// 공격 간격(초)
	public float fAttackRange;				// 공격 거리(픽셀)
	public int iDamageType;					// 0 = 타격 효과 없음, N = PreFab/Effect/hit_N
	public int iSkillIndex;					// SKILL 인덱스, 0 = 없음
	public int iSkillDamageType;
	public int[] iMaxHP;					// 레벨별 체력
	public int[] iAttackPower;				// 레벨별 공격력
	public int[] iToLvPrice;				// 레벨업 다이아 ([0] = 영웅 구입)
	public int[] iToLvStage;				// 레벨업에 필요한 스테이지 ([0] = 유닛 해제)

	public override void Parse(string[] pColumns)
	{
		szTextureName = pColumns[1];
		szProjTextureName = pColumns[2];
		szSkillProjTextureName = pColumns[3];
		szButtonTextureName = pColumns[4];
		szSkillButtonTextureName = pColumns[5];
		iNeedMoney = ToInt(pColumns[6]);
		fBuildTime = ToFloat(pColumns[7]);
		fMoveSpeed = ToFloat(pColumns[8]);
		fAttackSpeed = ToFloat(pColumns[9]);
		fAttackRange = ToFloat(pColumns[10]);
		iDamageType = ToInt(pColumns[11]);
		iSkillIndex = ToInt(pColumns[12]);
		iSkillDamageType = ToInt(pColumns[13]);
		iMaxHP = ToInts(pColumns, 14, 20);
		iAttackPower = ToInts(pColumns, 34, 20);
		iToLvPrice = ToInts(pColumns, 54, 20);
		iToLvStage = ToInts(pColumns, 74, 20);
	}
}

// ITEM : Index,Price,Button,IncRate
public class CSV_ITEM_DATA : CSV_Row
{
	public int iPrice;					// 다이아
	public string szButtonTextureName;	// 아이템 스프라이트
	public float fIncRate;				// 증가율 (0.5 = +50%)

	public override void Parse(string[] pColumns)
	{
		iPrice = ToInt(pColumns[1]);
		szButtonTextureName = pColumns[2];
		fIncRate = ToFloat(pColumns[3]);
	}
}

// SKILL : Index,Detail1..Detail20
public class CSV_SKILL_DATA : CSV_Row
{
	public int[] iDetailIndex;	// 레벨별 SKILLDETAIL 인덱스

	public override void Parse(string[] pColumns)
	{
		iDetailIndex = ToInts(pColumns, 1, 20);
	}
}

// SKILLDETAIL : Index,Range,Duration,HPIncRate,Damage,CoolTime
public class CSV_SKILLDETAIL_DATA : CSV_Row
{
	public float fRange;		// 픽셀
	public float fDuration;		// 초
	public float fHPIncRate;	// 체력 증가율 (0.5 = +50%)
	public int iDamage;
	public float fCoolTime;		// 초

	public override void Parse(string[] pColumns)
	{
		fRange = ToFloat(pColumns[1]);
		fDuration = ToFloat(pColumns[2]);
		fHPIncRate = ToFloat(pColumns[3]);
		iDamage = ToInt(pColumns[4]);
		fCoolTime = ToFloat(pColumns[5]);
	}
}

// STAGE : Index,CatHomeLevel,DogHomeLevel,DogHomeTexture,Gold,Attack1..5,Tower1..6,Defense1..3,TowerLevel1..6
public class CSV_STAGE_DATA : CSV_Row
{
	public int iCatHomeLevel;
	public int iDogHomeLevel;
	public int iDogHomeTextureIndex;	// 1부터
	public int iGold;					// 시작 골드
	public int[] iAttackWaveIndexes;	// 5개, 0 = 끝 (마지막 웨이브는 반복)
	public int[] iTowerWaveIndexes;		// 6개, 포탑 자리별
	public int[] iDefenseWaveIndexes;	// 3개, 적 집 체력 90/60/30%
	public int[] iTowersLevel;			// 6개, 0 = 포탑 없음

	public override void Parse(string[] pColumns)
	{
		iCatHomeLevel = ToInt(pColumns[1]);
		iDogHomeLevel = ToInt(pColumns[2]);
		iDogHomeTextureIndex = ToInt(pColumns[3]);
		iGold = ToInt(pColumns[4]);
		iAttackWaveIndexes = ToInts(pColumns, 5, 5);
		iTowerWaveIndexes = ToInts(pColumns, 10, 6);
		iDefenseWaveIndexes = ToInts(pColumns, 16, 3);
		iTowersLevel = ToInts(pColumns, 19, 6);
	}
}

// STRING : Index,Ko,En,Jp,Cn,Tw,Sp,Ru
public class CSV_STRING_DATA : CSV_Row
{
	public string szKo;
	public string szEn;
	public string szJp;
	public string szCn;
	public string szTw;
	public string szSp;
	public string szRu;

	public override void Parse(string[] pColumns)
	{
		szKo = pColumns[1];
		szEn = pColumns[2];
		szJp = pColumns[3];
		szCn = pColumns[4];
		szTw = pColumns[5];
		szSp = pColumns[6];
		szRu = pColumns[7];
	}
}

// WAVE : Index,(MonsterIndex,Level,Count)x5,WaveDelay,UnitDelay,UnitDelayForTower
public class CSV_WAVE_DATA : CSV_Row
{
	public struct MONSTER
	{
		public int nIndex;	// CHAR 인덱스, 0 = 비어 있음
		public int nLevel;
		public int nCount;
	}

	public MONSTER[] monsters;
	public float fWaveDelay;			// 웨이브 시작 전 대기(초)
	public float fUnitDelay;			// 유닛 사이 간격(초)
	public float fUnitDelayForTower;	// 포탑 웨이브의 유닛 사이 간격(초)

	public override void Parse(string[] pColumns)
	{
		monsters = new MONSTER[5];
		for (int i = 0; i < 5; ++i)
		{
			monsters[i].nIndex = ToInt(pColumns[1 + i * 3]);
			monsters[i].nLevel = ToInt(pColumns[2 + i * 3]);
			monsters[i].nCount = ToInt(pColumns[3 + i * 3]);
		}
		fWaveDelay = ToFloat(pColumns[16]);
		fUnitDelay = ToFloat(pColumns[17]);
		fUnitDelayForTower = ToFloat(pColumns[18]);
	}
}
