// Stand-in for the ad service: it shows no ad and calls no network, it only says where one would show.
using System;

public static class TAdMobBanner
{
	public static void TryToShow_AdmobInterstitialAd(int seconds)
	{
		Console.WriteLine("(an interstitial ad would show here)");
	}
}
