using UnityEngine;

public class Result_Board_ItemBox : MonoBehaviour 
{
    public UILabel m_ItemboxReward;
    public GameObject m_XItemBox;
    public GameObject m_OItemBox;

    /// <summary>
    /// Exactly one of the two box objects is shown, chosen by bSuccess.
    /// </summary>
    public void SetItemBox(bool bSuccess, int iReward)
    {
        m_XItemBox.SetActive(!bSuccess);
        m_OItemBox.SetActive(bSuccess);
        m_ItemboxReward.text = iReward .ToString();
    }


}
