/*
 * Animates a floating score label taken from the pool. Initialize sets text, colour and scale and
 * restores full alpha. Play starts a rise that moves the object up 0.2 units each step, and after
 * 0.2 seconds it starts a fade that lowers alpha by 0.02 per step. When alpha reaches zero the
 * rise stops and the object is released back to the pool.
 */
using UnityEngine;
using System.Collections;

public class Effect_Score : MonoBehaviour {
    public  UILabel m_Label;
    private float   m_fStartTime;
    private bool    m_bMove;
    private Transform   m_ThisTr;

    void Start()
    {
        m_ThisTr = transform;
    }

    // 초기화
    public  void Initialize(string szContent, Color color, Vector3 scale)
    {
        m_Label.text = szContent;
        // Needed on reuse, since a released object was faded to zero alpha.
        m_Label.alpha = 1.0f;
        m_Label.color = color;
        m_Label.transform.localScale = scale;
    }

    // 연출 시작
    public  void    Play()
    {
        StartCoroutine("ReadyAnimation");
    }

    IEnumerator ReadyAnimation()
    {
        m_bMove = true;
        StartCoroutine("MoveAnimation");
        yield return new WaitForSeconds(0.2f);
        StartCoroutine("PlayAnimation");
        yield return null;
    }

    // 움직임 연출
    IEnumerator MoveAnimation()
    {
        while (m_bMove)
        {
            yield return new WaitForSeconds(0.01f);
            m_ThisTr.localPosition = new Vector3(m_ThisTr.localPosition.x, m_ThisTr.localPosition.y + 0.2f, m_ThisTr.localPosition.z);
        }
        yield return null;
    }

    IEnumerator PlayAnimation()
    {
        while (m_Label.alpha > 0)
        {
            m_Label.alpha -= 0.02f;
            yield return new WaitForSeconds(0.01f);
        }
        m_bMove = false;
        StartCoroutine("DestroyObject");
        yield return null;
    }

    // 오브젝트 파괴
    IEnumerator DestroyObject()
    {
        Pool_Manager.ReleaseObject(gameObject);
        yield return null;
    }
}
