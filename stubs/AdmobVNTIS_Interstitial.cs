// Stand-in for the interstitial ad plug-in: there is no ad service here, so it prints a line
// where an ad would show.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public void showInterstitialImmediately()
	{
		System.Console.WriteLine("[ad] interstitial shown");
	}
}
