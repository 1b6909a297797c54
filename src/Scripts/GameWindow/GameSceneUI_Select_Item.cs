/*
 * A pre-game item slot that works as a pair with a partner ("radio") slot. Start caches this
 * slot's button and the partner's components, then sets the slot's look from how many of the item
 * the player owns. Clicking selects or deselects the item in the game scene's item buff and in the
 * data manager's selection list, and it adjusts the partner slot at the same time.
 */
using UnityEngine;

public class GameSceneUI_Select_Item : MonoBehaviour {

	/// <summary>
	/// Key for this item, both into the character data (owned count) and into the item selection
	/// list.
	/// </summary>
	public int m_iIndex;
	public GameObject m_Count;
	public GameObject m_Check;
	private Jalteren_UIButton m_SlotButton;

	/// <summary>
	/// Partner slot; Start reads its button and its GameSceneUI_Select_Item component, and its
	/// m_iIndex is the one passed when the partner is checked or unchecked.
	/// </summary>
	public GameObject m_RadioSlot;
	public GameObject m_RadioCheck;
	public GameObject m_ItemBuff;
	public UISprite m_ItemBuffSprite;

	private Jalteren_UIButton m_RadioSlotButton;
	private GameSceneUI_Select_Item m_RadioSlotSelectItem;

	void Start() {
		m_RadioSlotButton = m_RadioSlot.GetComponent<Jalteren_UIButton>();
		m_RadioSlotSelectItem = m_RadioSlot.GetComponent<GameSceneUI_Select_Item>();
		m_SlotButton = gameObject.GetComponent<Jalteren_UIButton>();
		InitEnable();
	}

	/// <summary>
	/// Owned count of zero or less disables the button, greys the slot and turns the count label
	/// red; otherwise the label shows the count, e.g. 3 gives "3".
	/// </summary>
	private void InitEnable() {
		int iCount = Manager.Get_Data_Manager().GetCharData(m_iIndex).m_iCount.Get();
		m_SlotButton.enabled = iCount > 0 ? true : false;

		if(!m_SlotButton.isEnabled) {
			m_SlotButton.defaultColor = Color.gray;
			m_Count.GetComponent<UILabel>().color = Color.red;
		} else {
			m_Count.GetComponent<UILabel>().text = iCount.ToString();
		}
	}

	/// <summary>
	/// The visible check mark is the selection state. Deselecting releases this slot and turns the
	/// partner white again. Selecting checks this slot and unchecks and greys the partner.
	/// </summary>
	public void onClick() {
		if(m_Check.activeSelf) {
			GameScene._t.GetItemBuff().SelectItem(m_iIndex,m_ItemBuff,false);
			SetUncheckAndActive(m_Check,m_SlotButton,m_iIndex);
			SetUncheckAndActive(m_RadioCheck, m_RadioSlotButton, m_RadioSlotSelectItem.m_iIndex);
		} else {
			GameScene._t.GetItemBuff().SelectItem(m_iIndex,m_ItemBuff,true);
			SetCheckAndActive(m_Check,m_SlotButton,m_iIndex);
			SetUncheckAndInActive(m_RadioCheck, m_RadioSlotButton, m_RadioSlotSelectItem.m_iIndex);
		}
	}

	/// <summary>
	/// Each of these helpers does nothing when the given button is disabled, so a slot with no
	/// items never touches the selection list.
	/// </summary>
	public void SetUncheckAndActive(GameObject Check,Jalteren_UIButton Button,int iIndex) {
		if(Button.isEnabled) {
			Check.SetActive(false);
			Button.defaultColor = Color.white;
			Manager.Get_Data_Manager().DelItemSelect(iIndex);
		}
	}

	public void SetCheckAndActive(GameObject Check,Jalteren_UIButton Button,int iIndex) {
		if(Button.isEnabled) {
			Check.SetActive(true);
			Button.defaultColor = Color.white;
			Manager.Get_Data_Manager().AddItemSelect(m_iIndex);
		}
	}

	public void SetUncheckAndInActive(GameObject Check, Jalteren_UIButton Button,int iIndex) {
		if(Button.isEnabled) {
			Check.SetActive(false);
			Button.defaultColor = Color.gray;
			Manager.Get_Data_Manager().DelItemSelect(iIndex);
		}
	}
}
