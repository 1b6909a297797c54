/*
 * Each time it is enabled, shakes the background map and the field for playTime seconds. It
 * alternates every 0.02 s between a random offset and the origin, then recentres both and disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Shake_Field : MonoBehaviour
{
    public float playTime = 0.5f;
	public float rangeShakeX = 12.0f; 
    public float rangeShakeY = 8.0f;

	private float shakeTime = 0.0f;
	private Transform mapTr;
	private Transform fieldTr;
	
    public void OnEnable()
    {
        shakeTime = Time.time + playTime;
		StartCoroutine("PlayShake");
    }

    IEnumerator PlayShake()
    {
        bool isStartPoint = false;
		mapTr = GameScene._t.m_BG.m_Map.transform;
		fieldTr = GameScene._t.m_Field.transform;
        // Clearing enabled from outside ends the loop early, and the field is still recentred
        // afterwards.
        while( enabled && shakeTime > Time.time )
        {
			yield return new WaitForSeconds( 0.02f );
			if( isStartPoint )
				SetShakePosition( 0.0f, 0.0f );
			else
				SetShakePosition( Random.Range( -rangeShakeX, rangeShakeX ), Random.Range( -rangeShakeY, rangeShakeY ) );
			// Alternating with the origin means each random offset lasts one 0.02 s tick.
			isStartPoint = !isStartPoint;
        }
		SetShakePosition( 0.0f, 0.0f );
        enabled = false;
    }

	void SetShakePosition( float shakeX, float shakeY )
	{
		mapTr.localPosition = new Vector3(shakeX, shakeY, 0.0f);
		// The field moves 0.004 of the map offset. For example, an offset of 12 becomes 0.048.
		fieldTr.localPosition = new Vector3(shakeX * 0.004f, shakeY * 0.004f , 0.0f);
	}
}
