/*
 * Runs one battle from setup to result. Awake reads the stage number from the data manager and
 * derives the chapter, the tutorial flag and the boss flag from it. GameStart starts the music,
 * the worker, and either the tutorial or the enemy waves, and Update counts play time until
 * Game_Over. Game_Over works out the diamonds and stage progress from that play time, and a win or
 * lose coroutine then plays the ending and turns the camera collider back on, which lets
 * ChangeSceneByGameOver leave the scene. Other scripts reach the scene through the static _t and
 * the UI getters.
 */
using UnityEngine;
using System.Collections;
using TouchScript.Gestures; using System;
using System.Collections.Generic;

public class GameScene : MonoBehaviour
{
	/// <summary>
	/// Horizontal camera bound in local units: ForceCameraMove clamps to plus or minus this value,
	/// a win slides the camera to plus it, and a loss to minus it.
	/// </summary>
	public const float m_fLimitCameraPos = 1136f;

	/// <summary>
	/// Set in Awake; the UI scripts read it in their Start, which Unity runs after every Awake in
	/// the scene.
	/// </summary>
	public static GameScene _t;

	public GameObject m_Camera;
	public Shake_Field m_Shake_Field;
	public Sliding_Camera m_Sliding_Camera;
	public GameScene_BG m_BG;
	public GameObject m_Field;
	public GameObject Tip_Window;
	public GameObject Select_Window;
	public GameObject Option_Window;
	public GameObject Ready_Go;
	public GameObject Hero_Board;
	public GameObject Hero_Select;
	public GameObject Danger;
	public GameObject Warning;
	public GameObject Result_Victory;
	public GameObject Result_Defeat;
	public GameObject Screen_Lock;
	public GameObject Building_Guage;
	public GameSceneUI_Result_Reward_Etc Result_Reward_Etc;
	public GameSceneUI_Buiding UI_Building;
	public BoxCollider2D Option_Button_Collider;
	public GameObject UserBuilding;
	public GameObject EnemyBuilding;
	public Damage_Text m_Damage_Text;
	public Character_Spawn m_Character_User;
	public Character_Spawn m_Character_Enemy;
	public Enemy_Wave m_Enemy_Wave;
	public Character_Ghost m_Character_Ghost;
	public Character_Projectile m_Character_Projectile;
	public Field_Effect m_Field_Effect;
	public GameSceneUI m_pGameSceneUI;
	public GameSceneUI_Mini_Map m_pGameSceneUI_Mini_Map;
	public GameSceneUI_Guage_Board m_GameSceneUI_Guage_Board;
	public Free_Popup m_Free_Popup;

	private BoxCollider2D m_Collider_Camera;
	/// <summary>
	/// Seconds of battle, counted only while playing and not over; stars, diamond rewards and the
	/// result board time all come from it.
	/// </summary>
	private float m_fPlayTime;
	public bool m_bVictory;
	private bool m_bTutorial;
	private bool m_bBossMode;
	private int m_iResultDiamond;
	private Transform m_CameraTr;
	private int m_iChapter;
	private TapjoyHelper tapjoyHelper;

	void Awake()
	{
        Debug.Log("Awake()");
		_t = this;

		m_CameraTr = m_Camera.transform;

		m_Free_Popup.GetComponent<Free_Popup>().SetString(Manager.Get_String_Index(41010), Manager.Get_String_Index(41030));

		Manager.Get_Data_Manager().InitGameSceneData();
        // Ten stages per chapter: stage 10 gives 9 / 10 + 1 = 1, and stage 11 gives 10 / 10 + 1 =
        // 2.
        m_iChapter = (Manager.Get_Data_Manager().m_iPlayStage - 1) / 10 + 1;

		// The tutorial runs only on stage 1 while the tutorial flag is still 0; a tutorial win
		// sets the flag to 1 in Game_Over.
		if(Manager.Get_Data_Manager().m_bTutoial.Get() == 0)
		{
			if(Manager.Get_Data_Manager().m_iPlayStage == 1)
			{
				Debug.Log("   tutorial true");
				m_bTutorial = true;
			}
		}

		// Every tenth stage is a boss stage. Its enemy building is destroyed here, so
		// EnemyBuilding stays null and AnimationWin skips the building destruction.
		if(Manager.Get_Data_Manager().m_iPlayStage % 10 == 0)
		{
			m_bBossMode = true;
		}
		if(m_bBossMode)
		{
			Destroy(EnemyBuilding);
			EnemyBuilding = null;
		}
}

