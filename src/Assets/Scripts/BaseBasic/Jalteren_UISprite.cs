/*
 * Each update copies Anim_FillAmount onto fillAmount so animations can drive it.
 */
using UnityEngine;

public class Jalteren_UISprite : UISprite
{
	public float Anim_FillAmount = 1.0f;

	protected override void OnUpdate()
	{
		base.OnUpdate();

		if (Anim_FillAmount != fillAmount)
		{
			fillAmount = Anim_FillAmount;
		}
	}

}
