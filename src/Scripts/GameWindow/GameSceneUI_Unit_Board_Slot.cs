/*
 * Spawn button for one character on the unit board. Start loads the CSV data, level and price,
 * then either registers the slot with the board or locks it, depending on stage and tutorial mode.
 * A press or drag-over spawns the unit when the game is running, the slot is unlocked and not
 * held, the cooldown has passed, gold is enough and the worker cap isn't reached. In tutorial mode
 * each spawn is reported to the tutorial, which unlocks slots and starts them blinking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneUI_Unit_Board_Slot : MonoBehaviour {

	public int m_iOpenStage;
	public int m_iIndex;
	public GameObject m_SlotLock;
	public UILabel m_TextLevel;
	public UILabel m_TextPrice;
	public Character_Spawn m_Character_Spawn;
	public GameSceneUI_Unit_Board_Slot_Cooltime m_CoolTime;

	private CSV_CHAR_DATA m_CharCsvData;
	private UI2DSprite m_Sprite;
	private bool m_bPress;
	private float m_fPrevCreateTime;
	private bool m_bBlink;
	private float m_fDragTime;
	private int m_iNeedMoney;
	private int m_iLevel = 1;
	/// <summary>
	/// Smallest gap between repeated presses while the finger is dragged over the slot.
	/// </summary>
	private float m_fCheckTime = 0.02f;
	private string m_szSoundFileName = "effect_unit_click";

	void Start() {
		m_CharCsvData = CSV_Manager.Char_Data(m_iIndex);
		// Back-dates the last spawn by one build time so the cooldown check passes as soon as any
		// time has passed.
		m_fPrevCreateTime = Time.time - m_CharCsvData.fBuildTime;
		m_Sprite = gameObject.GetComponent<UI2DSprite>();
		if(m_iIndex != Data_Manager.m_iWorkerIndex) {
			m_iLevel = Manager.Get_Data_Manager().GetCharData(m_iIndex).iLevel;
			m_TextLevel.text = "LV." + m_iLevel.ToString();
		}
		
		m_iNeedMoney = m_CharCsvData.iNeedMoney;
		m_TextPrice.text = m_iNeedMoney.ToString();
		if(GameScene._t.IsTutorialMode()) {
			InitTutorialLock();
		} else {
			InitCheckLock();
		}
	}

	/// <summary>
	/// Outside the tutorial, a slot whose open stage is above the current stage stays locked and is
	/// never registered, so board broadcasts skip it.
	/// </summary>
	private void InitCheckLock() {
		if(m_iOpenStage > Manager.Get_Data_Manager().m_iStage.Get()) {
			m_SlotLock.SetActive(true);
		} else {
			GameScene._t.GetUnitBoard().AddUnitBoardSlot(this);
		}
	}

	/// <summary>
	/// In the tutorial every slot starts locked but registered, so the tutorial can later release
	/// and blink it by index.
	/// </summary>
	private void InitTutorialLock() {
		m_SlotLock.SetActive(true);
		GameScene._t.GetUnitBoard().AddUnitBoardSlot(this);
	}
	
	public void onPress() {
		Press();
		m_fDragTime = Time.time + m_fCheckTime;
	}

	/// <summary>
	/// Repeats a press at most once every m_fCheckTime; Press still refuses while m_bPress is set,
	/// which only drag-out or release clear.
	/// </summary>
	public void onDragOver() {
		if(m_fDragTime < Time.time) {
			Press();
			m_fDragTime = Time.time + m_fCheckTime;
		}
	}
	
	private void Press() {
		if(!Manager.Get_Data_Manager().m_bPlayGame) {
			return;
		}
		if(IsDisabledPress()) {
			CreateUnit();
			ActivePress();
		}
	}

	/// <summary>
	/// Returns true when a press is allowed: the slot is unlocked and not already held.
	/// </summary>
	private bool IsDisabledPress() {
		return !m_SlotLock.activeSelf && ! m_bPress;
	}

	public void onDragOut() {
		InactivePress();
	}

	public void onRelease() {
		InactivePress();
	}

	private void ActivePress() {
		m_bPress = true;
	}

	private void InactivePress() {
		m_bPress = false;
	}

	/// <summary>
	/// Checks run in order: game over, cooldown, gold, worker cap. Gold is spent only after all of
	/// them pass, and then every slot is refreshed because the gold total changed.
	/// </summary>
	public void CreateUnit() {
		float fCurTime = Time.time;
		int iCurGold = Manager.Get_Data_Manager().Gold;
		if(Manager.Get_Data_Manager().m_bGame_Over) {
			return;
		}
		if(!IsCoolTime(fCurTime)) {
			return;
		}
		if(!IsEnoughGold(iCurGold)) {
			return;
		}
		if(!CheckMaxWorker()) {
			return;
		}
		Manager.Get_Data_Manager().Gold = iCurGold - m_iNeedMoney;
		PlaySfx();
		PlayCoolTime( fCurTime );
		m_Character_Spawn.CharacterSpawn(m_iIndex, m_iLevel);
		GameScene._t.GetUI().CheckVisibleSlot();
		if(GameScene._t.IsTutorialMode()) {
			// Spawning from any blinking slot stops the blink on every slot.
			if(m_bBlink) {
				GameScene._t.GetUnitBoard().AllStopAnimationBlink();
			}
			if(m_iIndex == Data_Manager.m_iWorkerIndex) {
				GameScene._t.GetTutorial().AddWoker();
			} else {
				GameScene._t.GetTutorial().CreateBattleUnit();
			}
		}
	}

	private bool CheckMaxWorker() {
		if(m_iIndex == Data_Manager.m_iWorkerIndex && m_Character_Spawn.IsFullWorker()) {
			return false;
		}
		return true;
	}
	
	private bool IsCoolTime(float fCurTime) {
		return m_fPrevCreateTime + m_CharCsvData.fBuildTime < fCurTime;
	}
	
	private bool IsEnoughGold(int iCurGold) {
		return iCurGold >= m_iNeedMoney;
	}
	
	private void PlayCoolTime(float fCurTime) {
		m_CoolTime.PlayAnimation(m_CharCsvData.fBuildTime);
		m_fPrevCreateTime = fCurTime;
	}

	private void PlaySfx() {
		Manager.Get_Audio_Manager().Play_SFX(m_szSoundFileName);
	}

	/// <summary>
	/// A full worker slot turns grey and shows "MAX". Otherwise the worker price becomes
	/// 10·2^(count−1), e.g. 1→10, 3→40, 7→640; 8 or more workers give 10 and 0 gives 5. Other slots
	/// only grey out when gold is short.
	/// </summary>
	public void CheckVisibleSlot() {
		if(m_iIndex == Data_Manager.m_iWorkerIndex) {
			if(m_Character_Spawn.IsFullWorker()) {
				m_Sprite.color = Color.gray;
				m_TextPrice.text = "MAX";
			} else {
				EnableSpriteColor(IsEnoughGold(Manager.Get_Data_Manager().Gold));
				if(m_Character_Spawn.m_iWorkerCount >= 8) {
					m_iNeedMoney = 10;
				} else {
					m_iNeedMoney = (int)(Mathf.Pow(2,m_Character_Spawn.m_iWorkerCount-1) * 10);
				}
				m_TextPrice.text = m_iNeedMoney.ToString();
			}
		} else {
			EnableSpriteColor(IsEnoughGold(Manager.Get_Data_Manager().Gold));
		}
	}

	private void EnableSpriteColor(bool bSet) {
		if(bSet) {
			m_Sprite.color = Color.white;
		} else {
			m_Sprite.color = Color.gray;
		}
	}

	public void BuildingUpgrade() {
		// Raises the spawner's worker cap by 3 and refreshes, so a slot showing "MAX" can open
		// again.
		m_Character_Spawn.m_iMaxWorkerCount += 3;
		CheckVisibleSlot();
	}
	
	public void ReleaseLock() {
		m_SlotLock.SetActive(false);
	}

	public void StartAnimationBlink() {
		m_bBlink = true;
		StartCoroutine("AnimationBlink");
	}

	/// <summary>
	/// Every 0.5 s of scaled time this toggles the texts and the sprite fill, starting with hidden.
	/// When m_bBlink is cleared it ends and leaves everything shown.
	/// </summary>
	private IEnumerator AnimationBlink() {
		UI2DSprite spr = GetComponent<UI2DSprite>();
		bool bActive = false;
		while(m_bBlink) {
			yield return new WaitForSeconds(0.5f);
			m_TextLevel.enabled = bActive;
			m_TextPrice.enabled = bActive;
			if(bActive) {
				spr.fillAmount = 1f;
			} else {
				spr.fillAmount = 0f;
			}
			bActive = !bActive;
		}
		m_TextLevel.enabled = true;
		m_TextPrice.enabled = true;
		spr.fillAmount = 1f;
	}

	/// <summary>
	/// Restores the visuals at once, because the coroutine may still be waiting out its delay.
	/// </summary>
	public void StopAnimationBlink() {
		m_bBlink = false;
		m_TextLevel.enabled = true;
		m_TextPrice.enabled = true;
		GetComponent<UI2DSprite>().fillAmount = 1f;
	}
}
