/*
 * Keeps up to four buff item picks, with slot position i in m_SlotList matching entry i in
 * m_SlotIndexList, SLOT_KIND naming positions 0 to 3, and 0 meaning empty. SelectItem records or
 * clears a pick and repacks the visible slots; UseItem turns the picks into rates read through the
 * getters and uses up one of each item. Rates are percents where 100 means no change; move speed
 * is a factor where 1.0 means no change.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneUI_Item_Buff : MonoBehaviour 
{
    private enum SLOT_KIND { INC_ATTACK, INC_HP, INC_RESOURCE_AMOUNT, INC_MOVE_SEED }

    public List<GameObject> m_SlotList;
    public List<int> m_SlotIndexList;

    private int m_iAttackRate = 100;
    private int m_iHPRate = 100;
    private int m_iResourceAmountRate = 100;
    private float m_fMoveSpeedRate = 1.0f;

    public void SelectItem(int iIndex, GameObject slot, bool bSet)
    {
        int iCurIndex = 0;

        if (bSet)
        {
            UISprite spr = slot.GetComponent<UISprite>();
            spr.spriteName = CSV_Manager.Item_Data(iIndex).szButtonTextureName;
            iCurIndex = iIndex;
        }

        int count = m_SlotList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (m_SlotList[i] == slot)
            {
                // Clearing stores 0, which UseItem treats as no item; a slot not in the list
                // changes no entry.
                m_SlotIndexList[i] = iCurIndex;
                break;
            }
        }

        slot.SetActive(bSet);

        UpdatePosition();
    }

    public void UpdatePosition()
    {
        // Visible slots are packed left to right from x -240, 25 apart: with slots 0 and 2 shown
        // they sit at -240 and -215.
        float x = -240.0f;
        float fGap = 25.0f;
        int SlotCnt = m_SlotList.Count;
        for (int i = 0; i < SlotCnt; ++i)
        {
            if( m_SlotList[i].activeSelf)
            {
                Transform tf = m_SlotList[i].transform;
                tf.localPosition = new Vector3(x, tf.localPosition.y, tf.localPosition.z);
                x += fGap;
            }
        }
    }

	public void UseItem()
	{
        // Rates are replaced, not added, and each call uses up one more of each picked item.
        if (m_SlotIndexList[(int)SLOT_KIND.INC_ATTACK] != 0)
		{
            m_iAttackRate = GetRate(m_SlotIndexList[(int)SLOT_KIND.INC_ATTACK]);
            DecItemCount(m_SlotIndexList[(int)SLOT_KIND.INC_ATTACK]);
		}

        if (m_SlotIndexList[(int)SLOT_KIND.INC_HP] != 0)
		{
            m_iHPRate = GetRate(m_SlotIndexList[(int)SLOT_KIND.INC_HP]);
            DecItemCount(m_SlotIndexList[(int)SLOT_KIND.INC_HP]);
		}

        if (m_SlotIndexList[(int)SLOT_KIND.INC_RESOURCE_AMOUNT] != 0)
		{
            m_iResourceAmountRate = GetRate(m_SlotIndexList[(int)SLOT_KIND.INC_RESOURCE_AMOUNT]);
            DecItemCount(m_SlotIndexList[(int)SLOT_KIND.INC_RESOURCE_AMOUNT]);
		}

        if (m_SlotIndexList[(int)SLOT_KIND.INC_MOVE_SEED] != 0)
		{
            m_fMoveSpeedRate = 1.0f + CSV_Manager.Item_Data(m_SlotIndexList[(int)SLOT_KIND.INC_MOVE_SEED]).fIncRate;
            DecItemCount(m_SlotIndexList[(int)SLOT_KIND.INC_MOVE_SEED]);
		}
	}

    public void DecItemCount(int iIndex)
    {
        CharDataNode pCharDataNode = Manager.Get_Data_Manager().GetCharData(iIndex);
        pCharDataNode.iCount--;
    }

    private int GetRate(int iIndex)
    {
        // fIncRate 0.15 gives 100 + 15 = 115; the product is truncated toward zero.
        return 100 + (int)(CSV_Manager.Item_Data(iIndex).fIncRate * 100.0f);
    }

    public int GetIncAttackRate()
    {
        return m_iAttackRate;
    }
    
    public int GetIncHpRate()
    {
        return m_iHPRate;
    }
    
    public int GetIncResourceAmountRate()
    {
        return m_iResourceAmountRate;
    }

    public float GetIncMoveSpeedRate()
    {
        return m_fMoveSpeedRate;
    }
}
