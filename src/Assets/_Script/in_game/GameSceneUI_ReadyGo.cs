/*
 * Marks play as started, starts the game scene, then hides this object.
 */
using UnityEngine;

public class GameSceneUI_ReadyGo : MonoBehaviour 
{
    public GameScene p_GameScene;
    
    public void InActive()
	{
        Manager.Get_Data_Manager().m_bPlayGame = true;
        p_GameScene.GameStart();
        gameObject.SetActive(false);
    }
}
