/*
 * Drives the slime-making scene through its whole flow in simulated frames. The flow runs from the
 * glue hand to the hand wash, then the shaving cream held down, the colour choice and pour, the
 * mixing hits, and finally the loading screen into the next scene. The constructor wires every
 * object the scene receives as a field or looks up by name. The tests then step time with Wait and
 * check state through GameObject.Find and the lines Host prints. Most steps are asserted just
 * before and just after the delay the scene is expected to use, so changing a delay in the scene
 * fails a test here.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlimeScene2Tests : Stage
{
    /// <summary>
    /// The scene under test; each test gets a fresh one because Stage resets Host in its
    /// constructor.
    /// </summary>
    readonly SlimeScene2 scene;

    /// <summary>The making screen: the glue, spray and cream hands, the colour bottle, the mixing bowl, the loading canvas.</summary>
    public SlimeScene2Tests()
    {
        // Registers the clips the scene plays, so lines such as "sound: Glue" can be counted.
        Clips("Glue", "oil", "shavingCream", "SlimePunch");
        scene = Add<SlimeScene2>("Scene");
        scene.LoadingScene = Make("Loading");
        scene.mixingBar = Make("MixingBar");
        scene.ColorPanel = Make("ColorPanel");
        // Starts hidden; the shaving-cream step is expected to show it and the colour pour to hide
        // it again.
        scene.ColorPanel.SetActive(false);
        scene.ColorBotle = Sprites("bottle 1", "bottle 2", "bottle 3");
        scene.ColorSplash = Sprites("splash 1", "splash 2", "splash 3");
        scene.SemiFinalLayer = Sprites("semi 1", "semi 2", "semi 3");
        scene.FinalLayer = Sprites("final 1", "final 2", "final 3");
        // Indexed alongside the sprite arrays; choosing colour 3 gives the last entry, blue, as
        // the drop particles' start colour, so colour numbers here start at 1.
        scene.ColorGradient = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
        scene.Mixanim = Sprites("mix 0", "mix 1", "mix 2", "mix 3", "mix 4", "mix 5", "mix 6", "mix 7");
        // The hand tweens towards the origin, but only the second CallGlue is expected to bring it
        // there.
        var glue = Add<DOTweenAnimation>("GlueHand", -12, 0);
        glue.endValue = Vector3.zero;
        // cs2dButton sends ActionUp to the target on release and ActionDown, where given, on
        // press.
        Button(glue.gameObject, scene.gameObject, "GlueHandClick");
        Button(Make("HWHand", 12, 0), scene.gameObject, "HandWashClick").gameObject.AddComponent<Animator>();
        // The cream hand sends HandShakeup on press and HandShaveClick on release, so BSHCream
        // grows only while it is held.
        Button(Make("SHCream", -12, 0), scene.gameObject, "HandShakeup", "HandShaveClick").gameObject.AddComponent<Animator>();
        Button(Make("MHand"), scene.gameObject, "HandHit").gameObject.AddComponent<Animator>();
        foreach (var name in new[] { "Glue", "HandWash", "ShavingCream", "MixingTime" })
            Add<AudioSource>(name);
        foreach (var name in new[] { "GlueParticle", "HeartParticle", "HWPart", "ShCreamParticle", "ColorDropParticle", "ColorDropParticle10" })
            Add<ParticleSystem>(name);
        foreach (var name in new[] { "BotleColor", "BSplash", "MBMix1", "MBMix2", "MBMix" })
            Add<SpriteRenderer>(name);
        foreach (var name in new[] { "BGlue", "BHWash", "BSHCream" })
            Make(name);
        // Bowl layers start at zero scale so each step's growth is measured from nothing; BSHCream
        // starts at half.
        foreach (var name in new[] { "BGlue", "BHWash", "BSplash", "MBMix" })
            GameObject.Find(name).transform.localScale = Vector3.zero;
        GameObject.Find("BSHCream").transform.localScale = new Vector3(0.5f, 0.5f, 0);
        Add<SpriteMask>("MBMix11");
        Make("MHand1");
        Make("NextBtn");
        var canvas = Add<FadeScreen>("LoadingCanvas");
        // Builds LoadingCanvas, Panel, LoadingImg and Image as a chain of children; the last test
        // step reads LoadingImg's alpha.
        Add<Image>("Image", 0, 0, Add<Image>("LoadingImg", 0, 0, Make("Panel", 0, 0, 0, canvas.gameObject)).gameObject);
        Host.Register(canvas.gameObject);
        // Six frames, so the scene's start-up has run before any test acts.
        Wait(0.1f);
    }

    /// <summary>
    /// These helpers find objects by name, so they rely on the unique names given in the
    /// constructor; Sprite yields null when no sprite is set.
    /// </summary>
    static Vector3 Scale(string name) => GameObject.Find(name).transform.localScale;

    static string Sprite(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().sprite?.name;

    [Fact]
    public void MakingTheSlimeStepByStep()
    {
        // Start-up is expected to request one interstitial load.
        Assert.Equal(1, Printed("ad: load interstitial from AppLovin"));
        Assert.False(scene.LoadingScene.activeSelf || scene.mixingBar.activeSelf);
        // The first CallGlue leaves the hand at x -12; only the second, 1.1 seconds later, moves
        // it to the origin.
        scene.CallGlue();
        Wait(1.1f);
        Assert.Equal(-12, GameObject.Find("GlueHand").transform.position.x);
        scene.CallGlue();
        Wait(1.1f);
        Assert.Equal(Vector3.zero, GameObject.Find("GlueHand").transform.position);

        // Each tap on the glue hand grows BGlue by a third, giving 0.33 and then 0.66, each with a
        // Glue sound. After the second tap, the hand-wash hand waits at (2.71, 0.14).
        Tap(0, 0);
        Wait(2.1f);
        Near(new Vector3(0.33f, 0.33f, 0.33f), Scale("BGlue"));
        Tap(0, 0);
        Wait(2.6f);
        Near(new Vector3(0.66f, 0.66f, 0.66f), Scale("BGlue"));
        Assert.Equal(2, Printed("sound: Glue"));
        Near(new Vector3(2.71f, 0.14f, 0), GameObject.Find("HWHand").transform.position);
        // An extra glue click after its step is over must not disturb the hand wash or print an
        // exception, which Dispose would fail on.
        scene.gameObject.SendMessage("GlueHandClick");

        Tap(2.71f, 0.14f);
        Wait(2.1f);
        Tap(2.71f, 0.14f);
        Wait(2.6f);
        Near(new Vector3(0.66f, 0.66f, 0.66f), Scale("BHWash"));
        Assert.Equal(2, Printed("sound: oil"));
        Near(new Vector3(-2.71f, 0.14f, 0), GameObject.Find("SHCream").transform.position);
        scene.gameObject.SendMessage("HandWashClick");

        // Holding tilts the cream hand to -15 degrees. Releasing sets it back to 0 and stops
        // BSHCream growing, shown by the same x scale before and after 0.2 seconds.
        Press(-2.71f, 0.14f);
        Wait(0.2f);
        Assert.Equal(-15, GameObject.Find("SHCream").transform.localEulerAngles.z);
        Release();
        float stopped = Scale("BSHCream").x;
        Wait(0.2f);
        Assert.Equal(stopped, Scale("BSHCream").x);
        Assert.Equal(0, GameObject.Find("SHCream").transform.localEulerAngles.z);
        // A 1.5 second hold completes the cream step: the colour panel opens and the cream button
        // is disabled so it can't be pressed again.
        Press(-2.71f, 0.14f);
        Wait(1.5f);
        Release();
        Assert.True(scene.ColorPanel.activeSelf);
        Assert.False(GameObject.Find("SHCream").GetComponent<cs2dButton>().enabled);

        // Colour 3 takes the third sprite of every array for the bottle, splash, both mix layers
        // and the MBMix11 mask.
        scene.colorBottleSelection(3);
        Wait(1.2f);
        Assert.Equal(3, GameManager.Instance.ItemColorSelect);
        Assert.Equal(new[] { "bottle 3", "splash 3", "semi 3", "final 3", "final 3" },
            new[] { Sprite("BotleColor"), Sprite("BSplash"), Sprite("MBMix1"), Sprite("MBMix2"), GameObject.Find("MBMix11").GetComponent<SpriteMask>().sprite.name });
        // ColorDrop hides the panel at once and plays the drop particles in colour 3's gradient
        // entry. About five seconds later the mixing bar shows and the splash is at full size.
        scene.ColorDrop();
        Assert.Equal(new Color(0, 0, 1, 1), GameObject.Find("ColorDropParticle").GetComponent<ParticleSystem>().startColor);
        Assert.Equal(1, Printed("particles: ColorDropParticle"));
        Assert.False(scene.ColorPanel.activeSelf);
        Wait(5.1f);
        Assert.True(scene.mixingBar.activeSelf);
        Assert.Equal(Vector3.one, Scale("BSplash"));

        // In each pass the first HandHit shows the next frame and a second hit while the hand is
        // down is ignored. HandsOff then lifts the hand so the next hit counts, and eight passes
        // show mix 0 to mix 7.
        for (int i = 0; i < 8; i++)
        {
            scene.gameObject.SendMessage("HandHit");
            Assert.Equal("mix " + i, Sprite("MBMix"));
            scene.gameObject.SendMessage("HandHit");
            scene.HandsOff();
        }
        // A ninth hit stays on mix 7, and 2.1 seconds later the next button is expected at (2.19,
        // -2.13).
        scene.gameObject.SendMessage("HandHit");
        Wait(2.1f);
        Assert.Equal("mix 7", Sprite("MBMix"));
        Near(new Vector3(2.19f, -2.13f, 0), GameObject.Find("NextBtn").transform.position);

        // NextScene shows the loading screen at once and asks for an interstitial within 0.2
        // seconds. By then LoadingImg has reached full alpha, and SlimeSelection2 loads about two
        // seconds after the call.
        scene.gameObject.SendMessage("NextScene");
        Assert.True(scene.LoadingScene.activeSelf);
        Wait(0.2f);
        Assert.Equal(1, Printed("ad: show interstitial from Admob, none shown"));
        Assert.Equal(1, GameObject.Find("LoadingImg").GetComponent<Image>().color.a);
        Wait(1.8f);
        Assert.Equal(1, Printed("scene: SlimeSelection2"));
    }

    [Fact]
    public void OneStepAtATimeWhileAnotherWaits()
    {
        // While the glue click is being handled, a colour choice and a hand-wash click are
        // ignored: after 1.9 seconds the colour is still 1 and BHWash hasn't grown. By 2.1 seconds
        // the same choice takes effect, so the busy time ends between the two.
        scene.gameObject.SendMessage("GlueHandClick");
        scene.colorBottleSelection(2);
        scene.gameObject.SendMessage("HandWashClick");
        Wait(1.9f);
        Assert.Equal(1, GameManager.Instance.ItemColorSelect);
        Assert.Equal(Vector3.zero, Scale("BHWash"));
        Assert.Equal(0, Printed("sound: oil"));
        Wait(0.2f);
        scene.colorBottleSelection(2);
        Assert.Equal(2, GameManager.Instance.ItemColorSelect);
    }

    [Fact]
    public void ColoursFromTenOnPourTheirOwnParticles()
    {
        // Colour numbers from ten upwards make ColorDrop use the separate ColorDropParticle10
        // system with no oil sound.
        GameManager.Instance.ItemColorSelect = 10;
        scene.ColorDrop();
        Assert.Equal(1, Printed("particles: ColorDropParticle10"));
        Assert.Equal(0, Printed("particles: ColorDropParticle") + Printed("sound: oil"));
    }

    [Fact]
    public void ChangeImageStepsThroughTheEightMixFrames()
    {
        // Select is lazy, so the nine ChangeImage calls run only when Assert.Equal enumerates it.
        // The first eight show each Mixanim frame in order and the ninth stays on the last, so
        // frames stop at the end rather than wrap.
        var shown = Enumerable.Range(0, 9).Select(i =>
        {
            scene.ChangeImage();
            return Sprite("MBMix");
        });
        Assert.Equal(scene.Mixanim.Select(s => s.name).Append("mix 7"), shown);
    }
}
