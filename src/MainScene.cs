/*
 * Drives the main menu. On Start it copies the saved BGM, SFX and push flags into paired on/off
 * icons, starts the main music, and sets the helper's user level from the push flag. Buttons open
 * and close the option, reset, help, coupon and quit panels. Each setting is flipped through a
 * shared routine that saves it and swaps the icons. A coupon serial is redeemed only after
 * GetInputTextSerial has captured it. The static _t lets the help pager call back Close_Help,
 * which finishes the tutorial path started by MoveToShop.
 */
using UnityEngine;

public class MainScene : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance; other scripts such as the help pager reach this scene
    /// through it, so it holds a value only once this object has awoken.
    /// </summary>
    public static MainScene     _t;

	public	GameObject	Canvas_Option;
	public	GameObject	Canvas_Reset;
	public	GameObject	Canvas_Help;
    public GameObject Canvas_Coupon;
    public	GameObject 	Canvas_GameClose;

	public	GameObject	BGM_ON;
	public	GameObject	BGM_OFF;
	public	GameObject	SFX_ON;
	public	GameObject	SFX_OFF;
	public	GameObject	PUSH_ON;
	public	GameObject	PUSH_OFF;

    public	GameObject	TEXT_ERROR;
    public GameObject   Input_text_Obj;
    private TapjoyHelper m_tapjoyHelper;

    bool m_bTutorial;
    UIInput Input_text_ui;
    string text_serial;

    void Awake()
    {
        _t = this;
    }

    // Use this for initialization
    void Start () {
        m_tapjoyHelper = TapjoyHelper.Instance;

        // Each ON/OFF pair is kept mutually exclusive: exactly one icon of a pair is active,
        // showing the stored state.
        BGM_ON.SetActive(Manager.Get_Data_Manager().m_bBGM.Get_Bool());
		BGM_OFF.SetActive(!Manager.Get_Data_Manager().m_bBGM.Get_Bool());

		SFX_ON.SetActive(Manager.Get_Data_Manager().m_bSFX.Get_Bool());
		SFX_OFF.SetActive(!Manager.Get_Data_Manager().m_bSFX.Get_Bool());

		PUSH_ON.SetActive(Manager.Get_Data_Manager().m_bPush.Get_Bool());
		PUSH_OFF.SetActive(!Manager.Get_Data_Manager().m_bPush.Get_Bool());

        Manager.Get_Audio_Manager().Play_BGM("bgm_main");

        // Tapjoy user level 설정
        if (Manager.Get_Data_Manager().m_bPush.Get_Bool() == true)
        {
            // Level 100 when push is enabled and 1 otherwise; PushOnOff repeats the same mapping
            // so the level tracks later toggles.
            m_tapjoyHelper.SetUserLevel(100);
        }
        else
        {
            m_tapjoyHelper.SetUserLevel(1);
        }
    }

    // Option 버튼 클릭
    public void Open_Option()
    {
        Canvas_Option.SetActive(true);
    }

    // Option 닫기 클릭
    public void	Close_Option()
    {
		Canvas_Option.SetActive(false);
    }

    // Reset 버튼 클릭
	public void	Open_Reset()
    {
		Canvas_Reset.SetActive(true);
	}

    // Help 버튼 클릭
	public	void Open_Help()
    {
		Canvas_Help.SetActive(true);
    }

    // Help 닫기 클릭
	public	void Close_Help()
    {
		Canvas_Help.SetActive(false);

        // m_bTutorial is set only by MoveToShop, so closing help opened from the menu just hides
        // it, while closing the tutorial help resets the stage to 1 and moves to the opening scene
        // instead of the shop.
        if (m_bTutorial == true)
        {
            Manager.Get_Data_Manager().m_iPlayStage = 1;
            Manager.Get_Scene_Manager().ChangeScene("Opening");
        }
    }

    // BGM ON
    public  void    Click_BGM_ON()
    {
		// The ON icon is the one shown while music is on, so clicking it turns music off;
		// Click_BGM_OFF does the reverse, and the SFX and push handlers follow the same pattern.
		BgmOnOff (false);
    }

    // BGM OFF
    public  void    Click_BGM_OFF()
    {
		BgmOnOff (true);
    }

    // 쿠폰뜨우기
    public void Open_Coupon()
    {
        Canvas_Coupon.SetActive(true);
    }

    // 쿠폰닫기
    public void Close_Coupon()
    {
        TEXT_ERROR.SetActive(false);

        // Clears the typed serial and hides the error label so the panel opens blank next time.
        Input_text_ui = Input_text_Obj.GetComponent<UIInput>();
        Input_text_ui.text = string.Empty;

        Canvas_Coupon.SetActive(false);
    }

    /// <summary>
    /// Copies the input field's text into text_serial; Click_Serial_Exchange reads only this copy,
    /// so it must run after typing and before the exchange, or the last captured value is checked
    /// (null if none was ever captured).
    /// </summary>
    public void GetInputTextSerial()
    {
        Input_text_ui = Input_text_Obj.GetComponent<UIInput>();
        text_serial = Input_text_ui.text;
    }

    public void Click_Serial_Exchange()
    {
        // The coupon flag allows a single redemption: once set, every later attempt only shows the
        // error label.
        if (Manager.Get_Data_Manager().m_bCouponFlag.Get_Bool() == true)
        {
            TEXT_ERROR.SetActive(true);
        }
        else
        {            
            bool bIsValidSerial = true;
            // Validity is decided solely by PritavanApi.isBonusEnabled on the captured serial;
            // false shows the error and leaves the data untouched.
            bIsValidSerial = PritavanApi.isBonusEnabled(text_serial);

            if (bIsValidSerial == false)
            {
                TEXT_ERROR.SetActive(true);
            }
            else
            {
				Manager.Get_Data_Manager().m_bCouponFlag.Set_Bool(true);

                int iDia = Manager.Get_Data_Manager().Diamond;
                // The flag is set before the reward is added; the reward is a fixed 26000 added to
                // the current Diamond value, so 500 becomes 26500.
                Manager.Get_Data_Manager().Diamond = iDia + (int)26000;

				string szContext = "캐럿이 지급되었습니다.";
				Manager.PopUpWarning(this, szContext);
				Canvas_Coupon.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Shared by both BGM buttons: saves the flag, applies it to the audio manager, then swaps the
	/// icons so the display matches the saved state.
	/// </summary>
	void BgmOnOff(bool bSet)
	{
		Manager.Get_Data_Manager().m_bBGM.Set_Bool(bSet);

		Manager.Get_Audio_Manager().BGM_ON_OFF(bSet);

		BGM_ON.SetActive(bSet);
		BGM_OFF.SetActive(!bSet);
	}

    // SFX ON
	public	void	Click_SFX_ON()
    {
		SfxOnOff (false);
    }
    
    // SFX OFF
	public	void	Click_SFX_OFF()
    {
		SfxOnOff (true);
    }

	/// <summary>
	/// Same sequence as BgmOnOff, applied to sound effects.
	/// </summary>
	void SfxOnOff(bool bSet)
	{
		Manager.Get_Data_Manager().m_bSFX.Set_Bool(bSet);

		Manager.Get_Audio_Manager().SFX_ON_OFF(bSet);

		SFX_ON.SetActive(bSet);
		SFX_OFF.SetActive(!bSet);
	}

    // Push ON
	public	void	Click_Push_ON()
    {
		PushOnOff (false);
    }
    
    // Push OFF
	public	void	Click_Push_OFF()
    {
		PushOnOff (true);
    }

	/// <summary>
	/// Like BgmOnOff but with no audio call; instead it updates the helper's user level with the
	/// same 100/1 mapping used in Start.
	/// </summary>
	void PushOnOff(bool bSet)
	{
		Manager.Get_Data_Manager().m_bPush.Set_Bool(bSet);

		PUSH_ON.SetActive(bSet);
		PUSH_OFF.SetActive(!bSet);

        if (bSet == true)
        {
            m_tapjoyHelper.SetUserLevel(100);
        }
        else
        {
            m_tapjoyHelper.SetUserLevel(1);
        }
    }

    // Reset Ok
	public	void	Reset_Ok()
    {
        // ResetData runs before the panel closes; Reset_Cancle only closes it.
        Manager.Get_Data_Manager().ResetData();
		Canvas_Reset.SetActive(false);
    }

    // Reset Cancle
	public	void	Reset_Cancle()
    {
		Canvas_Reset.SetActive(false);
    }

    public  void    Click_Credit()
    {
        Manager.Get_Scene_Manager().ChangeScene("Credit");
    }

    public  void    MoveToShop()
    {
        // When m_bTutoial reads 0, help is shown and m_bTutorial makes its close go to the opening
        // scene; any other value goes straight to the shop.
        Debug.Log("MoveToShop()");
        // 튜토리얼 체크
        if (Manager.Get_Data_Manager().m_bTutoial.Get() == 0)
        {
            Debug.Log("  open tutorial");
            // help창 열기
            Open_Help();
            m_bTutorial = true;
        }
        else
        {
            Manager.Get_Scene_Manager().ChangeScene("Shop");
        }        
    }

    void Update()
    {
        // Escape closes just one panel per press, checked in the order help, reset, option,
        // coupon; each return keeps the press from reaching the quit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Canvas_Help.activeSelf)
            {
                Canvas_Help.SetActive(false);
                return;
            }
            if (Canvas_Reset.activeSelf)
            {
                Canvas_Reset.SetActive(false);
                return;
            }
            if (Canvas_Option.activeSelf)
            {
                Canvas_Option.SetActive(false);
                return;
            }
            if (Canvas_Coupon.activeSelf)
            {
                Canvas_Coupon.SetActive(false);
                return;
            }
            // With no panel open, Escape toggles the quit prompt, so a second press hides it
            // again; GameClose_Ok quits the application.
            Canvas_GameClose.SetActive(!Canvas_GameClose.activeSelf);
        }
    }

    public void GameClose_Ok()
    {
        Application.Quit();
    }

    public void GameClose_Cancel()
    {
        Canvas_GameClose.SetActive(false);
    }
}
