/*
 * Randomly offers an ad button after a match and always shows the share button.
 */
using UnityEngine;

public class GameSceneUI_Result_Reward_Etc : MonoBehaviour 
{
    public GameObject playAdAnimation;
    public GameObject shareAnimation;

    public UILabel playAdLabel;

    public void SetActiveBt(bool bVictory)
    {
        // The roll is 0 to 99: a win has a 10 percent chance with 300, a loss 25 percent with 100.
        int iRand = Random.Range(0, 100);
        if (bVictory && iRand < 10)
        {
            ActiveplayAdAnimationButton(300);
        }
        else if (!bVictory && iRand < 25)
        {
            ActiveplayAdAnimationButton(100);
        }

        shareAnimation.SetActive(true);
    }
    
	void ActiveplayAdAnimationButton( int iDiamond )
	{
        playAdLabel.text = string.Format(Manager.Get_String_Index(41050), iDiamond);
        playAdAnimation.SetActive(true);
	}

}
