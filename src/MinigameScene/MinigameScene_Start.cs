/*
 * Starts the minigame through m_MinigameScene, then deactivates this object.
 */
using UnityEngine;

public class MinigameScene_Start : MonoBehaviour {
    public  MinigameScene   m_MinigameScene;

    public  void    End_Anim()
    {
        m_MinigameScene.PlayGame();
        gameObject.SetActive(false);
    }
}