	void Start ()
	{
		// This collider also gates leaving the scene: Game_Over turns it off, and the result
		// coroutines or CloseFreePopup turn it back on.
		m_Collider_Camera = m_Camera.GetComponent<BoxCollider2D>();

		if(IsBossMode())
		{
			GetUnitBoard().enabled = false;
			GetUIHeroVSBoss().SetActive(true);
		}

		Manager.Get_Audio_Manager().Stop_BGM();

		if( Manager.Get_Data_Manager().IsOpenInGameSelect())
			Hero_Select.SetActive(true);

		this.tapjoyHelper = TapjoyHelper.Instance;
	}

	void Update()
	{
		// Time.deltaTime is scaled time, so any change to Time.timeScale changes how fast play
		// time grows.
		if(Manager.Get_Data_Manager().m_bPlayGame && !Manager.Get_Data_Manager().m_bGame_Over)
			m_fPlayTime += Time.deltaTime;

		// Escape toggles the option window only during play and is ignored after game over.
		if(Input.GetKeyDown(KeyCode.Escape)) 
        {
			if(Manager.Get_Data_Manager().m_bPlayGame && !Manager.Get_Data_Manager().m_bGame_Over)
			{
				if(Option_Window.activeSelf == false)
				{
					OpenOption();
				}
				else
				{
					CloseOption();
				}
			}
		}
	}

	void OnApplicationFocus(bool focus)
	{
		// Regaining focus during play opens the option window, which also pauses the game speed.
		if(Manager.Get_Data_Manager().m_bPlayGame && !Manager.Get_Data_Manager().m_bGame_Over && focus)
		{
			if(Option_Window.activeSelf == false)
			{
				OpenOption();
			}
		}
	}
	
	public void ChangeSceneByGameOver()
	{
		// Acts only after game over and once the camera collider is on again. A win on stage 100
		// goes to Ending, and anything else goes to Shop.
		if(Manager.Get_Data_Manager().m_bGame_Over && m_Collider_Camera.enabled == true)
		{
			if(Manager.Get_Data_Manager().m_iPlayStage == 100 && m_bVictory == true)
			{
				Manager.Get_Scene_Manager().ChangeScene("Ending");
			}
			else
			{
				Manager.Get_Scene_Manager().ChangeScene("Shop");
			}
		}
	}	

	public void HeroSelectCheck()
	{
	}

	public void CloseSelect()
	{
		// On boss stages at least one hero must be chosen; otherwise warning 35080 shows and the
		// window stays open.
		if (IsBossMode())
		{
			if (IsSelectHero() == false)
			{
				Manager.PopUpWarning(GetUI(), 35080);
				return;
			}
		}

		GetItemBuff().UseItem();
		Select_Window.SetActive(false);
		ReadyGo();
	}

	private bool IsSelectHero()
	{
		// Checks the three hero slots; any index above 0 counts as a chosen hero.
		for (int i = 0; i < 3; ++i)
		{
			int iHeroIndex = Manager.Get_Data_Manager().GetHeroSelect(i);

			if (iHeroIndex > 0)
			{
				return true;
			}
		}

		return false;
	}

	public void ReadyGo()
	{
		if(!Hero_Select.activeInHierarchy)	// if select window is on, startgame after being set hero
		{
			if (IsBossMode())
			{
				GetUIHeroVSBoss().GetComponent<Animator>().Play("HeroVSBoss");
				// Started by name, so the coroutine method must keep exactly this name. The 2
				// second wait lets the hero-versus-boss animation run before the ready animation.
				StartCoroutine("ReadyGoCoroutine");
			}
			else
			{
				PlayReadyGo();
			}
		}
	}

