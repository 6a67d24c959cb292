// Stand-in for the Android native plugin's AndroidAdMobController: an interstitial ad "shows" at once.
using System;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public void LoadInterstitialAd()
    {
    }

    public void ShowInterstitialAd()
    {
        Console.WriteLine("ad shown");
    }
}
