/*
 * Speed toggle button: each click raises Time.timeScale by one up to an unlocked maximum, then
 * wraps back to 1 and shows the speed as "X" plus the number. Pause and Resume stop time and bring
 * back the chosen speed.
 */
using UnityEngine;

public class GameSceneUI_Speed : MonoBehaviour {
	
	public UILabel m_TextSpeed;
	private IntEncrypt m_iMaxTimeScale;
	private IntEncrypt m_iTimeScale;

	void Start() {
		m_TextSpeed.text = "X" + ((int)Time.timeScale).ToString();
		m_iMaxTimeScale = new IntEncrypt(1,"MaxTimeScale",false);
		m_iTimeScale = new IntEncrypt((int)Time.timeScale,"TimeScale",false);
		InitMaxTimeScale();
	}

	/// <summary>
	/// Owning the speed-2 item raises the cap to 2, and owning speed-3 as well raises it to 3.
	/// Without speed-2 the button is hidden even if speed-3 is owned.
	/// </summary>
	private void InitMaxTimeScale() {
		if(Manager.Get_Data_Manager().GetCharData(Data_Manager.m_iSpeed2Index).iCount > 0) {
			m_iMaxTimeScale.Set(2);
			if(Manager.Get_Data_Manager().GetCharData(Data_Manager.m_iSpeed3Index).iCount > 0) {
				m_iMaxTimeScale.Set(3);
			}
		} else {
			gameObject.SetActive(false);
		}
	}

	public void onClick() {
		// Wraps around: with a cap of 3 the sequence is 1→2→3→1.
		m_iTimeScale.Set( m_iTimeScale.Get() + 1 );
		if(m_iMaxTimeScale.Get() < m_iTimeScale.Get()) {
			m_iTimeScale.Set(1);
		}
		Time.timeScale = m_iTimeScale.Get();
		m_TextSpeed.text = "X" + m_iTimeScale.Get().ToString();
	}

	public void Pause() {
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Restores the chosen speed rather than 1.
	/// </summary>
	public void Resume() {
		Time.timeScale = m_iTimeScale.Get();
	}
}
