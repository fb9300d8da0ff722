using GleyMobileAds;

/// <summary>
/// The screens' ad calls, each handed on to the ad service for the network that its name gives.
/// </summary>
public class AdsHandler
{
    public static AdsHandler Instance = new AdsHandler();

    public void StartAds()
    {
        Advertisements.Instance.Initialize();
    }

    public void ShowChartbost()
    {
        Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Chartboost);
    }

    public void ShowUnityAd()
    {
        Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Unity);
    }

    public void LoadIntestitialApplovin()
    {
        Advertisements.Instance.LoadInterstitial(SupportedAdvertisers.AppLovin);
    }

    public void ShowIntestitialAdmob()
    {
        Advertisements.Instance.ShowInterstitial(SupportedAdvertisers.Admob);
    }
}
