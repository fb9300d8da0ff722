/*
 * Checks the start flow. The splash waits four seconds, then loads a scene by name or by number
 * depending on its settings and on consent. The start screen asks for consent before music and ads
 * start, Policy opens an account's pages and starts the game by number or name, and Advertiser
 * reads its network from its settings. Private fields are filled through Stage.Set, as loading the
 * scene would.
 */
using System.Collections.Generic;
using GleyMobileAds;
using UnityEngine;
using Xunit;

public class StartTests : Stage
{
    [Fact]
    public void SplashLoadsTheNamedSceneAfterFourSecondsOnceConsentIsRecorded()
    {
        // With consent recorded and isNameofLoadingScreen set, the splash loads by name, between
        // 3.9 and 4.1 seconds.
        Advertisements.Instance.SetUserConsent(true);
        var splash = Add<SplashScreen>("Splash");
        Set(splash, "isNameofLoadingScreen", true);
        Set(splash, "SceneName", "MainMenu");
        Wait(3.9f);
        Assert.Equal(0, Printed("scene: MainMenu"));
        Wait(0.2f);
        Assert.Equal(1, Printed("scene: MainMenu"));
    }

    [Theory]
    [InlineData(false, "scene: number 1")]
    [InlineData(true, "scene: number 2")]
    public void SplashWithoutConsentLoadsSceneOneElseTheMenuByNumber(bool consent, string expected)
    {
        // With no consent recorded the splash loads scene 1 whatever MainMenuScene holds. Once
        // consent is recorded, even a refusal, it loads MainMenuScene by number, because
        // isNameofLoadingScreen stays false.
        if (consent)
            Advertisements.Instance.SetUserConsent(false);
        var splash = Add<SplashScreen>("Splash");
        Set(splash, "MainMenuScene", 2);
        Set(splash, "SceneName", "MainMenu");
        Wait(4.1f);
        Assert.Equal(1, Printed(expected));
    }

    /// <summary>
    /// The consent panel starts hidden, the play button's tween ends at y -1, and the clip Bg must
    /// be registered for the music line to print.
    /// </summary>
    static SlimeStartScreen1 StartScreen()
    {
        Clips("Bg");
        var panel = Make("GDPR");
        panel.SetActive(false);
        var play = Add<DG.Tweening.DOTweenAnimation>("PlayBtn");
        play.endValue = new Vector3(0, -1);
        Add<_2dxFX_Slim>("Title");
        var screen = Add<SlimeStartScreen1>("Screen");
        screen.GDPRScreen = panel;
        return screen;
    }

    [Fact]
    public void StartScreenAsksConsentThenPlaysAndAsksAds()
    {
        var screen = StartScreen();
        // With no consent recorded, the panel is shown and ads are not yet initialized.
        Wait(0.5f);
        Assert.True(screen.GDPRScreen.activeSelf);
        Assert.Equal(0, Printed("ad: initialize"));

        // SSCreen records consent, hides the panel, starts the looping music and initializes ads.
        // An interstitial is requested about two seconds later, when the play button has reached y
        // -1 and the title effect has run down to zero or below.
        screen.gameObject.SendMessage("SSCreen");
        Assert.False(screen.GDPRScreen.activeSelf);
        Assert.True(Advertisements.Instance.UserConsentWasSet());
        Assert.Equal(1, Printed("sound: Bg, looping"));
        Assert.Equal(1, Printed("ad: initialize"));
        Wait(1.9f);
        Assert.Equal(0, Printed("ad: show interstitial from Chartboost, none shown"));
        Wait(0.2f);
        Assert.Equal(1, Printed("ad: show interstitial from Chartboost, none shown"));
        Assert.Equal(-1, GameObject.Find("PlayBtn").transform.position.y);
        Assert.True(GameObject.Find("Title").GetComponent<_2dxFX_Slim>().TurnToLiquid <= 0);

        // Each page opens once, Escape quits, and NextScene loads ActivityScreen2 within 1.1
        // seconds.
        screen.TermCondition();
        screen.Privacy();
        Assert.Equal(1, Printed("open url: http://www.gamestudio.example/terms-and-conditions/"));
        Assert.Equal(1, Printed("open url: http://www.gamestudio.example/privacy-policy/"));
        Host.Keys.Add(KeyCode.Escape);
        Wait(1 / 60f);
        Assert.Equal(1, Printed("quit"));
        screen.gameObject.SendMessage("NextScene");
        Wait(1.1f);
        Assert.Equal(1, Printed("scene: ActivityScreen2"));
    }

    [Fact]
    public void StartScreenWithConsentAlreadyRecordedPlaysAtOnce()
    {
        // A recorded refusal still counts as consent set: the panel is skipped and music and ads
        // start in the first frames.
        Advertisements.Instance.SetUserConsent(false);
        var screen = StartScreen();
        Wait(0.1f);
        Assert.False(screen.GDPRScreen.activeSelf);
        Assert.Equal(1, Printed("ad: initialize"));
        Assert.Equal(1, Printed("sound: Bg, looping"));
    }

    [Fact]
    public void PolicyOpensTheAccountsPagesAndPlaysByNumberOrName()
    {
        // Host must print exactly these lines in call order: both pages for the chosen account, a
        // load by number, then a load by name once CallSceneWithName is set.
        var policy = Add<Policy>("Policy");
        policy.account = Policy.Acount.obvolin;
        Set(policy, "MainMenuSceneNumber", 2);
        Set(policy, "MainMenuSceneName", "MainMenu");
        policy.PrivacyPolicy();
        policy.TermsAndCondition();
        policy.LetsPlay();
        Set(policy, "CallSceneWithName", true);
        policy.LetsPlay();
        Assert.Equal(new[] { "open url: http://www.obvolin.example/privacy-policy/", "open url: http://www.obvolin.example/terms-and-conditions/",
            "scene: number 2", "scene: MainMenu" }, Host.Lines);
    }

    [Fact]
    public void PolicyWithNoAccountOpensNothingAndWarns()
    {
        // Left at its default account, the two calls print exactly the two warning log lines and
        // open no page.
        var policy = Add<Policy>("Policy");
        policy.PrivacyPolicy();
        policy.TermsAndCondition();
        Assert.Equal(new[] { "log: =====Warning=====", "log: Please! Select Account" }, Host.Lines);
    }

    [Fact]
    public void AdvertiserTakesItsNetworkFromItsMediationSettings()
    {
        // Built with a null first argument and an empty platform list; only the settings' network
        // is checked.
        var settings = new MediationSettings { advertiser = SupportedAdvertisers.Chartboost };
        var advertiser = new Advertiser(null, settings, new List<PlatformSettings>());
        Assert.Equal(SupportedAdvertisers.Chartboost, advertiser.advertiser);
    }
}
