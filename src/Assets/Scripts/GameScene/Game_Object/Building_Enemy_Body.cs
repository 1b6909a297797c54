/*
 * Sets the sprite from the current stage's texture index, which counts from 1 while bodySprites
 * counts from 0; an index past the end of the list logs an error and leaves the sprite unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class Building_Enemy_Body : MonoBehaviour
{
	public List<Sprite> bodySprites;

// Method _______________________________________________________________________________________ //

	void Start ()
	{
		CSV_STAGE_DATA pStage = CSV_Manager.Stage_Data (Manager.Get_Data_Manager ().m_iPlayStage);

		int iBodyIndex = pStage.iDogHomeTextureIndex - 1;

		if( bodySprites.Count <= iBodyIndex ) {
			Debug.Log("Error bodySprites.Count < textureIndex");
			return;
		}

		gameObject.GetComponent<SpriteRenderer> ().sprite = bodySprites [iBodyIndex];
	}
}
