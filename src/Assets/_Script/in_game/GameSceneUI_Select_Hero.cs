/*
 * Handles one hero choice on the selection screen: the button works only for playable heroes,
 * m_Check shows whether the hero is picked, and each click toggles the pick in Data_Manager before
 * the hero board refreshes its slots.
 */
using UnityEngine;

public class GameSceneUI_Select_Hero : MonoBehaviour 
{
    public int m_iIndex;
    public GameObject m_Check;
    private Jalteren_UIButton m_SlotButton;

    // Use this for initialization
    void Start () 
    {
        m_SlotButton = GetComponent<Jalteren_UIButton>();
        InitEnable();
        InitHeroSelect();
    }

    private void InitEnable()
    {
        m_SlotButton.enabled = Manager.Get_Data_Manager().GetCharData(m_iIndex).bPlayable;
        // Grayed when the button reports itself disabled after that.
        if (!m_SlotButton.isEnabled)
        {
            m_SlotButton.defaultColor = Color.gray;
        }
    }

    private void InitHeroSelect()
    {
        if (Manager.Get_Data_Manager().IsHeroSelect(m_iIndex))
        {
            m_Check.SetActive(true);
        }
    }

	// Update is called once per frame
	private void Update () 
    {

	}
	
	public void onClick()
    {
        if (m_Check.activeSelf == true)
        {
            Manager.Get_Data_Manager().DelHeroSelect(m_iIndex);
            m_Check.SetActive(false);
        }
        else
        {
            // The check appears only if AddHeroSelect accepts the pick.
            if(Manager.Get_Data_Manager().AddHeroSelect(m_iIndex))
            {
                m_Check.SetActive(true);
            }
        }

        GameScene._t.GetHeroBoard().ChangeHeros();
    }
}
