/*
 * Fades the screen through black around scene loads by drawing a 1x1 texture over the whole screen
 * in OnGUI. ChangeScene records the target and runs a coroutine that fades out, waits half a
 * second, loads the scene, clears the object pool, unloads unused assets and then fades in.
 * m_bScene_Changing blocks new requests until the fade-in reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 화면 전환 - (MainScene)
public class Scene_Manager : MonoBehaviour
{
	private Texture2D	m_pFadeTexture;	
	
	/// <summary>
	/// Starting at -1 with direction -1 clamps to 0 on the first OnGUI call, so nothing is drawn
	/// until a fade starts.
	/// </summary>
	private float m_fAlpha = -1.0f;
	private float m_fFadeDir = -1.0f;

	private string m_szSceneName = string.Empty;

	private bool m_bScene_Changing;

	void Awake()
	{
		m_pFadeTexture = new Texture2D(1, 1);
	}

	public void FadeIn()
	{
		m_fAlpha = 1.0f;
		m_fFadeDir = -1.0f;
	}

	public void FadeOut()
	{
		m_fAlpha = 0.0f;	// Start Alpha
		m_fFadeDir = 1.0f;	// FadeFlag
	}

	void OnGUI()
	{
		// Alpha moves by Time.deltaTime on each OnGUI call and stays within 0..1; the texture is
		// rewritten only when alpha changes.
		float fAlpha = Mathf.Clamp01(m_fAlpha + Time.deltaTime * m_fFadeDir);

		if (fAlpha != m_fAlpha)
		{
			m_fAlpha = fAlpha;
			m_pFadeTexture.SetPixel(0, 0, new Color(0, 0, 0, m_fAlpha));
			m_pFadeTexture.Apply();
		}

		if (m_fAlpha > 0)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_pFadeTexture);

		}
		else if (m_bScene_Changing)
		{
			m_bScene_Changing = false;

		}
	}
///////////////////////////////////////////////////// Back Button

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts only in the Credit scene, so Back_Key's other cases are not reached from
			// here.
			switch (m_szSceneName)
			{
				case "Credit":
					Back_Key();
					break;
				default :
					break;
			}

		}

	}

////////////////////


	public void ChangeScene(string szSceneName)
	{
		if (m_szSceneName == szSceneName)
		{
			return;
		}
		
		if( m_bScene_Changing )
		{
			return;
		}
		
		m_szSceneName = szSceneName;
			
		m_bScene_Changing = true;

		StartCoroutine("ChangeSceneCoroutine");
	}

	IEnumerator ChangeSceneCoroutine()
	{
		FadeOut();

		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel(m_szSceneName);

		Pool_Manager.ClearPool();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

		FadeIn();
	}

	void Back_Key()
	{
		if (m_bScene_Changing)
		{
			return;
		}

		switch (m_szSceneName)
		{
		case "Main":
			Application.Quit();
			break;
		case "Shop":
			ChangeScene("Main");
			break;
		case "SelectStage":
			ChangeScene("Shop");
			break;
		case "Game":
			ChangeScene("Shop");
			break;
		case "MiniGame":
			ChangeScene("Shop");
			break;
		case "Ending":
			ChangeScene("Shop");
			break;
		case "Credit":
			ChangeScene("Main");
			break;
		default :
			break;
		}
	}

}
