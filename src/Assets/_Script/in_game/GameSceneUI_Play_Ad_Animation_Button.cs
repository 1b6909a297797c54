/*
 * Hides this button before starting the ad animation through CommonModule.
 */
using UnityEngine;

public class GameSceneUI_Play_Ad_Animation_Button : MonoBehaviour 
{
	public void ClickPlayAdAnimation()
	{
		this.gameObject.SetActive(false);
		CommonModule.GameScene_Play_Ad_Ani();
	}

}