	private IEnumerator ReadyGoCoroutine()
	{
		yield return new WaitForSeconds(2.0f);

		PlayReadyGo();
	}

	private void PlayReadyGo()
	{
		// Enabling the animator starts the ready animation, and recording starts at the same time;
		// MoveToShop or the result coroutines end it.
		Ready_Go.GetComponent<Animator>().enabled = true;
		CommonModule.Start_Recording();
	}
	
	public void GameStart()
	{
		if (IsBossMode())
		{
			Manager.Get_Audio_Manager().Play_BGM("bgm_boss");
		}
		else
		{
			// Cycles five battle tracks, changing every ten stages: stage 25 gives 2 % 5 + 1 = 3,
			// so bgm_battle3 plays, and stage 51 gives 1.
			int iBGMNumber = (Manager.Get_Data_Manager().m_iPlayStage / 10) % 5 + 1;
			Manager.Get_Audio_Manager().Play_BGM("bgm_battle" + iBGMNumber);

			CreateWorker();
		}

		// In tutorial mode the tutorial replaces the enemy waves, which are not started here.
		if(IsTutorialMode() == true)
		{
			GetTutorial().transform.gameObject.SetActive(true);
			GetTutorial().StartTutorial();
		}
		else
		{
			m_Enemy_Wave.Start_Enemy_Wave();
		}

		GetHeroBoard().CheckGameStart();
		GetHeroBoard().CheckVisibleSlot();
	}

	public bool IsBossMode()
	{
		return m_bBossMode;
	}

	public bool IsTutorialMode()
	{
		return m_bTutorial;
	}

	private void CreateWorker()
	{
		m_Character_User.CharacterSpawn(Data_Manager.m_iWorkerIndex, 1);

		// After spawning the worker, its iNeedMoney price is subtracted from the battle gold.
		CSV_CHAR_DATA characSV = CSV_Manager.Char_Data(Data_Manager.m_iWorkerIndex);

		Manager.Get_Data_Manager().Gold -= characSV.iNeedMoney;
	}

	public void OpenOption()
	{
		Option_Window.SetActive(true);
		GetUI().m_pSpeed.Pause();
	}

	public void CloseOption()
	{
		GetUI().m_pSpeed.Resume();
		Option_Window.SetActive(false);
	}

	/// <summary>
	/// Resets time scale to 1 before changing scene; the tutorial returns to Main instead of Shop.
	/// </summary>
	public void MoveToShop()
	{
		Time.timeScale = 1.0f;

		if(IsTutorialMode())
			Manager.Get_Scene_Manager().ChangeScene("Main");
		else
			Manager.Get_Scene_Manager().ChangeScene("Shop");
		CommonModule.End_Recording();
	}

	public GameSceneUI_Unit_Board GetUnitBoard()
	{
		return GetUI().m_pUnitBoard;
	}

	public GameSceneUI_Hero_Board GetHeroBoard()
	{
		return GetUI().m_pHeroBoard;
	}

	public GameObject GetUIHeroVSBoss()
	{
		return GetUI().m_pUIHeroVSBoss;
	}

	public GameSceneUI_Item_Buff GetItemBuff()
	{
		return GetUI().m_pItemBuff;
	}

	public GameSceneUI_Tutorial GetTutorial()
	{
        return GetUI().m_pTutorial;
	}

	public GameSceneUI_Boss_Count GetBossCount()
	{
		return GetUI().m_pBossCount;
	}

	public GameSceneUI GetUI()
	{
        return m_pGameSceneUI;
	}

