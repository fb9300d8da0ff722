// Stand-in for the GleyMobileAds plug-in and its ad service: it keeps the user's consent, prints each ad request and
// shows no ad.
using UnityEngine;
using GleyMobileAds;

namespace GleyMobileAds
{
    public interface ICustomAds { }

    public enum SupportedAdvertisers { Admob, AppLovin, Chartboost, Unity }

    public class MediationSettings
    {
        public SupportedAdvertisers advertiser;
    }

    public class PlatformSettings { }
}

public class Advertisements
{
    public static Advertisements Instance = new Advertisements();
    bool? consent;

    public bool UserConsentWasSet()
    {
        return consent.HasValue;
    }

    public void SetUserConsent(bool accept)
    {
        consent = accept;
    }

    public void Initialize()
    {
        Host.Print("ad: initialize");
    }

    public void LoadInterstitial(SupportedAdvertisers advertiser)
    {
        Host.Print("ad: load interstitial from " + advertiser);
    }

    public void ShowInterstitial(SupportedAdvertisers advertiser)
    {
        Host.Print("ad: show interstitial from " + advertiser + ", none shown");
    }
}
