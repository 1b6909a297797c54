/*
 * Ties a minimap strip to the camera's horizontal position. Each frame, while a press is held, the
 * touch's x position moves the camera; otherwise the camera keeps its x and the view marker
 * follows it. The press flag is set by onPress and onDragOver and cleared by onRelease and
 * onDragOut.
 */
using UnityEngine;
using System;

public class GameSceneUI_Mini_Map : MonoBehaviour 
{
    [HideInInspector]
    public float m_fWorldWidth;
    [HideInInspector]
    public float m_fWorldHeight;
    [HideInInspector]
    public float m_fMiniMapWidth;
    [HideInInspector]
    public float m_fMiniMapHeight;

    public GameObject m_Camera;
    public GameObject m_CameraField;
    public GameObject m_MinimapView;

    private UI2DSprite m_Sprite;
    private bool m_bPress;
    private float m_fDragTime;
    private float m_fCheckTime = 0.02f;

    private Transform m_SpriteTr;
    private Transform m_CameraTr;
    private Transform m_MinimapViewTr;

    private void Awake()
    {
        UIWidget cf = m_CameraField.GetComponent<UIWidget>();
        m_fWorldWidth = cf.width;
        m_fWorldHeight = cf.height;
        m_CameraTr = m_Camera.transform;
        m_MinimapViewTr = m_MinimapView.transform;

        m_Sprite = GetComponent<UI2DSprite>();
        m_SpriteTr = m_Sprite.transform;

		// 54 pixels of the sprite width are left out of the track; TouchMinimapMove uses the same
		// 54.
		m_fMiniMapWidth = m_Sprite.width - 54;
        m_fMiniMapHeight = m_Sprite.height;
	
        MinimapViewMove();
    }
    
    public void AddUnit(GameObject Unit)
	{
		Transform trObject = Unit.transform;

		// The unit becomes a child of the minimap sprite, placed at its position with unit scale.
		trObject.parent = m_SpriteTr;
		trObject.localScale = new Vector3(1, 1, 1);
		trObject.position = m_SpriteTr.position;
	}

    public void onPress()
    {
        ActivePress();
        m_fDragTime = Time.time + m_fCheckTime;
    }

    public void onDragOver()
    {
        // Drag-over refreshes the press at most once every m_fCheckTime seconds.
        if (m_fDragTime < Time.time)
        {
            ActivePress();
            m_fDragTime = Time.time + m_fCheckTime;
        }
    }

    public void onRelease()
    {
        InactivePress();
    }

    public void onDragOut()
    {
        InactivePress();
    }

    private void ActivePress()
    {
        m_bPress = true;
    }

    private void InactivePress()
    {
        m_bPress = false;
    }

    private void Update()
    {
        if (IsPress())
        {
            TouchMinimapMove();
        }
        else
        {
            CameraMinimapMove();
        }
    }

    private bool IsPress()
    {
        return m_bPress;
    }

    private void TouchMinimapMove()
    {
        float fMove = Input.mousePosition.x - Screen.width * 0.5f;
        // Example: a screen 1600 wide and a sprite 454 wide give 1600 * 400 / 800 = 800; a touch
        // at x 1000 is 200 right of center, so the camera goes to a quarter of the world width
        // before the clamp.
        float fReflectMove = Screen.width * (m_Sprite.width - 54.0f) / 800.0f;
        float fMoveX = m_fWorldWidth * fMove / fReflectMove;

        if (Math.Abs(fMoveX) > GameScene.m_fLimitCameraPos)
        {
            fMoveX = (fMoveX > 0) ? GameScene.m_fLimitCameraPos : -GameScene.m_fLimitCameraPos;
        }
        MinimapMove(fMoveX);
    }

    private void CameraMinimapMove()
    {
        MinimapMove(m_CameraTr.localPosition.x);
    }

    private void MinimapMove(float fMoveX)
    {
        // Camera y and z are reset to 0 on each call.
        m_CameraTr.localPosition = new Vector3(fMoveX, 0, 0);
        MinimapViewMove();
    }

    private void MinimapViewMove()
    {
        Vector3 cameraTrPos = m_CameraTr.localPosition;
        // Marker x scales camera x by track over world width: 500 in a 2000 world on a 400 track
        // gives 100.
        float fMoveX = m_fMiniMapWidth * cameraTrPos.x / m_fWorldWidth;
        m_MinimapViewTr.localPosition = new Vector3(fMoveX, m_MinimapViewTr.localPosition.y, m_MinimapViewTr.localPosition.z);
    }
}
