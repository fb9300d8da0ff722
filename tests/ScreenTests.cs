/*
 * Plays three slime screens through a whole round each and checks bar fill, bursts, ads, sounds
 * and scene loads: Screen3 by jiggling, Screen4 by tapping and Screen5 by animating. The
 * constructor builds every object the screens look up by name. The Jiggle, Tapping and Animated
 * helpers each add one screen component to the shared Screen object, hand it its sprites and
 * piece, and wait a tenth of a second before input starts. Tests then drive the screen with taps,
 * touches and SendMessage calls to its handlers, with Wait advancing time between steps.
 */
using System.Linq;
using Anima2D;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ScreenTests : Stage
{
    /// <summary>
    /// Each test expects this line once, however many rounds end.
    /// </summary>
    const string Ad = "ad: show interstitial from Unity, none shown";
    GameObject screen, piece, bar;

    /// <summary>The objects that Screen3, Screen4 and Screen5 find: the bowl with the slime, the bar, the buttons.</summary>
    public ScreenTests()
    {
        Clips("SlimeJiggle", "jegle2", "SlimeBreak", "SlimePunch");
        screen = Make("Screen");
        Button(Make("Bowl", 0, 2), screen, "BowlClick");
        // The jelly effect sits on MBMix2, a child of Bowl, and the tests read its Heat and Speed.
        Add<SpriteRenderer>("MBMix2", 0, 0, GameObject.Find("Bowl")).gameObject.AddComponent<_2dxFX_Jelly>();
        foreach (var name in new[] { "Bottom", "HandHint", "JelSet", "JelClickSet", "RestBtn", "Home", "Rate", "Back", "GlowBtn" })
            Make(name);
        foreach (var name in new[] { "BgT", "BgB", "MBMix3" })
            Add<SpriteRenderer>(name);
        Add<AudioSource>("SlimeMixing");
        Add<AudioSource>("SlimePunch").clip = Resources.Load<AudioClip>("SlimePunch");
        bar = Make("Bar");
        Add<Image>("InnerBar", 0, 0, bar).fillAmount = 0;
        piece = Add<SpriteRenderer>("Piece").gameObject;
        Host.Register(piece);
        // Bloom and ValueLoops start disabled so the glow test can see GlowingBtn turn them on and
        // later off.
        Camera.main.gameObject.AddComponent<Bloom>().enabled = false;
        Camera.main.gameObject.AddComponent<ValueLoops>().enabled = false;
        // With ItemColorSelect at 2, the asserts expect each screen to pick the second entry of
        // its sprite arrays, the blue ones.
        GameManager.Instance.ItemColorSelect = 2;
    }

    /// <summary>
    /// The bar's fill runs from 0 to 1 and starts at 0.
    /// </summary>
    float Fill => bar.transform.Find("InnerBar").GetComponent<Image>().fillAmount;

    Screen3 Jiggle()
    {
        var jiggle = screen.AddComponent<Screen3>();
        jiggle.BowlColorLayer = Sprites("pink", "blue");
        jiggle.Bar = bar;
        jiggle.ins = piece;
        // The hands start 10 units below where the tests expect them after the pour, at y -12.5
        // against -2.5.
        Button(Make("Hand1", 2, -12.5f), screen, "Hand1Jegle");
        Button(Make("Hand2", -2, -12.5f), screen, "Hand2Jegle");
        Wait(0.1f);
        return jiggle;
    }

    [Fact]
    public void JiggleScreenPoursJigglesBurstsAndStartsAgain()
    {
        var jiggle = Jiggle();
        var jelly = GameObject.Find("MBMix2").GetComponent<_2dxFX_Jelly>();
        Assert.Equal("blue", jelly.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(jiggle.Bar.activeSelf);
        // Tapping the bowl starts the pour. 3.6 s later the bar shows, the jelly sits at (0, -1.4)
        // and hand 1 has risen to y -2.5.
        Tap(0, 2);
        Wait(3.6f);
        Assert.True(jiggle.Bar.activeSelf);
        Near(new Vector3(0, -1.4f, 0), jelly.transform.position);
        Near(new Vector3(2, -2.5f, 0), GameObject.Find("Hand1").transform.position);

        Tap(2, -2.5f);
        // A jiggle heats the jelly to between 1.9 and 4, vibrates once and plays one of the two
        // jiggle clips once.
        Assert.InRange(jelly.Heat, 1.9f, 4);
        Assert.Equal(1, Printed("vibrate"));
        Assert.Equal(1, Printed("sound: SlimeJiggle") + Printed("sound: jegle2"));
        Wait(0.6f);
        // Each jiggle fills one sixteenth of the bar, visible after 0.6 s. Four seconds later the
        // jelly has calmed to Heat and Speed of at most 1.
        Near(1 / 16f, Fill);
        Wait(4);
        Assert.True(jelly.Heat <= 1 && jelly.Speed <= 1);

        // The tap plus 15 more jiggles make sixteen sixteenths, yet nothing bursts. The
        // seventeenth jiggle bursts the slime into five pieces in JelSet, hides the bar and brings
        // the ad and break-sound lines once each.
        for (int i = 0; i < 15; i++)
            screen.SendMessage("Hand2Jegle");
        Assert.Equal(0, GameObject.Find("JelSet").transform.childCount);
        screen.SendMessage("Hand1Jegle");
        Assert.Equal(5, GameObject.Find("JelSet").transform.childCount);
        Assert.False(jiggle.Bar.activeSelf);
        Assert.Equal(1, Printed(Ad));
        Assert.Equal(1, Printed("sound: SlimeBreak"));
        Wait(3.6f);
        // 3.6 s after the burst, Home has moved to (0.5, 0, 0).
        Near(new Vector3(0.5f, 0, 0), GameObject.Find("Home").transform.position);

        // RestBtn restarts the round. 2.6 s later the bar is back and empty, hand 1 is back at y
        // -2.5 and the jelly scale is back at 1.
        screen.SendMessage("RestBtn");
        Wait(2.6f);
        Assert.True(jiggle.Bar.activeSelf);
        Assert.Equal(0, Fill);
        Near(new Vector3(2, -2.5f, 0), GameObject.Find("Hand1").transform.position);
        Near(new Vector3(1, 1, 0), jelly.transform.localScale);
    }

    [Fact]
    public void JiggleScreenShowsOneAdHoweverManyBursts()
    {
        Jiggle();
        // BarActive skips the pour. Each round of 17 jiggles bursts once for five pieces, giving
        // ten after two rounds, while the ad line still appears only once.
        screen.SendMessage("BarActive");
        for (int round = 0; round < 2; round++)
        {
            for (int i = 0; i < 17; i++)
                screen.SendMessage("Hand1Jegle");
            screen.SendMessage("RestBtn");
        }
        Assert.Equal(10, GameObject.Find("JelSet").transform.childCount);
        Assert.Equal(1, Printed(Ad));
    }

    Screen4 Tapping()
    {
        var tapping = screen.AddComponent<Screen4>();
        tapping.BowlColorLayer = Sprites("pink", "blue");
        tapping.SlimeBigLayer = Sprites("big pink", "big blue");
        tapping.ColorSpriteClick = Sprites("drop pink", "drop blue");
        tapping.FrontColorSpriteClick = Sprites("front pink", "front blue");
        tapping.Bar = bar;
        tapping.ins = tapping.clickIns = piece;
        Make("Hand1");
        // The boxes sit at x -3, -1, 1 and 3 on y -3, from 2i - 5 for i from 1 to 4.
        for (int i = 1; i <= 4; i++)
            Make("Box" + i, 2 * i - 5, -3).AddComponent<BoxCollider>();
        Wait(0.1f);
        return tapping;
    }

    [Fact]
    public void TapScreenSpawnsPiecesUntilFullThenBurstsAndRests()
    {
        var tapping = Tapping();
        var pieces = GameObject.Find("JelClickSet").transform;
        Assert.Equal("big blue", GameObject.Find("MBMix3").GetComponent<SpriteRenderer>().sprite.name);
        Tap(0, 2);
        Wait(3);
        // A touch before BarActive spawns nothing.
        Touch(TouchPhase.Began, -3, -3);
        Assert.Equal(0, pieces.childCount);

        screen.SendMessage("BarActive");
        Assert.True(tapping.Bar.activeSelf);
        Touch(TouchPhase.Began, -3, -3);
        Touch(TouchPhase.Began, 3, -3);
        // The first touch spawns the drop sprite and the second the front sprite, each at its
        // touch point.
        Assert.Equal(new[] { "drop blue", "front blue" }, Enumerable.Range(0, 2).Select(i => pieces.GetChild(i).GetComponent<SpriteRenderer>().sprite.name));
        Near(new Vector3(3, -3, 0), pieces.GetChild(1).position);
        Wait(0.6f);
        // Each piece adds one fiftieth of the bar: 2/50 here. The 48 further touches reach 50/50,
        // a full bar that still does not burst.
        Near(2 / 50f, Fill);
        for (int i = 0; i < 48; i++)
            Touch(TouchPhase.Began, -1, -3);
        Wait(0.6f);
        Assert.Equal(1, Fill);
        Assert.Equal(0, GameObject.Find("JelSet").transform.childCount);

        // The first touch after the bar is full bursts it: the tap pieces go, five pieces appear
        // in JelSet, the bar hides and the break sound plays once.
        Touch(TouchPhase.Began, 1, -3);
        Assert.Equal(0, pieces.childCount);
        Assert.Equal(5, GameObject.Find("JelSet").transform.childCount);
        Assert.False(tapping.Bar.activeSelf);
        Assert.Equal(1, Printed("sound: SlimeBreak"));

        // After Rest and 3.6 s, the bar is back at 0, the ad line has appeared once and Home sits
        // at (0.5, 1, 0).
        screen.SendMessage("Rest");
        Wait(3.6f);
        Assert.True(tapping.Bar.activeSelf);
        Assert.Equal(0, Fill);
        Assert.Equal(1, Printed(Ad));
        Near(new Vector3(0.5f, 1, 0), GameObject.Find("Home").transform.position);
    }

    [Fact]
    public void TapScreenOnABoxFillsTheBarByFiftiethsOnRelease()
    {
        screen.name = "Box1";
        Tapping();
        // An Ended touch before BarActive spawns nothing. After BarActive, a Began then Ended on
        // the box at x -1 spawns one piece there and fills 1/50.
        Touch(TouchPhase.Ended, -1, -3);
        Assert.Equal(0, GameObject.Find("JelClickSet").transform.childCount);
        screen.SendMessage("BarActive");
        Touch(TouchPhase.Began, -1, -3);
        Touch(TouchPhase.Ended, -1, -3);
        Assert.Equal(1, GameObject.Find("JelClickSet").transform.childCount);
        Near(new Vector3(-1, -3, 0), GameObject.Find("JelClickSet").transform.GetChild(0).position);
        Wait(0.6f);
        Near(1 / 50f, Fill);
    }

    Screen5 Animated()
    {
        var animated = screen.AddComponent<Screen5>();
        animated.BowlColorLayer = Sprites("pink", "blue");
        animated.ColorSpriteClick = Sprites("drop pink", "drop blue");
        animated.SlimeActive = Make("SlimeAnimated");
        animated.m_SpriteMesh = animated.SlimeActive.AddComponent<SpriteMeshAnimation>();
        // The three end buttons start hidden so the test can see them appear.
        animated.Btns = new[] { Make("Btn1"), Make("Btn2"), Make("Btn3") };
        foreach (var button in animated.Btns)
            button.SetActive(false);
        Make("Hand121");
        Wait(0.1f);
        return animated;
    }

    [Fact]
    public void AnimatedScreenSwapsInTheMeshAnimationThenShowsTheButtons()
    {
        var animated = Animated();
        Assert.False(animated.SlimeActive.activeSelf);
        Tap(0, 2);
        Wait(3.6f);
        // After the pour, hand 121 sits at (0, -2.5).
        Near(new Vector3(0, -2.5f, 0), GameObject.Find("Hand121").transform.position);
        // HandCall switches to the mesh animation. 1.1 s later SlimeActive is on, MBMix3 is
        // destroyed and the mesh is on frame 1, while the buttons stay hidden. Five more seconds
        // bring all three buttons and the ad line once.
        animated.HandCall();
        Wait(1.1f);
        Assert.True(animated.SlimeActive.activeSelf);
        Assert.Null(GameObject.Find("MBMix3"));
        Assert.Equal(1, animated.m_SpriteMesh.frame);
        Assert.False(animated.Btns[0].activeSelf);
        Wait(5);
        Assert.True(animated.Btns.All(b => b.activeSelf));
        Assert.Equal(1, Printed(Ad));
    }

    [Fact]
    public void GlowSwingsTheBloomThresholdForFourSecondsThenRestores()
    {
        // GlowingBtn turns the bloom on at once and tints BgT to (0.4, 0.3, 0.4).
        Animated().GlowingBtn();
        var bloom = Camera.main.GetComponent<Bloom>();
        var background = GameObject.Find("BgT").GetComponent<SpriteRenderer>();
        Assert.True(bloom.enabled);
        Assert.Equal(new Color(0.4f, 0.3f, 0.4f, 1), background.color);
        float low = 1, high = 0;
        // Over 230 frames, about 3.8 s, the loop tracks the lowest and highest threshold. For x in
        // 0 to 1, Clamp(x, 0, low) keeps the smaller of x and low, and Clamp(x, high, 1) keeps the
        // larger of x and high.
        for (int i = 0; i < 230; i++)
        {
            Wait(1 / 60f);
            low = Mathf.Clamp(bloom.bloomThreshold, 0, low);
            high = Mathf.Clamp(bloom.bloomThreshold, high, 1);
        }
        Assert.InRange(low, 0.38f, 0.4f);
        Assert.InRange(high, 0.7f, 0.72f);
        // 0.2 s later, past four seconds, bloom and ValueLoops are off and the background is white
        // again.
        Wait(0.2f);
        Assert.False(bloom.enabled || Camera.main.GetComponent<ValueLoops>().enabled);
        Assert.Equal(new Color(1, 1, 1, 1), background.color);
    }

    [Fact]
    public void EndButtonsGoHomeRateAndBack()
    {
        // All three screens sit on the same Screen object, so each SendMessage reaches all three
        // and every expected line appears three times.
        Jiggle();
        Tapping();
        Animated();
        foreach (var button in new[] { "Home", "Rate", "Back" })
            screen.SendMessage(button);
        Assert.Equal(3, Printed("scene: StartScreen1"));
        Assert.Equal(3, Printed("open url: https://play.google.com/store/apps/details?id=" + Application.identifier));
        Assert.Equal(3, Printed("scene: SlimeSelection2"));
        // Holding Escape for one frame sends each screen to SlimeSelection, three loads in all.
        Host.Keys.Add(KeyCode.Escape);
        Wait(1 / 60f);
        Assert.Equal(3, Printed("scene: SlimeSelection"));
    }
}
