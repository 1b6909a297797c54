/*
 * Restarts the Building_Damage animation from its first frame each time SetHp gets hit points
 * above zero; zero or less plays nothing.
 */
using UnityEngine;

public class Building_Animator : MonoBehaviour
{
	Animator m_pAnimator;

// Method _______________________________________________________________________________________ //

	void Start ()
	{
		m_pAnimator = GetComponent<Animator> ();
	}

	public void SetHp(int iNowHp) {
		if (iNowHp > 0) {
			m_pAnimator.Play ("Building_Damage", -1, 0);	
		}
	}
}
