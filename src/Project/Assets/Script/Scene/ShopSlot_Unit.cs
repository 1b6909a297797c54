/*
 * Shows and upgrades one character row in the shop list. Start loads the saved character record
 * and the table row for Index. It marks the character playable once the highest reached stage
 * meets its first required stage, then Reload fills the labels and bars and chooses which of the
 * next-stats, price, stage-lock and upgrade groups appear. Upgrade spends diamonds and raises the
 * level when the stage requirement is met, then reloads. ExpandMenu and CloseMenu switch the row
 * between compact and expanded, collapsing every other "Expand"-tagged row and repositioning the
 * shared table.
 */
using UnityEngine;

public class ShopSlot_Unit : MonoBehaviour
{
	/// <summary>
	/// Character index. It keys both the saved data and the table row.
	/// </summary>
	public int Index;
	public UILabel Text_LV = null;
	public UILabel Text_NowHP = null;
	public UILabel Text_NowPower = null;
	public UILabel Text_NextHP = null;
	public UILabel Text_NextPower = null;
	public UILabel Text_DiaNumber = null;
	public UILabel Text_StageLock = null;
	public UISprite Image_CharIcon = null;
	public UI2DSprite Image_NowHP = null;
	public UI2DSprite Image_NowPower = null;
	public UI2DSprite Image_NextHP = null;
	public UI2DSprite Image_NextPower = null;
	public GameObject GO_Next_Status = null;
	public GameObject GO_Group_Diamond = null;
	public GameObject GO_UpgradeButton = null;
	
	public GameObject ExpandObject = null;
	public UIScrollView Scroll_View = null;
	
	UI2DSprite m_UI2DSprite = null;
	UITable UT = null;
	
	// 캐릭터 데이터.
	CharDataNode m_pCharData;
	CSV_CHAR_DATA m_pCSV_Char_Data;
	
	/// <summary>
	/// Bar denominators: a stat equal to these fills its bar completely, for example HP 3044 fills
	/// about half.
	/// </summary>
	private int iHP_Total = 6089; 
	private int iPower_Total = 612;

	// Use this for initialization
	void Start () 
	{
		// Expects one object named "Table" with a UITable, which all rows share for layout.
		UT = GameObject.Find("Table").GetComponent<UITable>();
		
		m_UI2DSprite = gameObject.GetComponent<UI2DSprite>();
		
		// 캐릭터 인덱스에 탭스 캐릭터 지표 넣기.
		m_pCharData = Manager.Get_Data_Manager().GetCharData(Index);
		// The row holds per-level arrays; Reload and Upgrade index them by level.
		m_pCSV_Char_Data = CSV_Manager.Char_Data(Index);
		
		// 플레이어블 체크 하기.
		if( !m_pCharData.bPlayable && 
			m_pCSV_Char_Data.iToLvStage[0] <= Manager.Get_Data_Manager().m_iStage.Get() )
			m_pCharData.bPlayable = true;
	
		Reload();
	}
	
	public void ExpandMenu()
	{
		// Only one row is expanded at a time. Every other tagged object gets its background sprite
		// back and hides its expanded part, so each must carry both UI2DSprite and ShopSlot_Unit.
		GameObject [] slots = GameObject.FindGameObjectsWithTag("Expand");
		foreach( GameObject slot in slots )
		{
			if(slot != gameObject)
			{
				slot.GetComponent<UI2DSprite>().enabled = true;
				slot.GetComponent<ShopSlot_Unit>().ExpandObject.SetActive(false);
			}
		}
		
		m_UI2DSprite.enabled = false;
		ExpandObject.SetActive(true);
		// The table reflows the rows after this one's height changes.
		UT.Reposition();
		
		MoveLastPositionScroll();
	}
	
	public void CloseMenu()
	{
		m_UI2DSprite.enabled = true;
		ExpandObject.SetActive(false);
		UT.Reposition();	
		
		MoveLastPositionScroll();
	}
	
	void MoveLastPositionScroll()
	{
		if( Scroll_View != null )
		{
			Scroll_View.ResetPosition();
			// After the reset, vertical drag amount 1 scrolls to the end of the list.
			Scroll_View.SetDragAmount(0,1,false);
		}
	}
	
