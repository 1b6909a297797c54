/*
 * Step-driven tutorial: m_iStep starts at 1, and each game-event method calls CheckStep only when
 * the current step matches that event. CheckStep moves to the next step, unlocks unit-board or
 * hero-board slots and shows the next text. Text changes run through a shrink-and-grow coroutine
 * that swaps the label at its smallest size. Presses on this object advance the step directly; its
 * collider is off from step 2 until step 8 is passed, so event-driven steps can't be skipped by
 * tapping.
 */
using UnityEngine;
using System.Collections;

public class GameSceneUI_Tutorial : MonoBehaviour {

	public UILabel m_Label;
	private int m_iWorkerCount;
	private int m_iStringIndex;
	private int m_iStep = 1;
	
	public void StartTutorial() {
		SetTextString(33010);
	}

	private void NextStep() {
		m_iStep++;
	}

	private void SetTextString(int iIndex) {
		m_iStringIndex = iIndex;
		StartCoroutine("AnimationScale");
	}

	/// <summary>
	/// Shrinks by 0.1 per frame until x is at most 0.8, sets the new label, grows by 0.1 per frame
	/// until x reaches 1, then snaps to exactly 1 to drop any float drift from the steps.
	/// </summary>
	private IEnumerator AnimationScale() {
		Transform gameObjectTr = gameObject.transform;
		while(gameObjectTr.localScale.x > 0.8f) {
			yield return null;
			gameObjectTr.localScale = new Vector3(gameObjectTr.localScale.x - 0.1f,gameObjectTr.localScale.y - 0.1f,gameObjectTr.localScale.z);
		}
		m_Label.text = Manager.Get_String_Index(m_iStringIndex);
		while(gameObjectTr.localScale.x < 1f) {
			yield return null;
			gameObjectTr.localScale = new Vector3(gameObjectTr.localScale.x + 0.1f,gameObjectTr.localScale.y + 0.1f,gameObjectTr.localScale.z);
		}
		yield return null;
		gameObjectTr.localScale = new Vector3(1f,1f,1f);
	}

	/// <summary>
	/// Counts every worker spawn; step 2 advances only when the count reaches exactly 3.
	/// </summary>
	public void AddWoker() {
		m_iWorkerCount++;
		if(m_iStep == 2 && m_iWorkerCount == 3) {
			CheckStep();
		}
	}

	public void CreateBattleUnit() {
		if(m_iStep == 3) {
			CheckStep();
		}
	}

	public void DestroyBattleUnit() {
		if(m_iStep == 4) {
			CheckStep();
		}
	}

	public void CreateHero() {
		if(m_iStep == 5) {
			CheckStep();
		}
	}

	public void DamageHero() {
		if(m_iStep == 6) {
			CheckStep();
		}
	}

	public void UseSkill() {
		if(m_iStep == 7) {
			CheckStep();
		}
	}

	public void EndSkill() {
		if(m_iStep == 8) {
			CheckStep();
		}
	}

	public void OnPress(bool isPressed) {
		if(isPressed) {
			CheckStep();
		}
	}

	/// <summary>
	/// Steps 4, 6 and 8 show the tutorial panel with new text, and steps 5, 7 and 9 only hide it.
	/// Any step past 9 falls to default and does nothing.
	/// </summary>
	private void CheckStep() {
		switch(m_iStep) {
		case 1:
			NextStep();
			SetTextString(33020);
			GameScene._t.GetUnitBoard().ReleaseLock(Data_Manager.m_iWorkerIndex);
			GameScene._t.GetUnitBoard().StartAnimationBlink(Data_Manager.m_iWorkerIndex);
			GetComponent<BoxCollider2D>().enabled = false;
			break;
		case 2:
			NextStep();
			SetTextString(33030);
			GameScene._t.GetUnitBoard().ReleaseLock(Data_Manager.m_iKarosIndex);
			GameScene._t.GetUnitBoard().ReleaseLock(Data_Manager.m_iRobinIndex);
			GameScene._t.GetUnitBoard().StartAnimationBlink(Data_Manager.m_iKarosIndex);
			GameScene._t.GetUnitBoard().StartAnimationBlink(Data_Manager.m_iRobinIndex);
			break;
		case 3:
			NextStep();
			SetTextString(33040);
			// Step 3 moves the camera to its limit and starts the tutorial wave; StepFour hides
			// the panel 5 seconds later.
			GameScene._t.ForceCameraMove(GameScene.m_fLimitCameraPos);
			GameScene._t.m_Enemy_Wave.Start_Enemy_Wave_Tutorial();
			StartCoroutine("StepFour");
			break;
		case 4:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(true);
			SetTextString(33050);
			GameScene._t.GetHeroBoard().ReleaseLock();
			break;
		case 5:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(false);
			break;
		case 6:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(true);
			SetTextString(33060);
			GameScene._t.GetHeroBoard().ReleaseLock();
			break;
		case 7:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(false);
			break;
		case 8:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(true);
			SetTextString(33070);
			GetComponent<BoxCollider2D>().enabled = true;
			break;
		case 9:
			NextStep();
			GameScene._t.GetTutorial().transform.gameObject.SetActive(false);
			break;
		default:
			break;
		}
	}

	private IEnumerator StepFour() {
		// WaitForSeconds uses scaled time, so a higher game speed shortens this wait.
		yield return new WaitForSeconds(5f);
		GameScene._t.GetTutorial().gameObject.SetActive(false);
	}

}
