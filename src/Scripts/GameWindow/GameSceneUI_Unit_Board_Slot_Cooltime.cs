/*
 * Cooldown bar: PlayAnimation fills the bar, and Update lowers its y scale by 0.02 every
 * coolTime/50 seconds so it empties over the cooldown. Once the end time passes it is forced to 0
 * and stops.
 */
using UnityEngine;

public class GameSceneUI_Unit_Board_Slot_Cooltime : MonoBehaviour {

	private const float m_fLoopCount = 50f;
	private const float m_fChangeValue = 0.02f;
	private UI2DSprite m_Sprite;
	private float m_fUpdateTime;
	private float m_fWaitTime;
	private float m_fEndTime;
	private bool m_bPlay;
	private Transform m_SpriteTr;

	void Awake() {
		m_Sprite = GetComponent<UI2DSprite>();
		m_SpriteTr = m_Sprite.transform;
		m_SpriteTr.localScale = new Vector3(1f,0f,1f);
	}

	public void PlayAnimation(float fCoolTime) {
		m_fEndTime = Time.time + fCoolTime;
		m_fUpdateTime = Time.time;
		m_fWaitTime = fCoolTime / m_fLoopCount;
		m_SpriteTr.localScale = new Vector3(1f,1f,1f);
		m_bPlay = true;
	}

	void Update() {
		if(m_bPlay) {
			// At most one step is applied per frame, so slow frames can leave the bar above zero;
			// the end-time check below then forces it to 0.
			if(Time.time > m_fUpdateTime) {
				float fScaleY = m_SpriteTr.localScale.y - m_fChangeValue;
				// Values below one step snap to 0 instead of going negative.
				if(fScaleY < m_fChangeValue) {
					fScaleY = 0f;
				}
				m_SpriteTr.localScale = new Vector3(1f,fScaleY,1f);
				m_fUpdateTime += m_fWaitTime;
			}
			if(m_fEndTime < Time.time) {
				m_SpriteTr.localScale = new Vector3(1f,0f,1f);
				m_bPlay = false;
			}
		}
	}
}