	/// <summary>
	/// Locks out the camera, mini map, hero board, gauge, upgrade and option input, and sets the
	/// game-over flag, which stops the play-time count and Escape handling. It then stops the waves
	/// and pays the diamonds.
	/// </summary>
	public void Game_Over(bool bVictory)
	{
		m_bVictory = bVictory;
		Time.timeScale = 1.0f;
		m_Collider_Camera.enabled = false;
		m_pGameSceneUI_Mini_Map.GetComponent<BoxCollider2D>().enabled = false;
		GetHeroBoard().CheckBox2DEnable(false);
		Building_Guage.SetActive(false);

		UI_Building.m_UpgradeButton.SetActive(false);
		Option_Button_Collider.enabled = false;

		Manager.Get_Data_Manager().m_bGame_Over = true;
		m_Enemy_Wave.enabled = false;

		// CalcResult, AddMinigamePoint and ModifyStarCountByWin all read the stored star count to
		// detect a first clear. The reward and the points must therefore be computed before
		// ModifyStarCountByWin raises that count.
		m_iResultDiamond = CalcResult(bVictory);
		Manager.Get_Data_Manager().Diamond += m_iResultDiamond;

		if( bVictory)
		{
			AddMinigamePoint();
			ModifyStageInfoByWin();
			ModifyStarCountByWin();

			// A tutorial win sets the tutorial flag, unlocks the reward hero, and selects it if no
			// hero is selected yet.
			if (IsTutorialMode())
			{
				Manager.Get_Data_Manager().m_bTutoial.Set(1);
				CharDataNode theHero = Manager.Get_Data_Manager().GetCharData(Data_Manager.m_iTutorialRewardHeroIndex);
				theHero.bPlayable = true;
				
				if(Manager.Get_Data_Manager().IsHeroSelect() == false)
					Manager.Get_Data_Manager().AddHeroSelect (Data_Manager.m_iTutorialRewardHeroIndex);
			}

			StartCoroutine("AnimationWin");
		}
		else
		{
			StartCoroutine("AnimationLose");
		}
	}

	private void AddMinigamePoint()
	{
		int iMinigamePoint = Manager.Get_Data_Manager().MinigamePoint;
		int iStageIndex = Manager.Get_Data_Manager().m_iPlayStage;
		// Stage N's stars are stored at index N - 1.
		int iPrevStarCount = Manager.Get_Data_Manager().m_iStarCount[iStageIndex-1].Get();

		// A first clear earns 10 points per star and a replay earns 5, so a 3-star first clear
		// adds 30 and a 2-star replay adds 10.
		if(iPrevStarCount == 0)	// first clear
		{
			iMinigamePoint += CalcStar()*10;
		}
		else
		{
			iMinigamePoint += CalcStar()*5;
		}

		Manager.Get_Data_Manager().MinigamePoint = iMinigamePoint;
	}

	private void ModifyStageInfoByWin()
	{
		int stageIndex = Manager.Get_Data_Manager().m_iPlayStage;
		int NewStage = Manager.Get_Data_Manager().m_iStage.Get();
		
		// Only clearing the furthest unlocked stage unlocks the next one; replays change nothing.
		if(stageIndex == NewStage)
		{
			Manager.Get_Data_Manager().m_iStage.Set(stageIndex + 1);
		}
	}

	private void ModifyStarCountByWin()
	{
		int stageIndex = Manager.Get_Data_Manager().m_iPlayStage;
		int iPrevStarCount = Manager.Get_Data_Manager().m_iStarCount[stageIndex-1].Get();
		int iCurStarCount = CalcStar();

		// Every clear is reported with its stars, but the stored count changes only when the new
		// result beats the previous best.
		CommonModule.Clear_Stage(stageIndex, iCurStarCount);

		if(iCurStarCount > iPrevStarCount)
		{
			Manager.Get_Data_Manager().m_iStarCount[stageIndex-1].Set(iCurStarCount);
		}
	}

