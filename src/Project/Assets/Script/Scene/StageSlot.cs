/*
 * Sets up one stage button on the stage-select pages. Its stage number comes from its parent's
 * name (chapter) and its own name (position), and it then renames itself to that number. It picks
 * a boss sprite or a chapter-pair sprite. It shows the saved stars, or locks itself when the stage
 * is beyond the highest reached. Every tenth stage is a boss and gets an aura that a coroutine
 * pulses.
 */
using UnityEngine;
using System.Collections;

public class StageSlot : MonoBehaviour 
{
	public UILabel StageNumber = null;
	public GameObject ImageLock = null;
	public GameObject ImageStar1 = null;
	public GameObject ImageStar2 = null;
	public GameObject ImageStar3 = null;
	public GameObject ImageAura = null;
	
	private Jalteren_UIButton m_Button;
	private int m_iChapter;
	private int m_iStage;
	
	// Use this for initialization
	void Start () 
	{
		m_Button = GetComponent<Jalteren_UIButton>();
		
		SetChapterAndStage();
		SetStageButtonSprite();

		StageDataSetting();
	}
	
	// 챕터 스테이지 설정.
	void SetChapterAndStage()
	{
		// A parent named "3" and a slot named "4" give chapter index 2 and stage 24.
		m_iChapter = int.Parse(transform.parent.name) - 1;
		m_iStage = (m_iChapter * 10) + int.Parse(gameObject.name);
	}
	
	// 버튼 모양 설정.
	void SetStageButtonSprite()
	{
		// 보스면.
		if( m_iStage % 10 == 0 )
		{
			SetButtonSprite("bt_stage_boss");
			AnimationAura(true);
		}
		// 일반
		else
		{
			SetButtonSprite( GetSpritePrefixName() );
			AnimationAura(false);
		}
	}
	
	// 오라 작동 관련.
	void AnimationAura( bool IsOn )
	{
		ImageAura.SetActive(IsOn);
		// Started for every slot. Where the aura is inactive, the loop never runs and the
		// coroutine ends.
		StartCoroutine( "FadeAura" );
	}
	
	// 오라 작동 루틴.
	IEnumerator FadeAura()
	{
		UISprite spr = ImageAura.GetComponent<UISprite>();
		spr.alpha = 0f;
		
		// Alpha starts at 0, so the first fade-out is skipped. It then climbs to 1 and falls back
		// in 0.01 steps, waiting at least 10 ms per step.
		while (ImageAura.activeSelf)
		{
            while (spr.alpha > 0) 
			{
                yield return new WaitForSeconds(0.010f);
                spr.alpha -= 0.01f;
            }

            while (spr.alpha < 1f) 
			{
                yield return new WaitForSeconds(0.010f);
                spr.alpha += 0.01f;
            }
        }
		
		yield return null;
	}
	
	
	// 스프라이트 이름 가져옴.
	string GetSpritePrefixName()
	{
		// Two chapters share one sprite set. Chapter index 0 gives 0+1 = 1, index 1 gives 1, index
		// 2 gives 1+1 = 2 and index 3 gives 2, so chapters 1-2 use "bt_stage_01".
		int i = (m_iChapter + 1) / 2;
	
		// 홀수 챕터면.
		if( m_iChapter % 2 == 0 )
			i++;
	
		return string.Format("bt_stage_{0:00}", i);
	}
	
	// 버튼 스프라이트 설정.
	void SetButtonSprite( string prefix_name )
	{
		UIButton b = GetComponent<UIButton>();
		
		b.normalSprite = prefix_name + "_up";
		b.pressedSprite = prefix_name + "_down";
	}
	// 스테이지 버튼 데이터 설정.
	void StageDataSetting()
	{
		// From here on the object's name is the full stage number, not its position.
		gameObject.name = m_iStage.ToString("0");
		StageNumber.text = gameObject.name;
		
		// 보스면.
		if( m_iStage % 10 == 0 )
			ImageAura.SetActive( true );
		
		// 저장된 스테이지.
		int iStage = Manager.Get_Data_Manager().m_iStage.Get();
	
		// 개방되었는지 확인.
		if( m_iStage <= iStage )
		{
			// Star counts are indexed by stage-1. A count outside 1 to 3 shows no star.
			int CountStar = Manager.Get_Data_Manager().m_iStarCount[m_iStage-1].Get();
			
			switch(CountStar)
			{
			case 1:
				ImageStar2.SetActive(true);
				break;
			case 2:
				ImageStar1.SetActive(true);
				ImageStar3.SetActive(true);
				// With two stars, the outer stars are nudged inward and down in world units.
				Vector3 StarVector = ImageStar1.transform.position;
				StarVector.x += 0.035f; StarVector.y -= 0.025f;
				ImageStar1.transform.position = StarVector;
				StarVector = ImageStar3.transform.position;
				StarVector.x -= 0.03f; StarVector.y -= 0.025f;
				ImageStar3.transform.position = StarVector;				
				break;
			case 3:
				ImageStar1.SetActive(true);
				ImageStar2.SetActive(true);
				ImageStar3.SetActive(true);
				break;
			}
		}
		else	// 락 설정.
		{
			// Beyond the highest reached stage: the number is hidden and the button is disabled.
			ImageLock.SetActive(true);
			StageNumber.enabled = false;
			m_Button.enabled = false;
		}
	}
}
