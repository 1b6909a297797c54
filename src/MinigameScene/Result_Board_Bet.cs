using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Three labels scroll upward and wrap around. Stop() fixes the result, and the scroll then slows
/// until the selected label's follower has wrapped enough times.
/// </summary>
public class Result_Board_Bet : MonoBehaviour 
{
    List<GameObject> m_BetLabelObjList = new List<GameObject>();
    List<Result_Board_Bet_Label> m_BetLabelList = new List<Result_Board_Bet_Label>();

    float m_fMoveY = 8f;
    float m_fEndY = 60f;
    float m_fIncY = 60f;

    public MinigameScene m_MinigameScene;
    public List<GameObject> m_Fireworks = new List<GameObject>();

    bool m_bStop;
    int m_iSelectIndex = 0;
    int m_iMaxStopLoopCount = 6;
    int m_iStopLoopCount = 0;

    bool m_bCloseButton = false;
    int m_iResultMutiple = 0;

    Transform m_ThisTr;

    void Start() 
    {
        m_ThisTr = transform;

        // Labels start at -30, 30 and 90, spaced by m_fIncY.
        float y = -30;
        for(int i = 0 ; i < 3 ; i++)        
        {
            GameObject obj = Instantiate(Resources.Load("PreFab/Minigame/Bet_Label")) as GameObject;
            Transform tr = obj.transform;
            tr.parent = m_ThisTr;
            tr.localScale = new Vector3 (1, 1,1);
            tr.localPosition = new Vector3(0, y, 0);
            y += m_fIncY;

            m_BetLabelObjList.Add(obj);

            Result_Board_Bet_Label obj_nunber = obj.GetComponent<Result_Board_Bet_Label>();
            SetRandomValue(obj_nunber);
            m_BetLabelList.Add(obj_nunber);
        }
	}

    void SetRandomValue(Result_Board_Bet_Label BetLabel)
    {
        // Integer Random.Range excludes the max, giving 0..10, the same range as the colour cases.
        int rand_value = Random.Range(0, 11);
        SetLabel(BetLabel, rand_value);
    }

    void SetLabel(Result_Board_Bet_Label BetLabel, int iValue)
    {
        BetLabel.m_Multiple.text = "X"+ iValue.ToString();
        // The reward is shown already multiplied, e.g. a total of 150 at X3 shows 450.
        BetLabel.m_MultipleCalc.text = (m_MinigameScene.GetTotalReward() * iValue).ToString();
        BetLabel.m_Multiple.color = GetColorByMultiple(iValue);
        BetLabel.m_MultipleCalc.color =   BetLabel.m_Multiple.color; 
    }

    Color GetColorByMultiple (int iRandValue)
    {
        switch(iRandValue)
        {
            case 0: return new Color(255f/255f, 63f/255f, 63f/255f);
            case 1: return new Color(255/255f, 255/255f, 255/255f);
            case 2: case 3: case 4: return new Color(59/255f, 254/255f, 44/255f);
            case 5: case 6: case 7: return new Color(44/255f, 212/255f, 254/255f);
            case 8: case 9: case 10: return new Color(255/255f, 178/255f, 44/255f);
            default: return Color.white;
        }
    }

    void Update()
    {
        if(m_bStop == true)
        {
            if(m_iStopLoopCount >= m_iMaxStopLoopCount)
            {
                if(m_bCloseButton == false)
                {
                    m_MinigameScene.SetActiveCloseButton(true);
                    m_bCloseButton = true;
                    // A multiple of 0 or 1 gets its own sound. Anything higher also plays the
                    // fireworks.
                    if(m_iResultMutiple == 0)
                    {
                        Manager.Get_Audio_Manager().Play_SFX("mini_0");
                    }
                    else if(m_iResultMutiple == 1)
                    {
                        Manager.Get_Audio_Manager().Play_SFX("mini_1");
                    }
                    else
                    {
                        Manager.Get_Audio_Manager().Play_SFX("mini_2");
                        StartCoroutine("FireWork");
                    }
                }
            }
            else
            {
                // 점점 느려짐
                m_fMoveY -= 0.02f;
                if(m_fMoveY < 0.02f)
                {
                    // 멈춤
                    return;
                }

                MoveLabelObj();

            }
        }
        else
        {
            MoveLabelObj();
        }



        
    }

    /// <summary>
    /// Fireworks are switched on one at a time, 0.8 seconds apart.
    /// </summary>
    IEnumerator FireWork()
    {
        foreach(GameObject GO in m_Fireworks)
        {
            GO.SetActive(true);
            Manager.Get_Audio_Manager().Play_SFX_NoDelay("mini_fire");
            yield return new WaitForSeconds(0.8f);
        }
    }

    

    public void MoveLabelObj()
    {
        float y = 0;
        for(int i = 0 ; i < m_BetLabelObjList.Count ; i++ )
        {

            Transform tr = m_BetLabelObjList[i].transform;
            y = tr.localPosition.y + m_fMoveY;
            // A label past m_fEndY jumps to m_fIncY below the next label, keeping the spacing.
            if(m_fEndY < y)
            {
                 Manager.Get_Audio_Manager().Play_SFX_NoDelay("mini_bet");
                int NextIndex = i +1;
                //// MAX 값은 0번으로 gogo
                if(i == 2)
                {
                    NextIndex = 0;
                }
                y = m_BetLabelObjList[NextIndex].transform.localPosition.y - m_fIncY;

                if(m_bStop == true)
                {
                    // Stop() keeps m_iSelectIndex + 1 a valid index, so this count can reach
                    // m_iMaxStopLoopCount.
                    if(i == m_iSelectIndex + 1)
                    {
                        m_iStopLoopCount ++;
                    }
                }
                else
                {
                    // Values are only re-rolled while spinning, so the result set by Stop() stays
                    // on screen.
                    SetRandomValue(m_BetLabelList[i]);
                }
            }

            tr.localPosition = new Vector3(0, y, 0);
        }
    }

    public void Stop()
    {
        /// 정지할때 멈추는 배수값 정리
        m_bStop = true;
        // 최소값의 인덱스 
        float min = 2000f;
        // The lowest label is chosen. If that is the last index, 0 is used, so its follower index
        // stays in range.
        for(int i = 0 ; i < m_BetLabelObjList.Count ; i++ )
        {

            Transform tr = m_BetLabelObjList[i].transform;

            if(tr.localPosition.y < min)
            {
                min = tr.localPosition.y;
                m_iSelectIndex = i;
            }
        }
        if(m_iSelectIndex +1 == m_BetLabelObjList.Count)
        {
            m_iSelectIndex = 0;
        }

        int Bonus_index = Manager.Get_Data_Manager().BonusGameIndex;
        // The result comes from the bonus table row, not from the random values shown.
        m_iResultMutiple = CSV_Manager.Bonus_Data(Bonus_index).iScale;
        SetLabel(m_BetLabelList[m_iSelectIndex], m_iResultMutiple);

        

        // The row index cycles 1..500 and is saved, so the next game uses the next row.
        Bonus_index ++;
        if(Bonus_index > 500)
        {
            Bonus_index = 1;
        }
        Manager.Get_Data_Manager().BonusGameIndex = Bonus_index;

        m_MinigameScene.SetTotalRewardMultiple(m_iResultMutiple);
    }

    
    
    
}
