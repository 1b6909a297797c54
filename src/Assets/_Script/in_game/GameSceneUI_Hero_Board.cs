/*
 * Holds the hero slot buttons and the count of heroes now alive. It forwards hero changes, deaths
 * and refreshes to every slot, hides itself at game start when no hero is picked, and the slots
 * read m_iHeroCount to decide whether another hero may be spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneUI_Hero_Board : MonoBehaviour 
{
    public List<GameSceneUI_Hero_Board_Slot> m_SlotList;
    /// <summary>
    /// Raised by a slot when it spawns a hero and lowered by DieHero, which does not take it below
    /// zero.
    /// </summary>
    public int m_iHeroCount;

    public void ChangeHeros()
    {
        int iSlotCount = m_SlotList.Count;
        for (int i = 0; i < iSlotCount; i++)
        {
            m_SlotList[i].ChangeHero();
        }
        CheckVisibleSlot();
    }

    public void CheckGameStart()
    {
        CheckDisplay();
        CheckBox2DEnable(true);
    }

    private void CheckDisplay()
    {
        // Only the first three selections are checked, and only values above zero count as picked.
        for (int i = 0; i < 3; i++)
        {
            int iData = Manager.Get_Data_Manager().GetHeroSelect(i);
            if (iData > 0)
            {
                return;
            }
        }
        gameObject.SetActive(false);
    }

    public void CheckBox2DEnable(bool bSet)
    {
        for (int i = 0; i < 3; i++)
        {
            int iData = Manager.Get_Data_Manager().GetHeroSelect(i);
            if(iData > 0)
            {
                m_SlotList[i].GetComponent<BoxCollider2D>().enabled = bSet;
            }
        }
    }

    public void CheckVisibleSlot()
    {
        if ( !gameObject.activeSelf ) return;
        int iSlotCount = m_SlotList.Count;

        for (int i = 0; i < iSlotCount; i++)
        {
            m_SlotList[i].CheckVisibleSlot();
        }
    }

    public void DieHero(int iIndex)
    {
        if (m_iHeroCount < 1) return;
        m_iHeroCount--;
        int iSlotCount = m_SlotList.Count;

        for (int i = 0; i < iSlotCount; i++)
        {
            m_SlotList[i].DieHero(iIndex);
        }
    }

    public void ReleaseLock()
    {
        // 일단 1번 슬롯만 처리한다.
        m_SlotList[0].ReleaseLock();
    }
}
