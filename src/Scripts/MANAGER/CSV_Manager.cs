/*
 * Serves static index lookups into nine CSV tables, each held by a CSV_Template created from a
 * table name. It also defines a struct that keeps a character's unlocked flag, level and count as
 * IntEncrypt values behind plain int and bool properties.
 */
using UnityEngine;

public struct CharDataNode
{
    // 해제 여부
    public IntEncrypt m_bPlayable;
    // 캐릭터 레벨
    public IntEncrypt m_iLevel;
    // 캐릭터 개수 정보
    public IntEncrypt m_iCount;

    /// <summary>
    /// Each property reads or writes through its IntEncrypt field, so those fields must be
    /// constructed first. Copies of this struct share the same IntEncrypt objects.
    /// </summary>
    public bool bPlayable
    {
        set { m_bPlayable.Set_Bool( value ); }
        // Only a stored 1 counts as unlocked.
        get { return m_bPlayable.Get_Bool(); }
    }

    public int iLevel
    {
        set { m_iLevel.Set( value ); }
        get { return m_iLevel.Get(); }
    }

    public int iCount
    {
        set { m_iCount.Set( value ); }
        get { return m_iCount.Get(); }
    }
}

public class CSV_Manager
{
    /// <summary>
    /// The tables are static fields, so all of them exist before any lookup and are shared by every
    /// caller.
    /// </summary>
    private static CSV_Template<CSV_BONUS_DATA>     m_pBonus_Data   = new CSV_Template<CSV_BONUS_DATA>( "BONUS" );
    private static CSV_Template<CSV_BUILDING_DATA>  m_pBuilding_Data= new CSV_Template<CSV_BUILDING_DATA>( "BUILDING" );
    private static CSV_Template<CSV_CHAR_DATA>      m_pChar_Data    = new CSV_Template<CSV_CHAR_DATA>( "CHAR" );	
    private static CSV_Template<CSV_ITEM_DATA>      m_pItem_Data    = new CSV_Template<CSV_ITEM_DATA>( "ITEM" );
    private static CSV_Template<CSV_SKILL_DATA>     m_pSkill_Data   = new CSV_Template<CSV_SKILL_DATA>( "SKILL" ); 
    private static CSV_Template<CSV_SKILLDETAIL_DATA>m_pSkillDetail_Data= new CSV_Template<CSV_SKILLDETAIL_DATA>( "SKILLDETAIL" );
    private static CSV_Template<CSV_STAGE_DATA>     m_pStage_Data   = new CSV_Template<CSV_STAGE_DATA>( "STAGE" );
    private static CSV_Template<CSV_STRING_DATA>    m_pString_Data  = new CSV_Template<CSV_STRING_DATA>( "STRING" );
    private static CSV_Template<CSV_WAVE_DATA>      m_pWave_Data    = new CSV_Template<CSV_WAVE_DATA>( "WAVE" );


	public static CSV_BONUS_DATA Bonus_Data(int iIndex)
	{
        // Each accessor passes the index unchanged to its table's GetIndex.
        return m_pBonus_Data.GetIndex(iIndex);
	}

    public static CSV_BUILDING_DATA Building_Data(int iIndex)
    {
        return m_pBuilding_Data.GetIndex(iIndex);
    }

    public static CSV_CHAR_DATA Char_Data(int iIndex)
    {
        return m_pChar_Data.GetIndex(iIndex);
    }

    public static CSV_ITEM_DATA Item_Data(int iIndex)
    {
        return m_pItem_Data.GetIndex(iIndex);
    }

    public static CSV_SKILL_DATA Skill_Data(int iIndex)
    {
        return m_pSkill_Data.GetIndex(iIndex);
    }

    public static CSV_SKILLDETAIL_DATA SkillDetail_Data(int iIndex)
    {
        return m_pSkillDetail_Data.GetIndex(iIndex);
    }

    public static CSV_STAGE_DATA Stage_Data(int iIndex)
    {
        return m_pStage_Data.GetIndex(iIndex);
    }

    public static CSV_STRING_DATA String_Data(int iIndex)
    {
        return m_pString_Data.GetIndex(iIndex);
    }

    public static CSV_WAVE_DATA Wave_Data(int iIndex)
    {
        return m_pWave_Data.GetIndex(iIndex);
    }
}
