/*
 * Plays the SFX named in PlaySoundAtStart through Audio_Manager each time the object is enabled,
 * and any named SFX on request.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public string PlaySoundAtStart;

	private void OnEnable()
	{
        if( null != PlaySoundAtStart )
            Manager.Get_Audio_Manager().Play_SFX( PlaySoundAtStart );
	}

    public void PlaySoundByName( string szfilename )
    {
        Manager.Get_Audio_Manager().Play_SFX( szfilename );
    }
}
