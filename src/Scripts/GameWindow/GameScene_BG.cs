/*
 * Builds the battle background. It picks a map prefab by chapter (boss mode always uses Map6_6),
 * puts it under "BG" and finds the parallax layers and the sky-skill object. Each frame it moves
 * those layers with the camera.
 */
using UnityEngine;

public class GameScene_BG : MonoBehaviour {

	public GameObject m_Camera;
	public GameObject m_Map;
	private GameObject m_BG2;
	private GameObject m_BG3;
	public GameObject m_SkySkill;
	private int m_iChapter;
	private int m_iStage;
	private Transform m_CameraTr;
	private Transform m_BG2Tr;
	private Transform m_BG3Tr;
	
	void Start () {
		m_CameraTr = m_Camera.transform;
		SetChapterAndStage();
		SetBackgroudImage();
	}

	private void SetChapterAndStage() {
		m_iStage = Manager.Get_Data_Manager().m_iPlayStage;
		// Stages 1–10 give chapter 1, and stages 11–20 give chapter 2.
		m_iChapter = (m_iStage-1)/10+1; // 10스테이지 마다 챕터를 증가시킨다
	}

	private void SetBackgroudImage() {
		int nMap = 6;
		int nTheme = 6;
		if(!GameScene._t.IsBossMode()) {
			nMap = GetDrawNumber(0,m_iChapter + 1);
			nTheme = GetDrawNumber(1,m_iChapter);
		}

		string szMapImageName = "Map" + nMap.ToString() + "_" + nTheme.ToString();
		m_Map = Instantiate(Resources.Load("Map/" + szMapImageName)) as GameObject;
		Transform MapTr = m_Map.transform;
		m_Map.name = szMapImageName;
		MapTr.parent = GameObject.Find("BG").transform;
		MapTr.localPosition = new Vector3(0f,4.5f,0f);
		MapTr.localScale = new Vector3(1f,1f,1f);

		m_BG2 = GameObject.Find("Layer2");
		m_BG3 = GameObject.Find("Layer3");
		// GameObject.Find skips inactive objects, so Sky_skill must be active in the scene until
		// this line hides it.
		m_SkySkill = GameObject.Find("Sky_skill");
		m_SkySkill.SetActive(false);

		m_BG2Tr = m_BG2.transform;
		m_BG3Tr = m_BG3.transform;
	}
	
	public void UseSkill() {
		m_SkySkill.SetActive(true);
	}
	
	public void Endskill() {
		m_SkySkill.SetActive(false);
	}
	
	/// <summary>
	/// Counts the even numbers in 1..iCheckValue (values above 4 first drop by one) and adds
	/// iInitValue. Chapter 1 gives map 1, theme 1, so "Map1_1". Chapter 4 gives map
	/// GetDrawNumber(0,5)=2 and theme GetDrawNumber(1,4)=3, so "Map2_3".
	/// </summary>
	private int GetDrawNumber(int iInitValue, int iCheckValue) {
		int nResult = iInitValue;
		if(iCheckValue > 4) {
			iCheckValue--;
		}
		for( int i = 1; i <= iCheckValue; i++ ) {
			if(i % 2 == 0) {
				nResult++;
			}
		}
		return nResult;
	}
	
	void Update () {
		Vector3 cameraPos = m_CameraTr.localPosition;
		
		// Parallax: layer 2 moves at a quarter of the camera's x, layer 3 at 0.4.
		m_BG2Tr.localPosition = new Vector3( cameraPos.x * 0.25f, 0f, 0f);
		m_BG3Tr.localPosition = new Vector3( cameraPos.x * 0.4f, 0f, 0f);
	}
}
