using UnityEngine;

/// <summary>
/// Start does nothing, so this component adds no behaviour at runtime.
/// </summary>
public class Minigame_Popup_bt_dia : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
}
