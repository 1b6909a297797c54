// Stand-in for the native message popup plug-in: the popup is logged.
using UnityEngine;

public class MobileNativeMessage
{
	public MobileNativeMessage(string title, string message) { Debug.Log("native message: " + title + " | " + message); }
}
