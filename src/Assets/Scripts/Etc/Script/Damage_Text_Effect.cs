/*
 * Animates a floating damage number. Each enable resets both text meshes to opaque and restarts
 * the clock. Every m_fDelay seconds Update moves the label up by m_fMoveY. After 0.2 s each step
 * also lowers alpha by 0.1, and once it is nearly transparent the object returns itself to the
 * pool.
 */
using UnityEngine;

public class Damage_Text_Effect : MonoBehaviour
{
	public float m_fDelay = 0.04f;
	public TextMesh m_Label;
    public TextMesh m_LabelBg;
	public float m_fMoveY = 2.0f;

	private bool m_bPlay = false;

	private float m_fStartTime = 0.0f;
	private float m_fUpdateTime = 0.0f;

	private Transform m_ThisTr;

	void Start ()
	{
		m_ThisTr = transform;
	}

	public void SetText(string text)
	{
        m_Label.text = text;
        m_LabelBg.text = text;
	}

	/// <summary>
	/// OnEnable runs again each time the pool reactivates this object, so every reuse starts opaque
	/// with a fresh timer.
	/// </summary>
	void OnEnable()
	{
		m_bPlay = true;
		m_Label.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_LabelBg.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		m_fStartTime = Time.time;
		m_fUpdateTime = m_fStartTime + m_fDelay;
	}
	
	void Update () 
	{
		if( m_Label == null )
			return;

		if( m_bPlay )
		{
			float fTime = Time.time;
			if( m_fUpdateTime < fTime )
			{
				// Advancing by m_fDelay keeps steps on a fixed grid from the start time, but a
				// long frame still produces only one step.
				m_fUpdateTime += m_fDelay;

				MoveY();

				// Starting from alpha 1.0, about ten fade steps bring it below 0.1. With the
				// default 0.04 s delay, the fade takes roughly 0.4 s after the first 0.2 s.
				if( m_fStartTime + 0.2f < fTime )
				{
					m_Label.color = new Color(1.0f, 1.0f, 1.0f, m_Label.color.a - 0.1f);
                    m_LabelBg.color = new Color(0.0f, 0.0f, 0.0f, m_LabelBg.color.a - 0.1f);
					if( m_Label.color.a < 0.1f )
					{
						m_bPlay = false;
						Pool_Manager.ReleaseObject( gameObject );
					}
				}
			}
		}
	}

	void MoveY()
	{
		if( m_Label == null )
			return;

		m_ThisTr.localPosition = new Vector3(m_ThisTr.localPosition.x, m_ThisTr.localPosition.y + m_fMoveY, 0.0f);
	}
}
