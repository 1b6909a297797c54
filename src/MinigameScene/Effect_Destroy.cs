/*
 * Destroys its own game object after a delay, one second by default, using a coroutine whose wait
 * follows scaled game time.
 */
using UnityEngine;
using System.Collections;

public class Effect_Destroy : MonoBehaviour {
    private float   m_fEndDelay;

    public  void    DestroyObject(float fEndDelay = 1.0f)
    {
        m_fEndDelay = fEndDelay;
        StartCoroutine("DestroyObjectCoroutine");
    }

    IEnumerator DestroyObjectCoroutine()
    {
        yield return new WaitForSeconds(m_fEndDelay);
        Destroy(gameObject);
        yield return null;
    }
}
