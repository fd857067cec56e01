// Stand-in for the AdMob ad plug-in: an interstitial shows nothing; the request is only logged.
using UnityEngine;

public class AdMob
{
	public static void showInterstitial()
	{
		Debug.Log("AdMob: interstitial asked for");
	}
}
