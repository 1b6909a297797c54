using UnityEngine;

public class bt_BonusGame : MonoBehaviour 
{
	public UI2DSprite m_PointSprite = null;
	public UILabel m_PointLabel = null;

	// Use this for initialization
	void Start () 
	{
		// 스프라이트.
		int point = Manager.Get_Data_Manager().MinigamePoint;
		// Same scale as the popup bar: 50 points fills half of it.
		m_PointSprite.fillAmount = point * 0.01f;
		// 포인트 출력.
		m_PointLabel.text = point.ToString() + " pt";
	}
}
