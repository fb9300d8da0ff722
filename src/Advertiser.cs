/*
 * Holds one ad network's runtime script together with its mediation and per-platform settings, and
 * takes the network identifier from the mediation settings.
 */
using System.Collections.Generic;
using GleyMobileAds;

public class Advertiser
{
    public ICustomAds advertiserScript;
    public SupportedAdvertisers advertiser;
    public MediationSettings mediationSettings;
    public List<PlatformSettings> platformSettings;

    public Advertiser(ICustomAds advertiserScript, MediationSettings mediationSettings, List<PlatformSettings> platformSettings)
    {
        this.advertiserScript = advertiserScript;
        this.mediationSettings = mediationSettings;
        this.platformSettings = platformSettings;
        // The identifier is read from mediationSettings, so passing a null mediationSettings
        // throws a NullReferenceException here.
        this.advertiser = mediationSettings.advertiser;
    }
}