	/// <summary>
	/// Win sequence, with steps 2 seconds apart: the camera slides to the enemy side, the enemy
	/// building is destroyed if it exists, the characters celebrate, the result board plays Star_N,
	/// recording ends, and the reward buttons appear.
	/// </summary>
	IEnumerator AnimationWin()
	{
		int numstage = Manager.Get_Data_Manager().m_iPlayStage;
		Debug.Log("DEV clear stage(" + numstage + ")");

		if(numstage == 3)
		{
			this.tapjoyHelper.engagedActionComplete();
		}

		if(EnemyBuilding)
		{
			AnimationSlidingMap(m_fLimitCameraPos);
			yield return new WaitForSeconds(2.0f);
			
			Transform enemyTr = EnemyBuilding.transform;
			// The effect is placed 0.4 to the right of and 0.5 above the enemy building.
			AnimationGameOverBuilding(EnemyBuilding, new Vector3(enemyTr.position.x + 0.4f, enemyTr.position.y + 0.5f, enemyTr.position.z));
		}

		AnimationGameOverCharacter(true);
		yield return new WaitForSeconds(2.0f);
		
		AnimationGameOverResultBoard(Result_Victory, true);
		Result_Victory.GetComponentInChildren<Animator>().Play("Star_" + CalcStar());
		yield return new WaitForSeconds(2.0f);
		
		CommonModule.End_Recording();
		yield return new WaitForSeconds(0.2f);
		Result_Reward_Etc.SetActiveBt(true);

        // At most one popup or placement is shown. The free popup comes first, then stages
        // divisible by 3, then by 5, so stage 15 shows only the 3X content.
        if (IsFreePopup())
        {
            Debug.Log("popup defeat Boss");

            string filepath = Application.streamingAssetsPath + "/screenshot.png";
            Application.CaptureScreenshot("screenshot.png");
            m_Free_Popup.gameObject.SetActive(true);
        }
        else if (numstage % 3 == 0)
        {
            Debug.Log("DEV in");

            TapjoyHelper.place_stage3X_clear.ShowContent();
        }
        else if (numstage % 5 == 0)
        {
            Debug.Log("DEV in");

            TapjoyHelper.place_stage5X_clear.ShowContent();
        }

	    // While the free popup is open the collider stays off and the scene cannot be left;
	    // CloseFreePopup turns it on instead.
	    if (m_Free_Popup.gameObject.activeSelf == false )
	    	m_Collider_Camera.enabled = true;
	}

	public bool IsFreePopup()
	{
		// True only for a 3-star boss win when the data manager reports a first such clear for
		// this chapter. RewardAndCloseFreePopup records the clear, so this returns false
		// afterwards.
		if (IsBossMode() == true && CalcStar() == 3)
		{
			return Manager.Get_Data_Manager().IsFirstBossClearThreeStar( m_iChapter );
		}
		return false;
	}

	/// <summary>
	/// Mirrors the win: the camera slides to the player side, the player building is destroyed, and
	/// the defeat board shows. The reward buttons are then set inactive and a boss or stage failure
	/// placement is shown.
	/// </summary>
	IEnumerator AnimationLose()
	{
		Debug.Log("AnimationLose");
		AnimationSlidingMap(-m_fLimitCameraPos);
		yield return new WaitForSeconds(2.0f);
		
		Transform userTr = UserBuilding.transform;
		AnimationGameOverBuilding(UserBuilding, new Vector3(userTr.position.x, userTr.position.y, userTr.position.z));
		
		AnimationGameOverCharacter(false);
		yield return new WaitForSeconds(2.0f);
		
		AnimationGameOverResultBoard(Result_Defeat, false);
		yield return new WaitForSeconds(2.0f);
		
		CommonModule.End_Recording();
		yield return new WaitForSeconds(0.2f);

		m_Collider_Camera.enabled = true;
		Result_Reward_Etc.SetActiveBt(false);

		Debug.Log(" -1");

		if(IsBossMode())
		{
			Debug.Log("    -10");
			TapjoyHelper.place_boss_failed.ShowContent();
		}
		else
		{
			Debug.Log("    -20");
			TapjoyHelper.place_stage_failed.ShowContent();
		}
		Debug.Log(" -2");
	}

	void AnimationSlidingMap(float fPosx)
	{
		m_Sliding_Camera.m_Target_PosX = fPosx;
		m_Sliding_Camera.enabled = true;
	}

