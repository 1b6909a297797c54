/*
 * Spins this object about world Z at -180 degrees per second of frame time.
 */
using UnityEngine;

public class MinigameScene_RotateZ : MonoBehaviour {
	private Transform m_ThisTr;

	void Start()
	{
		m_ThisTr = gameObject.transform;
	}

	void Update () {
        m_ThisTr.Rotate(Vector3.forward, Time.deltaTime * -180, Space.World);
	}
}
