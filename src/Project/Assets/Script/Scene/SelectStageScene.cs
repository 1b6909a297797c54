/*
 * Drives the stage-select screen. It is a horizontal scroll of chapter pages, ten stages each. The
 * centered page sets the shown stage range, a page-dot position and a background target that
 * Update slides toward in 100-unit steps. Start opens on the chapter holding the highest reached
 * stage, and shows the minigame popup when the point total equals the maximum. Buttons lead to the
 * game, the shop or a minigame, spending diamonds or minigame points. Escape closes an open popup
 * before it leaves for the shop.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SelectStageScene : MonoBehaviour 
{
	public UIScrollView p_UIScrollView;
	public UILabel StageNumberArea;
	public UILabel m_DiaNumber;
	public GameObject m_Panel_BG = null;
	public GameObject ScrollDot;
	public GameObject Minigame_Popup;
	public GameObject Review_Popup;

	//이동하고 있는 씬 넘버
	private int SceneNumber;
	/// <summary>
	/// Background x that the panel slides toward. SelectCenter writes it and Update reads it every
	/// frame.
	/// </summary>
	private int m_iTarget_Panel_BG_X;
	/// <summary>
	/// Set after the first centering, so the background snaps into place once instead of sliding in
	/// from where the scene placed it.
	/// </summary>
	private bool isInit= false;
	
	// Use this for initialization
	void Start () 
	{
		DiaUpdate();
		UICenterOnChild centerOnChild = p_UIScrollView.gameObject.GetComponent<UICenterOnChild>();
		// Each time the scroll settles on a child, SelectCenter reads the chapter from that
		// child's name.
		centerOnChild.onCenter = SelectCenter;
		// Zero-based chapter of the highest reached stage: stage 25 gives (25-1)/10 = 2, and drag
		// amount 2/9 shows the third of ten pages (0 is the first page, 1 the tenth).
		int scenenumber = (Manager.Get_Data_Manager().m_iStage.Get()-1)  / 10;
		p_UIScrollView.SetDragAmount(scenenumber / 9f, 0, false);
		
		// 미니게임 뜨는거..
		if( Manager.Get_Data_Manager().MinigamePoint == Data_Manager.m_iMaxMinigamePoint )
			Minigame_Popup.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = m_Panel_BG.transform.localPosition;
		
		// BG 움직임.
		if( (int)pos.x > m_iTarget_Panel_BG_X )
		{
			// The int cast compares whole units. The 100 steps land exactly on the target because
			// targets are multiples of 800 and SelectCenter snaps the starting x to one.
			pos.x -= 100f;
			m_Panel_BG.transform.localPosition = pos;
		}
		else if( (int)pos.x < m_iTarget_Panel_BG_X )
		{
			pos.x += 100f;
			m_Panel_BG.transform.localPosition = pos;
		}
		
		if( Input.GetKeyDown(KeyCode.Escape) )
		{	
			
			// Escape closes the minigame popup first, then the review popup. Only with neither
			// open does it go to the shop, and each return keeps one press to one action.
			if (Minigame_Popup.activeSelf)
				{
					Minigame_Popup.SetActive(false);
						return;
				}
			else if (Review_Popup.activeSelf)
				{
				    Review_Popup.SetActive(false);
						return;
				}
			else
			{
			  Manager.Get_Scene_Manager().ChangeScene("Shop");
			}
		}
	}
	//StageScroll View를 통한 StageNumber받아오기.
	public void SelectCenter(GameObject CenterObject)
	{
		//StageSlot에게 받은 gameObject의 이름을 통한 데이터 처리.
		string name = CenterObject.name;
		// Removes every non-digit, so a name like "Page3" yields 3. A name with no digits makes
		// int.Parse throw.
		name = Regex.Replace(name,@"\D",string.Empty);
		SceneNumber = int.Parse(name);
		// Chapter 3 shows "21-30".
		StageNumberArea.text = ((SceneNumber*10-9).ToString() + "-" + (SceneNumber*10).ToString());
		// Two chapters share one 800-wide background: chapters 1-2 give 0, 3-4 give -800, 5-6 give
		// -1600.
		m_iTarget_Panel_BG_X = ((SceneNumber-1)/2) * -800;
		// Dots sit 44 apart from -196: chapter 1 at -196, chapter 10 at 200.
		ScrollDot.transform.localPosition = new Vector3 (((SceneNumber-1)*44)-196,0,0);
		
		if( !isInit )
		{
			isInit = true;
			Vector3 pos = m_Panel_BG.transform.localPosition;
			pos.x = m_iTarget_Panel_BG_X;
			m_Panel_BG.transform.localPosition = pos;
		}
	}
	
	//Scroll View 왼쪽 이동
	public void MoveLeftScroll()
	{
		// Shifts the content 350 units, then Recenter snaps to the nearest child, which calls
		// SelectCenter and updates SceneNumber; bounds 1 and 10 stop it at either end.
		if( SceneNumber <= 1 )		return;
		
		p_UIScrollView.MoveRelative(new Vector3(350,0,0));
		p_UIScrollView.centerOnChild.Recenter();
	}
	//Scroll View 오른쪽 이동
	public void MoveRightScroll()
	{
		if( SceneNumber >= 10 )		return;
		
		p_UIScrollView.MoveRelative(new Vector3(-350,0,0));
		p_UIScrollView.centerOnChild.Recenter();
	}
	
	//상점으로 접속
	public void MoveToShop()
	{
		Manager.Get_Scene_Manager().ChangeScene("Shop");
	}
	
	public void DiaUpdate()
	{
		m_DiaNumber.text = Manager.NumberToString(Manager.Get_Data_Manager().Diamond);
	}
	
	//게임으로 이동(최대/현재 스테이지 분리)
	public void MoveToGame(GameObject go)
	{
		// The clicked object's name must be a plain integer stage number, or int.Parse throws.
		int val = int.Parse(go.name);
		
		// 리뷰 스테이지면 리뷰 팝업.
		if( Manager.Get_Data_Manager().IsOpenReview(val) )
		{
			// The review check runs before the lock check, so a review stage shows its popup
			// whether or not it is unlocked, and its use is saved first.
			Manager.Get_Data_Manager().SaveUseReview(val);
			Review_Popup.SetActive(true);
			return;
		}
		
		// 스테이지 열리지 않으면 닫힘.
		if( Manager.Get_Data_Manager().m_iStage.Get() < val )
			return;
		
		// Reached only when the stage is at most the highest reached stage.
		Manager.Get_Data_Manager().m_iPlayStage = int.Parse(go.name);
		Manager.Get_Scene_Manager().ChangeScene("Game");
	}
	
	//Minigame에 들어가는것
	public void MoveToMiniGameByDia()
	{
		// Entry costs 100 diamonds. With fewer, only a warning appears and nothing is spent.
		int diamond = Manager.Get_Data_Manager().Diamond;
		
		// 가진 다이아몬드 100개 확인.
		if( diamond < 100 )
		{
			Manager.PopUpWarning(this,35020);
		}
		else
		{
			// 다이아몬드 100개 차감 후 미니게임.
			Manager.Get_Data_Manager().Diamond = diamond - 100;
			Manager.Get_Scene_Manager().ChangeScene("MiniGame");		
		}		
	}
	
	public void MoveToMiniGameByPoint()
	{
		int minipoint = Manager.Get_Data_Manager().MinigamePoint;
		
		// 미니 포인트가 100개 확인.
		if( minipoint < Data_Manager.m_iMaxMinigamePoint )
		{
			Manager.PopUpWarning(this,35070);
		}
		else
		{
			// Points reset to 0 only when they have reached the maximum.
			Manager.Get_Data_Manager().MinigamePoint = 0;
			Manager.Get_Scene_Manager().ChangeScene("MiniGame");		
		}	
	}
	
	public void OpenMinigamePopup()
	{
		Minigame_Popup.SetActive(true);
	}
	
	public void CloseMinigamePopup()
	{
		Minigame_Popup.SetActive(false);
	}
	
	public void ClickOkReviewPopup()
	{
		// Runs the review routine, then closes the popup the same way Cancel does.
		CommonModule.ShopScene_Review();
		ClickCancelReviewPopup();
	}
	
	public void ClickCancelReviewPopup()
	{
		Review_Popup.SetActive(false);
	}
}
