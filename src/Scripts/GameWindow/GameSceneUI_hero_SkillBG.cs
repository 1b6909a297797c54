/*
 * Skill background: start nearly freezes the game at timeScale 0.001 while the Animator runs 1000
 * times faster to keep its normal pace, locks the screen and shows the sky effect. End brings back
 * the saved timeScale, unlocks and destroys the parent.
 */
using UnityEngine;

public class GameSceneUI_hero_SkillBG : MonoBehaviour {

	private Transform m_ThisTr;
	private float m_fTimeScale;

	void Start() {
		m_ThisTr = transform;
	}
	
	public void Start_Skill_BG() {
		m_fTimeScale = Time.timeScale;
		Time.timeScale = 0.001f;
		Animator anim = gameObject.GetComponent<Animator>();
		anim.speed = 1000f;
		GameScene._t.SetActiveScreenLock(true);
		GameScene._t.m_BG.UseSkill();
	}
	
	public void End_Skill_BG() {
		Time.timeScale = m_fTimeScale;
		Destroy( m_ThisTr.parent.gameObject );
		GameScene._t.SetActiveScreenLock(false);
		GameScene._t.m_BG.Endskill();
	}
}
