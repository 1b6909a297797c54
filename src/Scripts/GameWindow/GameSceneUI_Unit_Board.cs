/*
 * Registry of unit-board slots. Slots add themselves from their own Start, and the board either
 * broadcasts to every registered slot or finds one slot by its character index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneUI_Unit_Board : MonoBehaviour {

	private List<GameSceneUI_Unit_Board_Slot> m_pUnitBoardSlotList = new List<GameSceneUI_Unit_Board_Slot>();
	
	public void AddUnitBoardSlot( GameSceneUI_Unit_Board_Slot Slot ) {
		// Null slots are ignored, so every list entry can be called without a null check.
		if( Slot == null ) {
			return;
		}
		m_pUnitBoardSlotList.Add( Slot );
	}

	public void CheckVisibleSlot() {
		for( int i = 0, nCount = m_pUnitBoardSlotList.Count; i < nCount; i++ ) {
			m_pUnitBoardSlotList[i].CheckVisibleSlot();	
		}
	}

	public void BuildingUpgrade() {
		// Acts only on the slot registered first, so registration order decides which slot gets
		// the upgrade.
		m_pUnitBoardSlotList[0].BuildingUpgrade();
	}

	public void ReleaseLock(int iUnitIndex) {
		GameSceneUI_Unit_Board_Slot Slot = GetSlot(iUnitIndex);
		if( Slot != null ) {
			Slot.ReleaseLock();
		}
	}

	public void StartAnimationBlink(int iUnitIndex) {
		GameSceneUI_Unit_Board_Slot Slot = GetSlot(iUnitIndex);
		if( Slot != null ) {
			Slot.StartAnimationBlink();
		}
	}
	
	public void AllStopAnimationBlink() {
		for( int i = 0, nCount = m_pUnitBoardSlotList.Count; i < nCount; i++ ) {
			m_pUnitBoardSlotList[i].StopAnimationBlink();	
		}
	}

	/// <summary>
	/// Linear search that returns the first slot with a matching index, or null. Callers skip null,
	/// so unregistered or locked-out indexes are ignored.
	/// </summary>
	private GameSceneUI_Unit_Board_Slot GetSlot(int iUnitIndex) {
		for( int i = 0, nCount = m_pUnitBoardSlotList.Count; i < nCount; i++ ) {
			if(m_pUnitBoardSlotList[i].m_iIndex == iUnitIndex) {
				return m_pUnitBoardSlotList[i];
			}
		}
		return null;
	}
}
