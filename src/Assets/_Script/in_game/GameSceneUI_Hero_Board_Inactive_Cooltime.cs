/*
 * Hides this overlay, then has the hero board re-check every slot.
 */
using UnityEngine;

public class GameSceneUI_Hero_Board_Inactive_Cooltime : MonoBehaviour 
{
	public void Inactive()
	{
        gameObject.SetActive(false);
        GameScene._t.GetHeroBoard().CheckVisibleSlot();
	}
}