	void AnimationGameOverBuilding(GameObject obj, Vector3 pos)
	{
		obj.GetComponent<Animator>().Play("Building_Destroy");
		m_Field_Effect.Add_Effect("building_destroy", pos);
		obj.GetComponent<MiniMap_Unit>().enabled = false;	// erase on a mini map
	}

	void AnimationGameOverCharacter(bool bVictory)
	{
		m_Character_User.Victory(bVictory);
		m_Character_Enemy.Victory(!bVictory);
	}

	/// <summary>
	/// Stops the music and fills the board's Time_text and Dia_text children, which must exist
	/// under the result board.
	/// </summary>
	void AnimationGameOverResultBoard(GameObject ResultUI, bool bVictory)
	{
		Manager.Get_Audio_Manager().Stop_BGM();

		ResultUI.SetActive(true);
		Transform theChild = ResultUI.transform;
		UILabel PlayTimeLabel = theChild.FindChild("Time_text").GetComponentInChildren<UILabel>();
		UILabel DiaLabel = theChild.FindChild("Dia_text").GetComponentInChildren<UILabel>();

		// For example, 125.7 s gives 125 / 60 = 2 and 125 % 60 = 5, shown as 02'05.
		int min = ((int)m_fPlayTime / 60);
		int sec = ((int)m_fPlayTime % 60);
		PlayTimeLabel.text = string.Format("{0:00}'{1:00}", min, sec);
		DiaLabel.text = m_iResultDiamond.ToString();
	}

	/// <summary>
	/// On a first win (stored stars 0), the first-win bonus is added to 2 diamonds per star, the
	/// stage tier and the time bonus: stage 30 won in 250 s gives 320 + 6 + 5 + 7 = 338. On a loss,
	/// the result is half of (8 minus the time bonus plus the tier), rounded up: stage 25 lost at
	/// 200 s gives (8 - 7 + 5) * 0.5 = 3.
	/// </summary>
	private int CalcResult(bool bVictory)
	{
		int Result = 0;

		if(bVictory)
		{
			int stageIndex = Manager.Get_Data_Manager().m_iPlayStage;
			int iCurStarCount = Manager.Get_Data_Manager().m_iStarCount[stageIndex-1].Get();

			if(iCurStarCount == 0)	// first clear
			{
				Result = CalcFirstWinDia() + CalcStar() * 2 + CalcWinDia() + CalcPlaytimeDia();
			}
			else
			{
				Result = CalcStar() * 2 + CalcWinDia() + CalcPlaytimeDia();
			}
		}
		else
		{
			float fResult = (8-CalcPlaytimeDia() + CalcWinDia()) * 0.5f;
			Result = (int)Mathf.Ceil(fResult);
		}

		return Result;
	}

	/// <summary>
	/// Under 300 s gives 3 stars, under 600 s gives 2, and anything longer gives 1; there is never
	/// 0.
	/// </summary>
	private int CalcStar()
	{
		int numstar = 1;

		if(m_fPlayTime < 300.0f)		// 5 minute
		{
			numstar = 3;
		}
		else if(m_fPlayTime < 600.0f)	// 10 minute 
		{
			numstar = 2;
		}

		return numstar;
	}

	/// <summary>
	/// Ten-stage tiers run from 10 for stages 1-10 up to 55 for stage 91 and above. Every tenth
	/// stage also adds stage × 10, so stage 30 gives 20 + 300 = 320.
	/// </summary>
	private int CalcFirstWinDia()
	{
		int dia = 0;
		int stage = Manager.Get_Data_Manager().m_iPlayStage;

		if(stage >= 91)
		{
			dia = 55;
		}
		else if(stage >= 81)
		{
			dia = 50;
		}
		else if(stage >= 71)
		{
			dia = 45;
		}
		else if(stage >= 61)
		{
			dia = 40;
		}
		else if(stage >= 51)
		{
			dia = 35;
		}
		else if(stage >= 41)
		{
			dia = 30;
		}
		else if(stage >= 31)
		{
			dia = 25;
		}
		else if(stage >= 21)
		{
			dia = 20;
		}
		else if(stage >= 11)
		{
			dia = 15;
		}
		else if(stage >= 1)
		{
			dia = 10;
		}

		if(stage % 10 == 0)
		{
			dia += stage * 10;
		}

		return dia;
	}

