/*
 * Shows a loading tip picked by stage, and exposes hooks that call into the game scene for data
 * loading, the hero-select check and the ready-go start.
 */
using UnityEngine;

public class GameSceneUI_Tip : MonoBehaviour {
	
	public GameScene m_GameScene;
	public UILabel m_Tip_Text;
	
	void Start() {
		int iPlayStage = Manager.Get_Data_Manager().m_iPlayStage;
		int iTipID = 32010;
		if(iPlayStage <= 11) {
			/**
			 * 튜토리얼 TIP 32000~  (32000+현재스테이지*10)
			 * 그 이후 TIP 32120~ ( Random.Range(3212,3230)*10 ) 
			 */
			iTipID = 32000 + (iPlayStage * 10);
		} else {
			// The int overload of Random.Range excludes the max, so ids run from 32120 to 32290 in
			// steps of 10.
			iTipID = UnityEngine.Random.Range(3212,3230) * 10;
		}
		m_Tip_Text.text = Manager.Get_String_Index(iTipID);
	}

	public void DataLoading() {
		GameScene_Data.Loading();
	}

	public void SelectWindowCheck() {
		m_GameScene.HeroSelectCheck();	
	}

	public void ReadyGoCheck() {
		// Hides the tip once the ready-go has been started.
		m_GameScene.ReadyGo();
		gameObject.SetActive(false);
	}
}
