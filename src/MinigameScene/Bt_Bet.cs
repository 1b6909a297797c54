/*
 * Hides this bet button on Start when the minigame reports a total reward of zero.
 */
using UnityEngine;

public class Bt_Bet : MonoBehaviour {
    public  MinigameScene   m_MinigameScene;

	// Use this for initialization
	void Start () {
        if (m_MinigameScene.GetTotalReward() == 0)
        {
            gameObject.SetActive(false);
        }
	}
}
