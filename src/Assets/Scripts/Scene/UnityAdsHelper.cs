/*
 * Shows a Unity Ads placement and maps its result to the caller's callbacks: Finished calls
 * onFinished, Skipped calls onSkipped, and Failed calls neither, so the caller hears nothing when
 * an ad fails. Either callback may be null.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

/*
 * Unity Ads: 광고를 보여주고 결과에 따라 콜백합니다.
 */
public static class UnityAdsHelper
{
	public static bool IsReady()
	{
		return Advertisement.IsReady();
	}

	public static void ShowAd(string szPlacement, Action onFinished, Action onSkipped)
	{
		Debug.Log("UnityAdsHelper.ShowAd(" + szPlacement + ")");

		ShowOptions options = new ShowOptions();
		options.resultCallback = delegate(ShowResult result)
		{
			Debug.Log("UnityAdsHelper.onResult(" + result + ")");
			switch (result)
			{
			case ShowResult.Finished:	if (onFinished != null) onFinished();	break;
			case ShowResult.Skipped:	if (onSkipped != null) onSkipped();		break;
			case ShowResult.Failed:		break;
			}
		};
		Advertisement.Show(szPlacement, options);
	}
}
