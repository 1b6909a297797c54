/*
 * Button that resets to instant, all-white state colors and plays m_szSoundFileName through the
 * audio manager on enabled clicks.
 */
using UnityEngine;

// 버튼 클릭시 효과음 재생
public class Jalteren_UIButton : UIButton
{
	public string m_szSoundFileName = "effect_click";


	void Reset()
	{
		duration = 0f;
		hover = Color.white;
		pressed = Color.white;
		disabledColor = Color.white;
	}


	protected override void OnClick()
	{
		base.OnClick();

		if(enabled)
		{
			Manager.Get_Audio_Manager().Play_SFX(m_szSoundFileName);
		}
	}

}
