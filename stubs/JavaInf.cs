// Stand-in for JavaInf, the Android ad bridge: prints the ad it was asked for.
using System;

public static class JavaInf
{
    public static void ShowVideoAd(string adName) { Console.WriteLine("JavaInf: video ad " + adName); }
    public static void ShowInterstitialAd(string adName) { Console.WriteLine("JavaInf: interstitial ad " + adName); }
}
