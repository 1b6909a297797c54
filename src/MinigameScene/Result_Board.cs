/*
 * Holds the labels and buttons of the minigame result panel; MinigameScene fills the labels in
 * SetResultBoard and toggles the bet, close and stop buttons during betting.
 */
using UnityEngine;

public class Result_Board : MonoBehaviour {
    public  UILabel m_TimeScore;
    public  UILabel m_TimeScoreReward;

    public  UILabel m_GetScoreFish;
	public  UILabel m_GetScoreSquid;
    public  UILabel m_GetScoreMermaid;
    public  UILabel m_GetScoreStarFish;
    public  UILabel m_GetScoreReward;

    public  Result_Board_ItemBox m_ItemBox;
    public  UILabel m_ItemBoxReward;
    
    public  UILabel m_TotalScoreReward;

    public  GameObject  m_BetObj;
    public  GameObject  m_BetButton;
    public  GameObject  m_CloseButton;
    public  GameObject  m_StopButton;
}
