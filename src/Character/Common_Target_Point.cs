/*
 * Holds two transform references for other components; Common_Building reads hit_point to place
 * damage text and hit effects.
 */
using UnityEngine;

public class Common_Target_Point : MonoBehaviour
{
	public Transform hit_point;
	public Transform fire_point;
}
