using UnityEngine;
using System.Collections;

public class MinigameScene : MonoBehaviour
{
    public  UILabel     m_TimeLabel;
    public  UILabel     m_ScoreLabel;

    public  Drop_Item   m_DropItem;
    public  GameObject  m_UIEnd;
    public  GameObject  m_ObserverTouch;    // worker 이동 영역
    public  Worker      m_Worker;
    public  Result_Board    m_ResultBoard;
    public  GameObject      m_ResultBoardObj;
    public  GameObject      m_ResultItem;
    public  GameObject      m_ItemGain;
    public  GameObject      m_ShareAnimation;
    public  GameObject      m_Option;
    public  GameObject      m_BtOption;
    public  Share_Animation_Button  m_ShareAnimationButton;

    private bool            m_bPlayGame;    // 게임 시작 상태
    private float           m_fPlayStartTime;
    private int             m_iItemBonusCount;
    private bool            m_bRecoding;

    // 점수 획득 정보
    private int[]           m_ScoreCount;

    public  enum SCORE_KIND
    {
        FISH,
        STARFISH,
        MERMAID,
        BOMB,
		SQUID,
        ITEMBOX,
        MAX
    }

    private float   m_fPlayTime;
    private int     m_iGetScore;

    // 보상 다이아
    private int     m_iTotalReward;

    void Start()
    {
		Manager.Get_Audio_Manager().Stop_BGM();

        m_BtOption.SetActive(false);

        m_ScoreCount = new int[(int)SCORE_KIND.MAX];

        for (int i = 0; i < (int)SCORE_KIND.MAX; ++i)
        {
            m_ScoreCount[i] = 0;
        }

        StartRecording();
    }

