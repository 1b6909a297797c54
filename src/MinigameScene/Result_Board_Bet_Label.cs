using UnityEngine;

/// <summary>
/// One row: the multiplier text and the reward-times-multiplier text.
/// </summary>
public class Result_Board_Bet_Label : MonoBehaviour 
{
    public UILabel m_Multiple;
    public UILabel m_MultipleCalc;
}