	/// <summary>
	/// The tier bonus starts at 1 for stages 1-10 and rises by 2 every ten stages to 19; below
	/// stage 1 it is 0.
	/// </summary>
	private int CalcWinDia()
	{
		int dia = 0;
		int stage = Manager.Get_Data_Manager().m_iPlayStage;

		if(stage >= 91)
		{
			dia = 19;
		}
		else if(stage >= 81)
		{
			dia = 17;
		}
		else if(stage >= 71)
		{
			dia = 15;
		}
		else if(stage >= 61)
		{
			dia = 13;
		}
		else if(stage >= 51)
		{
			dia = 11;
		}
		else if(stage >= 41)
		{
			dia = 9;
		}
		else if(stage >= 31)
		{
			dia = 7;
		}
		else if(stage >= 21)
		{
			dia = 5;
		}
		else if(stage >= 11)
		{
			dia = 3;
		}
		else if(stage >= 1)
		{
			dia = 1;
		}

		return dia;
	}

	/// <summary>
	/// The bonus is 8 under 180 s and 7 under 300 s, then drops by one per 100 s down to 2 at 700 s
	/// and above.
	/// </summary>
	private int CalcPlaytimeDia()
	{
		int dia = 8;

		if(m_fPlayTime >= 700.0f)
		{
			dia = 2;
		}
		else if(m_fPlayTime >= 600.0f)
		{
			dia = 3;
		}
		else if(m_fPlayTime >= 500.0f)
		{
			dia = 4;
		}
		else if(m_fPlayTime >= 400.0f)
		{
			dia = 5;
		}
		else if(m_fPlayTime >= 300.0f)
		{
			dia = 6;
		}
		else if(m_fPlayTime >= 180.0f)
		{
			dia = 7;
		}

		return dia;
	}

	public void Active_Danger()
	{
		Danger.SetActive(true);
	}

	public void Active_Warning()
	{
		Warning.SetActive(true);
	}

	public void SetActiveScreenLock(bool bSet)
	{
		Screen_Lock.SetActive(bSet);
	}

	/// <summary>
	/// Clamps X to plus or minus 1136 and keeps Y and Z, so 1500 becomes 1136 and -2000 becomes
	/// -1136.
	/// </summary>
	public void ForceCameraMove(float fPosX)
	{
		if (m_fLimitCameraPos < fPosX)
		{
			fPosX = m_fLimitCameraPos;
		}

		if (-m_fLimitCameraPos > fPosX)
		{
			fPosX = -m_fLimitCameraPos;
		}

		m_CameraTr.localPosition = new Vector3(fPosX, m_CameraTr.localPosition.y, m_CameraTr.localPosition.z);
	}

    public void ClickFreePopupTwitter()
    {
        Debug.Log("ClickFreePopupTwitter");
        // Both share handlers re-check IsFreePopup, so after the reward is taken a click only
        // closes the popup.
        if (!IsFreePopup())
        {
            Debug.Log("IsFreePopup() is false");
            this.CloseFreePopup();
            return;
        }

        CommonModule.GameScene_FreePopup_Twitter();

        RewardAndCloseFreePopup();
    }

	public void ClickFreePopupFacebook()
	{
        if (!IsFreePopup())
        {
            this.CloseFreePopup();
            return;
        }

        CommonModule.GameScene_FreePopup_FaceBook();

        RewardAndCloseFreePopup();
	}

	public void CloseFreePopup()
	{
		m_Free_Popup.gameObject.SetActive(false);
		m_Collider_Camera.enabled = true;
	}

    private void RewardAndCloseFreePopup()
    {
        // Recording the chapter's reward makes IsFreePopup false from then on.
        Manager.Get_Data_Manager().SetFirstBossClearThreeStar(m_iChapter);

        CloseFreePopup();
    }
}
