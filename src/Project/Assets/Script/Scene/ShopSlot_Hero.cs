using UnityEngine;

/// <summary>
/// A shop row for one hero, showing its stats, price and upgrade or buy buttons.
/// </summary>
public class ShopSlot_Hero : MonoBehaviour {

    public int      Index = 0;

    public UILabel      Text_LV;
    public UILabel      Text_NowHP;
    public UILabel      Text_NowPower;
    public UILabel      Text_NextHP;
    public UILabel      Text_NextPower;
    public UILabel      Text_DiaNumber;
    public UILabel      Text_StageLock;

    public UISprite      Image_CharIcon;

    public UI2DSprite    Image_NowHP;
    public UI2DSprite    Image_NowPower;
    public UI2DSprite    Image_NextHP;
    public UI2DSprite    Image_NextPower;

    public GameObject GO_Next_Status;

    public GameObject GO_Group_Diamond;

    public GameObject GO_UpgradeButton;
    public GameObject GO_BuyButton;



    public GameObject ExpandObject = null;
    public UIScrollView Scroll_View = null;

    UI2DSprite m_UI2DSprite;
    UITable UT;


    /// Character Data
    CharDataNode            m_pCharData;
    CSV_CHAR_DATA           m_pCSV_Char_Data;

    /// <summary>
    /// Bars fill as stat divided by these totals, e.g. HP 6504 fills 0.1.
    /// </summary>
    int iHP_Total = 65040;
    int iPower_Total = 2332;

    // Use this for initialization
    void Start () 
    {
        UT = GameObject.Find("Table").GetComponent<UITable>();
        m_UI2DSprite = gameObject.GetComponent<UI2DSprite>();


        m_pCharData = Manager . Get_Data_Manager() . GetCharData(Index);

        m_pCSV_Char_Data = CSV_Manager.Char_Data( Index );
        
        Reload();
	}

	public void ExpandMenu ()
	{
		// Collapses every other slot tagged Expand, so only one stays open.
		GameObject[] slots = GameObject.FindGameObjectsWithTag("Expand");
		foreach (GameObject slot in slots) 
		{
			if(slot != this.gameObject)
			{
				slot.GetComponent<UI2DSprite>().enabled = true;
				slot.GetComponent<ShopSlot_Hero> ().ExpandObject.SetActive (false);			
			}
		}

		m_UI2DSprite.enabled = false;
		ExpandObject.SetActive (true);
		// The table is repositioned before the scroll reset, so the scroll bounds include the new
		// size.
		UT.Reposition ();

        MoveLastPositionScroll();
	}

	public void CloseMenu ()
	{
		m_UI2DSprite.enabled = true;
		ExpandObject.SetActive (false);
		UT.Reposition ();

        MoveLastPositionScroll();
	}

    void MoveLastPositionScroll()
    {
        if(Scroll_View != null)
        {
            Scroll_View .ResetPosition();

            // A vertical drag amount of 1 scrolls to the end of the list.
            Scroll_View.SetDragAmount(0, 1, false);
        }
    }

    void Reload()                                                           
    {
        int iLevel = m_pCharData.iLevel;                                           

        // Levels run from 1 to 20. Current stats sit at index level-1, so level must be at least
        // 1.
        Text_LV.text = "LV : " + m_pCharData.iLevel + " / 20";                    

        Text_NowHP.text = m_pCSV_Char_Data.iMaxHP[iLevel-1].ToString("0");        
        Text_NowPower.text = m_pCSV_Char_Data.iAttackPower[iLevel-1].ToString("0");

        Image_NowHP.fillAmount = (float)m_pCSV_Char_Data.iMaxHP[iLevel-1] / iHP_Total;
        Image_NowPower.fillAmount = (float)m_pCSV_Char_Data.iAttackPower[iLevel-1] / iPower_Total;

        // 스테이터스
        bool bNextStatus = false;
        // 다이아 아이콘
        bool bDiaIcon    = true;

        // 업그레이드
        bool bUpgradeButton = false;

        // 잠금
        bool bLock = false;

        if (m_pCharData.bPlayable == true)
        {
           
            Image_CharIcon.color = new Color(1f, 1f, 1f, 1f);
            // Next-level stats are read at index iLevel, which exists only below level 20.
            if(iLevel < 20)
            {
                bNextStatus = true;
                bUpgradeButton = true;
            }
            else
            {
                // 최대 레벨이면 다이아 스퐁이 비활성화
                bDiaIcon = false;
            }

            
        }
        else
        {
            Image_CharIcon.color = new Color(0.4f, 0.4f, 0.4f, 1f);
            bLock = true;
        }

        if(bNextStatus == true)
        {
            Text_NextHP.text = m_pCSV_Char_Data.iMaxHP[iLevel].ToString("0");
            Text_NextPower.text = m_pCSV_Char_Data.iAttackPower[iLevel].ToString("0");

            Image_NextHP.fillAmount = (float)m_pCSV_Char_Data.iMaxHP[iLevel] / iHP_Total;
            Image_NextPower.fillAmount = (float)m_pCSV_Char_Data.iAttackPower[iLevel] / iPower_Total;
        }

        if(bDiaIcon == true)
        {
            if(m_pCharData.bPlayable == true)
            {
                // Locked heroes show entry 0, the same price Buy charges at level 1.
                Text_DiaNumber.text = m_pCSV_Char_Data.iToLvPrice[iLevel].ToString("0");
            }
            else
            {
                Text_DiaNumber.text = m_pCSV_Char_Data.iToLvPrice[0].ToString("0");
            }
        }
        
        

        // On Off
        GO_Next_Status.SetActive(bNextStatus);
        GO_Group_Diamond.SetActive(bDiaIcon);
        GO_UpgradeButton.SetActive(bUpgradeButton);
        GO_BuyButton.SetActive(bLock);
    }

    public void Upgrade()
    {
        int iLevel = m_pCharData.iLevel;
        // Diamonds are taken before the level rises. If payment fails, nothing changes.
        if(SubDiamond(m_pCSV_Char_Data.iToLvPrice[iLevel]) == true)
        {
            m_pCharData.iLevel = iLevel + 1;
            Reload();
        }
    }

    public void Buy()
    {
        if(SubDiamond(m_pCSV_Char_Data.iToLvPrice[m_pCharData.iLevel-1]) == true)
        {
            m_pCharData.bPlayable = true;

            // 살려고 할때 영웅 선택 창에서의 인덱스가 아무것도 없는 상태라면
            if(Manager.Get_Data_Manager() . IsHeroSelect() == false )
            {
                // 해당 캐릭터 인덱스를 영웅 선택 창에 추가합니다.
                Manager . Get_Data_Manager() . AddHeroSelect(Index);                
            }

            Reload();
        }

    }

    bool SubDiamond(int iPrice)                                                            
    {
        int iDiamond = Manager.Get_Data_Manager().Diamond;

        // A price equal to the balance is allowed and leaves 0. Otherwise a warning shows and the
        // balance is untouched.
        if (iDiamond < iPrice)                                                             
        {
            Manager.PopUpWarning(ShopScene._t, 35020);
            return false;
        }

        Manager.Get_Data_Manager().Diamond = iDiamond - iPrice;
        return true;
    }
}
