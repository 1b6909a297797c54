/*
 * Label that loads localized text on Awake when m_iCSV_Index is nonzero, and copies Anim_mColor
 * onto color each update.
 */
using UnityEngine;

public class Jalteren_UILabel : UILabel 
{

    public int m_iCSV_Index = 0;
	public Color Anim_mColor = Color.white;

	void Awake()
	{
           if (m_iCSV_Index != 0)
            {
                text = Manager.Get_String_Index(m_iCSV_Index);
            }
	}
	protected override void OnUpdate()
	{
		base.OnUpdate();
			
		if (Anim_mColor != color)		
		{
			color = Anim_mColor;
		}
	}

}
