/*
 * Plays the boss music and scrolls the credits upward by m_ScrollY after each 0.01 second wait
 * until their local y passes m_LastY, then loads the Main scene. m_Collider is switched on after
 * one second and off when scrolling ends or when ClickSkip loads Main early.
 */
using UnityEngine;
using System.Collections;

public class CreditScene : MonoBehaviour
{
	public GameObject m_CreditContent;
	public GameObject m_Collider;
	public float m_LastY;
	Transform m_CreditContentTr;
	float m_ScrollY = 1f;
	
	void Start ()
	{
		Manager.Get_Audio_Manager ().Play_BGM ("bgm_boss");
		
		m_CreditContentTr = m_CreditContent.transform;
		StartCoroutine (PlayScroll ());
		StartCoroutine (ActiveCollider ());
	}
	
	IEnumerator PlayScroll ()
	{
		while(true) {
			// The wait cannot end sooner than the next frame, so the scroll speed depends on frame
			// rate.
			yield return new WaitForSeconds (0.01f);
			m_CreditContentTr.localPosition = new Vector3 (m_CreditContentTr.localPosition.x, m_CreditContentTr.localPosition.y + m_ScrollY, m_CreditContentTr.localPosition.z);
			
			if (m_CreditContentTr.localPosition.y > m_LastY) {
				m_Collider.SetActive (false);
				break;
			}
		}
		
		Manager.Get_Scene_Manager ().ChangeScene ("Main");
		yield return null;
	}
	
	IEnumerator ActiveCollider ()
	{
		yield return new WaitForSeconds (1f);
		m_Collider.SetActive (true);
		yield return null;
	}
	
	public void ClickSkip ()
	{
		m_Collider.SetActive (false);
		Manager.Get_Scene_Manager ().ChangeScene ("Main");
	}
}
