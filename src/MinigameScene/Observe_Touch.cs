/*
 * Moves the worker horizontally to follow a pressed pointer. OnPress records the start x in panel
 * units and arms the press. While the press lasts, Update samples the pointer every 0.02 seconds,
 * flips the worker to face the drag direction, and shifts it by the drag delta, clamped 20 units
 * inside the panel edges.
 */
using UnityEngine;

public class Observe_Touch : MonoBehaviour {
    public  UIPanel     m_UIRootPanel;
    public  GameObject  m_Worker;

    private float       m_fPrePosX;
    private bool        m_bPress;
    private Transform   m_WorkerTr;             // 캐릭터 이동좌표
    private float       m_fUpdateTime;
    private float       m_fDelayTime = 0.02f;

    void Start()
    {
        m_WorkerTr = m_Worker.transform;
    }

    void Update()
    {
        if (m_bPress)
        {
            if (m_fUpdateTime > Time.time)
            {
                return;
            }
            // Advancing by a fixed step instead of resetting from the current time lets several
            // steps run on consecutive frames after a slow frame.
            m_fUpdateTime += m_fDelayTime;

            // Converts screen pixels to panel units: a pointer at 540 on a 1080-pixel screen with
            // a 720-wide panel gives 360.
            float fPosX = Input.mousePosition.x * m_UIRootPanel.width / Screen.width;
            float fAddPosX = fPosX - m_fPrePosX;

            // Moves under 2 units are skipped without updating m_fPrePosX, so small motions add up
            // until they pass the threshold.
            if (Mathf.Abs(fAddPosX) < 2)
            {
                return;
            }

            if (fAddPosX < 0)
            {
                m_WorkerTr.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                m_WorkerTr.localScale = new Vector3(-1, 1, 1);
            }

            float fAddLocalPosX = m_WorkerTr.localPosition.x + fAddPosX;

            // For a 720-wide panel this keeps the worker between -340 and 340.
            if (m_UIRootPanel.width / 2 - 20 < fAddLocalPosX)
            {
                fAddLocalPosX = m_UIRootPanel.width / 2 - 20;
            }
            else if (-m_UIRootPanel.width / 2 + 20 > fAddLocalPosX)
            {
                fAddLocalPosX = -m_UIRootPanel.width / 2 + 20;
            }

            m_WorkerTr.localPosition = new Vector3(fAddLocalPosX, m_WorkerTr.localPosition.y, m_WorkerTr.localPosition.z);
            m_fPrePosX = fPosX;
        }
    }

    public  void    OnPress(bool isPressed)
    {
        if (isPressed)
        {
            m_fPrePosX = Input.mousePosition.x * m_UIRootPanel.width / Screen.width;
            if (m_bPress == false)
            {
                m_bPress = true;
                m_fUpdateTime = Time.time + m_fDelayTime;
            }
        }
        else
        {
            m_bPress = false;
        }
    }
}
