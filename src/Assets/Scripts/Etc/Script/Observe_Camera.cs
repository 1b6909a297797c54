/*
 * Hides the upgrade button when a press on this object is released.
 */
using UnityEngine;

public class Observe_Camera : MonoBehaviour
{
	// Public Field
	public GameObject m_UpgradeButton;

	public void OnPress( bool isPressed )
	{
		if( !isPressed )
			m_UpgradeButton.SetActive( false );
	}
}
