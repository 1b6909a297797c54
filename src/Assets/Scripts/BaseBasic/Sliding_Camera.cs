/*
 * When enabled, slides the object's local X to m_Target_PosX in equal steps, one per frame, over
 * about m_Frame_Count frames, then disables this component. Y and Z stay unchanged.
 */
using UnityEngine;
using System.Collections;

public class Sliding_Camera : MonoBehaviour 
{
    private float m_fMoveDistance;
    public float m_Target_PosX = -1136.0f;
    public float m_Frame_Count = 25.0f;

    public void OnEnable()
    {
        // The step size is fixed at enable time. For example, from x = 0 to -1136 over 25 frames,
        // each step is 45.44.
        m_fMoveDistance = System.Math.Abs(( m_Target_PosX - transform.localPosition.x ) / m_Frame_Count);
        StartCoroutine( "PlaySliding" );
    }

    private IEnumerator PlaySliding()
    {
        while( IsMove() )
        {
            yield return null;
            float fPosX = GetNextPos();
            // Clamps an overshooting last step so the object stops exactly on the target.
            if( IsLastMove(fPosX) )
                fPosX = m_Target_PosX;

            transform.localPosition = new Vector3( fPosX, transform.localPosition.y, transform.localPosition.z );
        }
        this.enabled = false;
        yield return null;
    }

    private bool IsMove()
    {
        // The direction comes from the target's sign, not from the start position: a positive
        // target moves right, and zero or negative moves left.
        if( m_Target_PosX > 0 )
            return m_Target_PosX > transform.localPosition.x;
        else
            return m_Target_PosX < transform.localPosition.x;
    }

    private bool IsLastMove(float fPosX)
    {
        if( m_Target_PosX > 0 )
            return m_Target_PosX < fPosX;
        else
            return m_Target_PosX > fPosX;
    }

    private float GetNextPos()
    {
        if( m_Target_PosX > 0 )
            return transform.localPosition.x + m_fMoveDistance;
        else
            return transform.localPosition.x - m_fMoveDistance;
    }
}
