/*
 * Persistent singleton that owns the Data_Manager and exposes the Scene, Effect and Audio managers
 * attached to its own GameObject through static getters. Get finds the object named Manager or
 * instantiates the Resources prefab PreFab/Manager. The component fields are filled in Awake, so
 * each getter calls Get first while its field is still null. It also looks up localized strings by
 * system language and spawns warning popups.
 */
using UnityEngine;


// 게임 설정 및 데이터 저장됨
public class Manager : MonoBehaviour
{
	/// <summary>
	/// Unity calls this constructor when it creates the component; the null check keeps one
	/// Data_Manager shared by every instance.
	/// </summary>
	private Manager()
	{
		// 주의(데이터 초기화 - 매니저가 제일 처음 씬에 로딩됨)
		if (m_pData_Manager == null)
		{
			m_pData_Manager = new Data_Manager();
		}
	}

	static private Data_Manager			m_pData_Manager;				// 모든 데이터 관리	
	static private Scene_Manager		m_pScene_Manager;			// 모든 씬 관리			
	static private Effect_Manager		m_pEffect_Manager;			// 모든 효과 관리
	static private Audio_Manager		m_pAudio_Manager;				// 모든 소리 관리	
	
	static Manager m_pManager = null;
	static public Manager Get()
	{
		if (m_pManager) return m_pManager;

		GameObject go = GameObject.Find("Manager");

		//Generate it if it doesn't already exist
		if( go == null ) {
			// Falls back to the prefab when no object named Manager is in the scene; the rename
			// drops the (Clone) suffix so later Find calls match.
			go = (GameObject)Instantiate( Resources.Load("PreFab/Manager", typeof( GameObject ) ) );
			
			go.name = "Manager";
		}
		
		m_pManager = go.GetComponent<Manager>();

		return m_pManager;
	}

	static public Data_Manager    Get_Data_Manager()
	{
		if( m_pData_Manager == null ) Get();
		
		return m_pData_Manager;
	}

	static public Scene_Manager    Get_Scene_Manager()
	{
		if( m_pScene_Manager == null ) Get();

		return m_pScene_Manager;
	}

	static public Effect_Manager     Get_Effect_Manager()
	{
		if( m_pEffect_Manager == null ) Get();

		return m_pEffect_Manager;
	}

	static public Audio_Manager     Get_Audio_Manager()
	{
		if( m_pAudio_Manager == null ) Get();

		return m_pAudio_Manager;
	}		

	
	// 스트링 인덱스
	public static string Get_String_Index(int iIndex)
	{
		CSV_STRING_DATA	pTempData = CSV_Manager.String_Data(iIndex);

		if (pTempData == null)
		{
			return string.Empty;
		}

		// Chinese without a variant uses the simplified text, and any language not listed falls
		// back to English.
		switch (Get().m_SystemLanguage)
		{
		case SystemLanguage.Korean:
			return pTempData.szKo;
		case SystemLanguage.Japanese:
			return pTempData.szJp;
		case SystemLanguage.ChineseSimplified:
			return pTempData.szCn;
		case SystemLanguage.ChineseTraditional:
			return pTempData.szTw;
		case SystemLanguage.Chinese:
			return pTempData.szCn;
		case SystemLanguage.Spanish:
			return pTempData.szSp;
		case SystemLanguage.Russian:
			return pTempData.szRu;

		default:
            return pTempData.szEn;
		}
	}

	public static string NumberToString(int iNumber)
	{
		// The "#,#" format prints 0 as an empty string, hence this special case; 1234567 becomes
		// 1,234,567.
		if (iNumber == 0)
		{
			return "0";
		}

		return iNumber.ToString("#,#");
	}


	public SystemLanguage m_SystemLanguage;

	void Awake()
	{	// 씬 변경되도 남음
		// Extra copies are destroyed, but the rest of Awake still runs; the null checks keep the
		// first instance's components in the static fields.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(gameObject);			
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}

		m_SystemLanguage = Application.systemLanguage;

		if(m_pScene_Manager == null)
        {
            m_pScene_Manager = GetComponent<Scene_Manager>();         
        }

        if(m_pEffect_Manager == null)
        {
            m_pEffect_Manager = GetComponent<Effect_Manager>();               
        }

        if(m_pAudio_Manager == null)
        {
            m_pAudio_Manager = GetComponent<Audio_Manager>();
        }

        // Applies the saved sound settings, which needs the Data_Manager built in the constructor
        // and an Audio_Manager on this object.
        m_pAudio_Manager.BGM_ON_OFF(m_pData_Manager.m_bBGM.Get_Bool());
        m_pAudio_Manager.SFX_ON_OFF(m_pData_Manager.m_bSFX.Get_Bool());
    }

	private void OnLevelWasLoaded(int level)
	{
		m_pData_Manager.OnLevelWasLoaded(level);
	}

	static public void PopUpWarning(MonoBehaviour ParentObj, int iStringIndex)
    {
		GameObject go = Instantiate(
			Resources.Load("PreFab/Common/Warning_Popup")) as GameObject;

		go.GetComponent<Warning_Popup>().Play(iStringIndex);

		// The parent is set after Play, and local position and scale are then reset so the popup
		// sits centered at unit scale under ParentObj.
		go.transform.parent = ParentObj.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localScale = new Vector3(1, 1, 1);
    }
	static public void PopUpWarning(MonoBehaviour ParentObj, string text)
	{
		GameObject go = Instantiate(
			Resources.Load("PreFab/Common/Warning_Popup")) as GameObject;

		go.GetComponent<Warning_Popup>().Play(text);

		go.transform.parent = ParentObj.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localScale = new Vector3(1, 1, 1);
	}
}
