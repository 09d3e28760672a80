// Stand-in for the ad service: it shows no ad and prints which one was asked for.
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void showBanner() => Console.WriteLine("Ad asked for: banner");

	public void ExitAd() => Console.WriteLine("Ad asked for: exit");
}
