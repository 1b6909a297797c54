using UnityEngine;

public class OpeningScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Lobby music starts as soon as this scene object starts.
        Manager.Get_Audio_Manager().Play_BGM("bgm_lobby");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void MoveToGame()
    {
        Manager.Get_Scene_Manager().ChangeScene("Game");
    }

    
}
