// Stand-in for the Android native share plug-in (the system share intent): the share is logged.
using UnityEngine;

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D image, string packageNamePattern)
	{
		Debug.Log("share " + (image == null ? "no" : image.width + "x" + image.height) + " image to " + packageNamePattern);
	}
}