	void Reload()
	{
		// 캐릭터 레벨.
		int i = m_pCharData.iLevel;
		
		Text_LV.text = "LV : " + m_pCharData.iLevel + " / 20";
		Text_NowHP.text = m_pCSV_Char_Data.iMaxHP[i-1].ToString("0");
		Text_NowPower.text = m_pCSV_Char_Data.iAttackPower[i-1].ToString("0");
		Image_NowHP.fillAmount = ((float)m_pCSV_Char_Data.iMaxHP[i-1] / (float)iHP_Total);
		Image_NowPower.fillAmount = ((float)m_pCSV_Char_Data.iAttackPower[i-1] / (float)iPower_Total);
		
		bool nextStatus = false;
		bool diamond = false;
		bool upgradeButton = false;
		bool stageLock = false;
		
		// 플레이어블.
		if( m_pCharData.bPlayable )
		{
			Image_CharIcon.color = new Color(1,1,1,1);
			
			// 레벨.
			if( i < 20 )
			{
				nextStatus = true;		// 넥스트 스텟 출력.
				upgradeButton = true;	// 업글버튼 출력.
				
				// 업글 가능.
				if( m_pCSV_Char_Data.iToLvStage[i-1] <= Manager.Get_Data_Manager().m_iStage.Get() )
					diamond = true;		// 다이아 출력.
				// 업글 불가능.
				else
					stageLock = true;	// 스테이지 락 출력.
			}
		}
		else
		{
			// A locked character is greyed and shows its first required stage. The upgrade button
			// stays visible, so pressing it reaches Upgrade's not-playable warning.
			Image_CharIcon.color = new Color(0.4f,0.4f,0.4f,1.0f);
			stageLock = true;		// 스테이지 락 출력.
			upgradeButton = true;	// 업글버튼 출력.
		}

		// 넥스트 스테이터스.
		if( nextStatus )
		{
			Text_NextHP.text = m_pCSV_Char_Data.iMaxHP[i].ToString("0");
			Text_NextPower.text = m_pCSV_Char_Data.iAttackPower[i].ToString("0");
			Image_NextHP.fillAmount = ((float)m_pCSV_Char_Data.iMaxHP[i] / (float)iHP_Total);
			Image_NextPower.fillAmount = ((float)m_pCSV_Char_Data.iAttackPower[i] / (float)iPower_Total);
		}
		
		// 다이아.
		if( diamond )
		{
			Text_DiaNumber.text = m_pCSV_Char_Data.iToLvPrice[i].ToString("0");
		}

		// 락.
		if( stageLock )
			Text_StageLock.text = "STAGE " + m_pCSV_Char_Data.iToLvStage[i-1];

		GO_Next_Status.SetActive(nextStatus);
		GO_Group_Diamond.SetActive(diamond);
		GO_UpgradeButton.SetActive(upgradeButton);
		Text_StageLock.gameObject.SetActive(stageLock);
	}
	
	
	// 업그레이드 하기.
	public void Upgrade()
	{
		// 플레이어블이면.
		if( m_pCharData.bPlayable )
		{
			// 캐릭터 레벨.
			int i = m_pCharData.iLevel;
			// 필요한 다이아.
			int Diamond = m_pCSV_Char_Data.iToLvPrice[i];
			// 저장된 다이아.
			int NowDiamond = Manager.Get_Data_Manager().Diamond;
				
			// 업그레이드 되는지 체크. (스테이지 기준).
			if( m_pCSV_Char_Data.iToLvStage[i-1] <= Manager.Get_Data_Manager().m_iStage.Get() )
			{
				// 다이아 있는지 체크.
				if( NowDiamond >= Diamond )
				{
					// 다이아 차감.
					NowDiamond -= Diamond;
					// 저장.
					Manager.Get_Data_Manager().Diamond = NowDiamond;
					// 레벨 +1.
					i++;
					// 저장.
					m_pCharData.iLevel = i;
					// 리바로드.
					Reload();
				}
				else
				{
					// The stage requirement is met, but the diamonds fall short of the price.
					// Nothing is changed.
					Manager.PopUpWarning(ShopScene._t, 35020);
				}
			}
			else
			{
				// The next level's required stage, iToLvStage[level-1], is above the highest
				// reached stage.
				Manager.PopUpWarning(ShopScene._t, 35040);
			}
		}
		else
		{
			// The character is not yet playable, so no level or diamonds change.
			Manager.PopUpWarning(ShopScene._t, 35030);
		}
	}


	/// <summary>
	/// Adds to the saved diamond total without reloading any label.
	/// </summary>
	public void AddDiamond( int iDiamond )
	{
		Manager.Get_Data_Manager().Diamond += iDiamond;
	}
}
