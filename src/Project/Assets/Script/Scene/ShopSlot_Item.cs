using UnityEngine;

public class ShopSlot_Item : MonoBehaviour {

    /// Item의 인덱스.
    public int      Index = 0;
    public bool     m_Permanent;

	public UILabel      Text_Quantity;
    public UILabel      Text_DiaNumber;

	public UISprite      Image_CharIcon;


    public GameObject GO_Group_Diamond;

    public GameObject GO_BuyButton;


	public GameObject ExpandObject = null;
	public UIScrollView Scroll_View = null;

    UI2DSprite m_UI2DSprite;
    UITable UT;

    ShopSlot_Item       m_Speed3Item;

    /// Item Data
    CharDataNode            m_pCharData;                                       // 해당 인덱스의 캐릭터 데이터
    CSV_ITEM_DATA           m_pCSV_Item_Data;


    // Use this for initialization
    void Start () 
    {
        UT = GameObject.Find("Table").GetComponent<UITable>();
        m_UI2DSprite = gameObject.GetComponent<UI2DSprite>();

        if(Index == Data_Manager.m_iSpeed2Index )
        {
            m_Speed3Item = GameObject.Find("Slot2").gameObject.GetComponent<ShopSlot_Item>();
        }

        m_pCharData = Manager . Get_Data_Manager() . GetCharData(Index);
        m_pCSV_Item_Data = CSV_Manager.Item_Data(Index);


        Text_DiaNumber.text = m_pCSV_Item_Data.iPrice.ToString("0");

        Reload();
    }

	public void ExpandMenu ()
	{
		GameObject[] slots = GameObject.FindGameObjectsWithTag("Expand");
		foreach (GameObject slot in slots) 
		{
			if(slot != this.gameObject)
			{
				slot.GetComponent<UI2DSprite>().enabled = true;
				slot.GetComponent<ShopSlot_Item> ().ExpandObject.SetActive (false);			
			}
		}
		
		m_UI2DSprite.enabled = false;
		ExpandObject.SetActive (true);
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

            Scroll_View.SetDragAmount(0, 1, false);
        }
    }

    void Reload()                                                     
    {
        int iQuantity = m_pCharData.iCount;                           


        if(m_Permanent == true)
        {
            if(IsDisappearButton() == true)
            {
                SetButton(this, false);
            }
        }


        if(Text_Quantity)
        {
            Text_Quantity.text = iQuantity.ToString("0");

            if(iQuantity == 0)
            {
                Text_Quantity.color = new Color(1f, 0f, 0f, 1f);
            }   
            else
            {
                Text_Quantity.color = new Color(1f, 1f, 0f, 1f);
            }

        }
    }

    bool IsDisappearButton()
    {
        bool bResult = false;

        if(Index == Data_Manager.m_iSpeed2Index)
        {
            bResult = (m_pCharData.iCount > 0);
        }
        else if(Index == Data_Manager.m_iSpeed3Index)
        {
            if(m_pCharData.iCount > 0 || Manager.Get_Data_Manager().GetCharData(Data_Manager.m_iSpeed2Index).iCount < 1)
            {
                bResult = true;
            }
        }

        return bResult;
    }

    void SetButton(ShopSlot_Item SlotItem, bool bSet)
    {
        SlotItem.GO_Group_Diamond.SetActive(bSet);
        SlotItem.GO_BuyButton.SetActive(bSet);
    }



    public void Buy_Item()                                                      
    {
        int iQuantity = m_pCharData.iCount;                                     

        int iPrice = m_pCSV_Item_Data.iPrice;                                   
        int iDiamondNowNumber = Manager.Get_Data_Manager().Diamond;             
        if (iDiamondNowNumber >= iPrice)                                       
        {
            iDiamondNowNumber -= iPrice;                                        
            Manager.Get_Data_Manager().Diamond = iDiamondNowNumber;            

            iQuantity++;                                                       

            m_pCharData.iCount = iQuantity;                                     

            if(Index == 61090)
            {
                SetButton(m_Speed3Item, true);
            }

            Reload();
            
        }

        else                                                                       
        {
            Manager.PopUpWarning(ShopScene._t,35020);                          
        }
    }
}
