/*
 * Each time the object is enabled, waits m_WaitTime seconds (2 by default) and then returns it to
 * Pool_Manager.
 */
using UnityEngine;
using System.Collections;

public class Destroy_WaitForTime : MonoBehaviour
{
	public float m_WaitTime = 2.0f;

    private void OnEnable()
    {
        StartCoroutine( "DestroyObject" );
    }

    private IEnumerator DestroyObject()
    {
        yield return new WaitForSeconds( m_WaitTime );
        Pool_Manager.ReleaseObject( transform.gameObject );
    }
}
