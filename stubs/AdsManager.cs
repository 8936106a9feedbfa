// Stand-in for the ad service: it shows no ad, it records and prints what it was asked.
using UnityEngine;

public static class AdsManager
{
    public static void ShowBanner() { Engine.Print("ad: show banner"); }
    public static void HideBanner() { Engine.Print("ad: hide banner"); }
    public static void ShowHeyzapInterstitial() { Engine.Print("ad: show Heyzap interstitial"); }
    public static void ShowAdmobInterstitial() { Engine.Print("ad: show AdMob interstitial"); }
}