    void StartRecording()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        if (m_bRecoding == false)
        {
            m_bRecoding = true;
            CommonModule.Start_Recording();
        }
#endif
    }

    void EndRecording()
    {
#if UNITY_IPHONE && !UNITY_EDITOR
        if (m_bRecoding == true)
        {
            m_bRecoding = false;
            CommonModule.End_Recording();
        }
#endif
    }

    // 게임 실행
    public void PlayGame()
    {
        m_bPlayGame = true;
        m_fPlayStartTime = Time.time;
        m_ObserverTouch.SetActive(true);
        m_BtOption.SetActive(true);

		Manager.Get_Audio_Manager().Play_BGM("bgm_minigame");

        m_Worker.PlayGame();
    }

    void Update()
    {
        if (m_bPlayGame)
        {
            m_fPlayTime = Time.time - m_fPlayStartTime;

            m_TimeLabel.text = GetTimeString(m_fPlayTime);

            // 떨어지는 물체 관리
            m_DropItem.DropObject(m_fPlayTime);

            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                if (m_Option.activeSelf == false)
                {
                    onClickOptionButton();
                }
                else
                {
                    onClickContinue();
                }
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (m_bPlayGame == true)
        {
            if (focus == true)
            {
                if (m_Option.activeSelf == false)
                {
                    onClickOptionButton();
                }
            }
        }
    }

    public int GetTotalReward()
    {
        return m_iTotalReward;
    }

    public void SetTotalRewardMultiple(int iMultiple)
    {
        m_iTotalReward = m_iTotalReward * iMultiple;
    }

    public void EndGame()
    {
        m_bPlayGame = false;
        m_ObserverTouch.SetActive(false);
        m_BtOption.SetActive(false);

		Manager.Get_Audio_Manager().Stop_BGM();

        // 아이템 상자가 없으면 result Board만 출력
        if (m_ScoreCount[(int)SCORE_KIND.ITEMBOX] > 0)
        {
            StartCoroutine("DelayResultItem");
        }
        else
        {
            StartCoroutine("DelayResultBoard");
        }
    }

    IEnumerator DelayResultItem()
    {
        yield return new WaitForSeconds(2);
        m_UIEnd.SetActive(true);

        SetResultItem();
        SetResultBoard();

        m_ResultItem.SetActive(true);
    }

    IEnumerator DelayResultBoard()
    {
        yield return new WaitForSeconds(2);
        m_UIEnd.SetActive(true);

		Manager.Get_Audio_Manager().Play_SFX("mini_result");

        SetResultBoard();
        m_ResultBoardObj.SetActive(true);
        m_ShareAnimation.SetActive(true);
    }

    // 아이템 상자 결과에 따라 텍스처 교체
    void SetResultItem()
    {
        int iPercent = Random.Range(1, 101);

        if (iPercent < 26)
        {
            SetTextureNBonusCount(25);
        }
        else if (iPercent < 41)
        {
            SetTextureNBonusCount(50);
        }
        else if (iPercent < 56)
        {
            SetTextureNAddItem(61010);
        }
        else if (iPercent < 71)
        {
            SetTextureNAddItem(61030);
        }
        else if (iPercent < 86)
        {
            SetTextureNAddItem(61050);
        }
        else if (iPercent < 101)
        {
            SetTextureNAddItem(61070);
        }
    }

    void SetTextureNBonusCount(int iCount)
    {
        UISprite ItemSprite = m_ItemGain.GetComponent<UISprite>();

        ItemSprite.spriteName = "dia" + iCount.ToString();
        m_iItemBonusCount = iCount;
    }

    void SetTextureNAddItem(int iIndex)
    {
        CSV_ITEM_DATA ItemData = CSV_Manager.Item_Data(iIndex);
        UISprite ItemSprite = m_ItemGain.GetComponent<UISprite>();
        ItemSprite.spriteName = ItemData.szButtonTextureName;

        CharDataNode CharData = Manager.Get_Data_Manager().GetCharData(iIndex);

        CharData.iCount++;
    }

    string GetItemTextureName(int iIndex)
    {
        return CSV_Manager.Item_Data(iIndex).szButtonTextureName;
    }

    void SetResultBoard()
    {
        int iGetScoreReward = m_iGetScore / 10;
        int iTimeScoreReward = 0;

        if (m_fPlayTime > 120)
        {
            iTimeScoreReward = 20;
        }
        else
        {
            iTimeScoreReward = (int)m_fPlayTime / 6;
        }

        m_iTotalReward = iTimeScoreReward + iGetScoreReward + m_iItemBonusCount;

        m_ResultBoard.m_TimeScore.text = GetTimeString(m_fPlayTime);
        m_ResultBoard.m_TimeScoreReward.text = iTimeScoreReward.ToString();
        m_ResultBoard.m_GetScoreFish.text = m_ScoreCount[(int)SCORE_KIND.FISH].ToString();
		m_ResultBoard.m_GetScoreSquid.text = m_ScoreCount[(int)SCORE_KIND.SQUID].ToString();
		m_ResultBoard.m_GetScoreMermaid.text = m_ScoreCount[(int)SCORE_KIND.MERMAID].ToString();

        if (m_ScoreCount[(int)SCORE_KIND.STARFISH] > 0)
        {
            m_ResultBoard.m_GetScoreStarFish.text = (-m_ScoreCount[(int)SCORE_KIND.STARFISH]).ToString();
            m_ResultBoard.m_GetScoreStarFish.color = Color.red;
        }
        else
        {
            m_ResultBoard.m_GetScoreStarFish.text = m_ScoreCount[(int)SCORE_KIND.STARFISH].ToString();
        }

        if (m_ScoreCount[(int)SCORE_KIND.ITEMBOX] > 0)
        {
            m_ResultBoard.m_ItemBox.SetItemBox(true, m_iItemBonusCount);
        }
        else
        {
            m_ResultBoard.m_ItemBox.SetItemBox(false, m_iItemBonusCount);
        }

        m_ResultBoard.m_ItemBoxReward.text = m_iItemBonusCount.ToString();
        m_ResultBoard.m_GetScoreReward.text = iGetScoreReward.ToString();
        m_ResultBoard.m_TotalScoreReward.text = m_iTotalReward.ToString();
    }

    // 플레이 중인지 확인
    public  bool    IsPlaying()
    {
        return m_bPlayGame;
    }

    string GetTimeString(float fTime)
    {
        int iMinite = (int)fTime / 60;
        int iSecond = (int)fTime % 60;
        int iMili = (int)((fTime - (int)fTime) * 100);

        return string.Format("{0:00}\'{1:00}\'\'{2:00}", iMinite, iSecond, iMili);
    }

    public  void    AddScore(int iKind, int iAddScore)
    {
        if (m_bPlayGame == true)
        {
            if (iKind != (int)SCORE_KIND.ITEMBOX)
            {
                m_iGetScore += iAddScore;
                if (m_iGetScore < 0)
                {
                    m_iGetScore = 0;
                }
                m_ScoreLabel.text = m_iGetScore.ToString();
            }
            m_ScoreCount[iKind]++;
        }
    }

    public void onClickClose()
    {
        Manager.Get_Data_Manager().Diamond += m_iTotalReward;
        EndRecording();
        Manager.Get_Scene_Manager().ChangeScene("Shop");
    }

    public void onClickBet()
    {
        m_ResultBoard.m_BetButton.SetActive(false);
        m_ResultBoard.m_CloseButton.SetActive(false);
        m_ResultBoard.m_StopButton.SetActive(true);
        m_ResultBoard.m_TotalScoreReward.text = string.Empty;

        m_ResultBoard.m_BetObj.SetActive(true);
    }

    public void onClickStop()
    {
        m_ResultBoard.m_StopButton.SetActive(false);

        m_ResultBoard.m_BetObj.GetComponent<Result_Board_Bet>().Stop();
    }

    // close버튼 활성화
    public void SetActiveCloseButton(bool bSet)
    {
        m_ResultBoard.m_CloseButton.SetActive(bSet);
    }

    public void onClickOptionButton()
    {
        m_Option.SetActive(true);
        Time.timeScale = 0;
    }

    public void onClickGiveUp()
    {
        Time.timeScale = 1;
        EndRecording();
        Manager.Get_Scene_Manager().ChangeScene("Shop");
    }

    public void onClickContinue()
    {
        m_Option.SetActive(false);
        Time.timeScale = 1;
    }

    public void onClickShareAnimation()
    {
        EndRecording();
        m_ShareAnimationButton.ClickShareRecoding();
    }
}
