/*
 * Each update copies Anim_FillAmount and Anim_mColor onto fillAmount and color, so animating those
 * fields drives the sprite.
 */
using UnityEngine;

public class Jalteren_UI2DSprite : UI2DSprite 
{	
	public float Anim_FillAmount = 1.0f;

	public Color Anim_mColor = Color.white;	

	protected override void OnUpdate()
	{
		base.OnUpdate();

		if (Anim_FillAmount != fillAmount)
		{
			fillAmount = Anim_FillAmount;
		}

		if (Anim_mColor != color)		
		{
			color = Anim_mColor;
		}

	}

}
