/*
 * Tests the drag tools that mix, scoop, pour and stamp. Each tool follows the held mouse within
 * set x and y ranges and plays animations, sounds or particles as it works. When it finishes, the
 * tests expect a message sent to a receiver and, in most cases, the tool's own component removed.
 * Receiver is a Policy whose PrivacyPolicy prints Sent, so counting Sent counts completion
 * messages. Pressing again at a new point while held is how the tests drag.
 */
using UnityEngine;
using Xunit;

public class ToolTests : Stage
{
    const string Sent = "open url: http://www.obvolin.example/privacy-policy/";

    /// <summary>The tools' messages go to PrivacyPolicy, which prints Sent.</summary>
    static GameObject Receiver()
    {
        var policy = Add<Policy>("Receiver");
        policy.account = Policy.Acount.obvolin;
        return policy.gameObject;
    }

    /// <summary>
    /// Both animators start at speed 0 so the test sees the mixer change them; boolName and
    /// boolNameMixer name the parameters it toggles.
    /// </summary>
    static MixerDrag Mixer(MixerDrag.MixerTyper type)
    {
        Clips("YeahKids", "Stir");
        var mixer = Add<MixerDrag>("Mixer");
        mixer.type = type;
        mixer.XArea = new Vector2(-2, 2);
        mixer.YArea = new Vector2(-2, 2);
        mixer.boolName = "Mix";
        mixer.anim = Add<Animator>("Bowl");
        mixer.anim.speed = 0;
        mixer.boolNameMixer = "Turn";
        mixer.animMixer = mixer.gameObject.AddComponent<Animator>();
        mixer.partic = Add<ParticleSystem>("Hearts");
        mixer.isPlay = true;
        mixer.isItemSoundPlay = true;
        mixer.soundClip = Resources.Load<AudioClip>("Stir");
        Wait(0.1f);
        return mixer;
    }

    [Fact]
    public void MixerMixesInsideTheAreaPausesOnItsEdgeAndFinishesOnce()
    {
        var mixer = Mixer(MixerDrag.MixerTyper.Mixer);
        var next = Make("Spoon", 10, 0);
        mixer.nextItem = next;
        mixer.itemPos = new Vector2(1, 1);
        // The first press picks the mixer up. The second drags it to (0.5, 0.5), inside both
        // ranges, which turns Mix and Turn on and plays the stir sound once.
        Press(0, 0);
        Press(0.5f, 0.5f);
        Wait(0.5f);
        Assert.True(mixer.anim.GetBool("Mix") && mixer.animMixer.GetBool("Turn"));
        Assert.Equal(1, Printed("sound: Stir"));

        // Dragging to x 5 clamps the mixer to x 2 on the range edge and pauses mixing. Both bools
        // go off, speed is 0, and the bowl animation is held about half way through.
        Press(5, 0.5f);
        Assert.Equal(new Vector3(2, 0.5f, 0), mixer.transform.position);
        Wait(0.5f);
        Assert.Equal(0, mixer.anim.speed);
        Assert.False(mixer.anim.GetBool("Mix") || mixer.animMixer.GetBool("Turn"));
        Assert.InRange(mixer.anim.normalizedTime, 0.45f, 0.55f);

        // Back inside, the remaining mixing time finishes the job: hearts and the cheer play once
        // and the component removes itself. After release, nextItem moves to itemPos and the mixer
        // ends at x 10.
        Press(0.5f, 0.5f);
        Wait(0.6f);
        Assert.Equal(1, Printed("particles: Hearts"));
        Assert.Equal(1, Printed("sound: YeahKids"));
        Assert.Null(mixer.GetComponent<MixerDrag>());
        Release();
        Wait(2);
        Assert.Equal(new Vector3(1, 1, 0), next.transform.position);
        Assert.Equal(10, mixer.transform.position.x);
    }

    [Fact]
    public void SpoonMixerSendsItsMessageOnceAndKeepsDragging()
    {
        // The Spoon type sends its message once during two seconds of holding and, unlike Mixer,
        // keeps its component.
        var mixer = Mixer(MixerDrag.MixerTyper.Spoon);
        mixer.call = ObjectCall.MethodCall;
        mixer.reciverObject = Receiver();
        mixer.MethodName = "PrivacyPolicy";
        Press(0, 0);
        Wait(2);
        Assert.Equal(1, Printed(Sent));
        Assert.NotNull(mixer.GetComponent<MixerDrag>());
    }

    [Fact]
    public void RectMixerSwapsTheSpoonInItsRectThenLeavesAndSends()
    {
        // The spoon starts at (0, 1) inside its rect. Dragging within shows the mixing sprite,
        // while leaving the rect shows idle and stops the bowl. Returning for about a second
        // finishes the job: the component goes, one message is sent, and 1.1 seconds later the
        // spoon sits at (10, 0, 0).
        var spoon = Add<MixerinRectDrag>("Spoon", 0, 1);
        spoon.gameObject.AddComponent<SpriteRenderer>();
        spoon.isSpoonChangeinRect = true;
        spoon.SpoonImages = Sprites("idle", "mixing");
        spoon.XArea = new Vector2(-2, 2);
        spoon.YArea = new Vector2(0.5f, 1.5f);
        spoon.anim = Add<Animator>("Bowl");
        spoon.anim.speed = 0;
        spoon.Anim_Bool = "Mix";
        spoon.reciverObject = Receiver();
        spoon.MethodName = "PrivacyPolicy";
        Wait(0.1f);
        Press(0, 1);
        Press(0.2f, 1);
        Assert.Equal("mixing", spoon.GetComponent<SpriteRenderer>().sprite.name);
        Press(0.2f, 1.8f);
        Assert.Equal("idle", spoon.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, spoon.anim.speed);
        Press(0.2f, 1);
        Wait(1.1f);
        Release();
        Assert.Null(spoon.GetComponent<MixerinRectDrag>());
        Assert.Equal(1, Printed(Sent));
        Wait(1.1f);
        Assert.Equal(new Vector3(10, 0, 0), spoon.transform.position);
    }

    /// <summary>
    /// Scooping happens at x -4 to -2 and pouring at x 2 to 4; both layers start at zero scale and
    /// the mold starts transparent.
    /// </summary>
    static SpoonDragAndFill Spoon()
    {
        var spoon = Add<SpoonDragAndFill>("Spoon", 0, 0, Make("Tray"));
        spoon.XArea = new Vector2(-4, -2);
        spoon.YArea = new Vector2(-1, 1);
        spoon.XbArea = new Vector2(2, 4);
        spoon.YbArea = new Vector2(-1, 1);
        spoon.SpoonLayer = Make("Scoop", 0, 0, 0, spoon.gameObject);
        spoon.SpoonLayer.transform.localScale = Vector3.zero;
        spoon.BowlLayer = Make("BowlFill");
        spoon.BowlLayer.transform.localScale = Vector3.zero;
        spoon.Mold = Add<SpriteRenderer>("Mold", 3, 0).gameObject;
        spoon.Mold.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        spoon.MoldParticle = Add<ParticleSystem>("MoldParticle");
        spoon.MoldImages = Sprites("m1", "m2", "m3");
        spoon.ParentMold = Make("Bowl", 0, -3);
        spoon.call = SpoonDragAndFill.ObjectCall.MethodCall;
        spoon.reciverObject = Receiver();
        spoon.MethodName = "PrivacyPolicy";
        Wait(0.1f);
        return spoon;
    }

    [Fact]
    public void SpoonScoopsAndPoursFourTimesThenTheMoldTapFillsTheBowl()
    {
        var spoon = Spoon();
        // Four round trips, each scooping at x -3, which fills SpoonLayer to full scale, and
        // pouring at x 3, which advances the mold sprite. Afterwards the mold shows m3 fully
        // opaque on FirstLayer and within 2.5 seconds moves to (0.5, -1).
        Press(0, 0);
        for (int i = 0; i < 4; i++)
        {
            Press(-3, 0);
            Wait(0.5f);
            if (i == 0)
                Assert.Equal(Vector3.one, spoon.SpoonLayer.transform.localScale);
            Press(3, 0);
        }
        Release();
        Assert.Equal("m3", spoon.Mold.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, spoon.Mold.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal("FirstLayer", spoon.Mold.GetComponent<SpriteRenderer>().sortingLayerName);
        Wait(2.5f);
        Assert.Equal(new Vector3(0.5f, -1, 0), spoon.Mold.transform.position);

        // Tapping the mold fills the bowl and plays its particles. The message waits until about
        // four seconds after the tap, when the mold is destroyed and the component removed.
        Tap(0.5f, -1);
        Wait(3.1f);
        Assert.Equal(Vector3.one, spoon.BowlLayer.transform.localScale);
        Assert.Equal(1, Printed("particles: MoldParticle"));
        Assert.Equal(0, Printed(Sent));
        Wait(1.3f);
        Assert.True(spoon.Mold == null);
        Assert.Equal(1, Printed(Sent));
        Assert.Null(spoon.gameObject.GetComponent<SpoonDragAndFill>());
    }

    [Fact]
    public void SpoonPoursOnlyWhenFullAndScoopsOnlyWhenEmpty()
    {
        var spoon = Spoon();
        var mold = spoon.Mold.GetComponent<SpriteRenderer>();
        // A second scoop while full and a pour while empty both change nothing; only a scoop
        // followed by a pour advances the mold, from m1 to m2.
        Press(0, 0);
        Press(-3, 0);
        Press(0, 0);
        Press(-3, 0);
        Press(3, 0);
        Assert.Equal("m1", mold.sprite.name);
        Press(0, 0);
        Press(3, 0);
        Assert.Equal("m1", mold.sprite.name);
        Press(-3, 0);
        Press(3, 0);
        Assert.Equal("m2", mold.sprite.name);
    }

    [Fact]
    public void FullSpoonPoursFourTimesReturningBetweenThenTheMoldTapFillsTheBowl()
    {
        // SpoonFillMold starts full, so each pass only pours. Within 0.6 seconds of the drop at x
        // 3 the scoop empties, and a second later the spoon is back at the origin, full, with the
        // floor on the next mold sprite. After the fourth pour the mold rises to (0, 2), and a tap
        // fills the bowl and sends once.
        var spoon = Add<SpoonFillMold>("Spoon", 0, 0, Make("Tray"));
        spoon.Spoon = spoon.gameObject;
        spoon.gameObject.AddComponent<BoxCollider>();
        spoon.XArea = new Vector2(2, 4);
        spoon.YArea = new Vector2(-1, 1);
        spoon.SpoonLayer = Make("Scoop", 0, 0, 0, spoon.gameObject);
        spoon.MoldFlorlayer = Add<SpriteRenderer>("MoldFloor").gameObject;
        spoon.Mold = Make("Mold", 0, -2);
        spoon.BowlLayer = Make("BowlFill");
        spoon.BowlLayer.transform.localScale = Vector3.zero;
        spoon.MoldParticle = Add<ParticleSystem>("MoldParticle");
        spoon.MoldImages = Sprites("m1", "m2", "m3");
        spoon.call = SpoonFillMold.ObjectCall.MethodCall;
        spoon.reciverObject = Receiver();
        spoon.MethodName = "PrivacyPolicy";
        Wait(0.1f);
        for (int i = 0; i < 4; i++)
        {
            Press(0, 0);
            Press(3, 0);
            Release();
            Wait(0.6f);
            Assert.Equal(Vector3.zero, spoon.SpoonLayer.transform.localScale);
            Wait(1);
            if (i < 3)
            {
                Assert.Equal(new[] { "m1", "m2", "m3" }[i], spoon.MoldFlorlayer.GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal(Vector3.zero, spoon.transform.position);
                Assert.Equal(Vector3.one, spoon.SpoonLayer.transform.localScale);
            }
        }
        Assert.Equal(new Vector3(0, 2, 0), spoon.Mold.transform.position);
        Tap(0, 2);
        Wait(4.4f);
        Assert.Equal(Vector3.one, spoon.BowlLayer.transform.localScale);
        Assert.True(spoon.Mold == null);
        Assert.Equal(1, Printed(Sent));
    }

    [Fact]
    public void MaskingStampsAndSendsOnceTheCountPassesTheTotal()
    {
        // Pressing a collider tagged Mask stamps a mask copy into Stamps at that piece's position;
        // two stamps print the cream sound once. The message is sent only when the third stamp
        // passes a total of two.
        Clips("cream");
        Add<AudioSource>("Cream").clip = Resources.Load<AudioClip>("cream");
        var stamp = Add<SpriteMask>("Stamp").gameObject;
        Host.Register(stamp);
        var masking = Add<TouchMasking>("Masking");
        masking.ParentObject = Make("Stamps");
        masking.Mask = stamp;
        masking.reciverObject = Receiver();
        masking.MethodName = "PrivacyPolicy";
        masking.TotalMaskNumber = 2;
        var pieces = new[] { Add<BoxCollider>("Piece", 0), Add<BoxCollider>("Piece", 2), Add<BoxCollider>("Piece", 4) };
        foreach (var piece in pieces)
            piece.tag = "Mask";
        Wait(0.1f);
        Press(0, 0);
        Press(2, 0);
        Wait(0.2f);
        Assert.Equal(0, Printed(Sent));
        Assert.Equal(2, masking.ParentObject.transform.childCount);
        Assert.Equal(new Vector3(2, 0, 0), masking.ParentObject.transform.GetChild(1).position);
        Assert.Equal(1, Printed("sound: cream"));
        Press(4, 0);
        Assert.Equal(1, Printed(Sent));
        Release();

        // RestMask starts the count again, so three more stamps send a second message; the test
        // re-enables every piece before stamping again.
        masking.RestMask();
        foreach (var piece in pieces)
            piece.enabled = true;
        Press(0, 0);
        Press(2, 0);
        Assert.Equal(1, Printed(Sent));
        Press(4, 0);
        Assert.Equal(2, Printed(Sent));
    }
}
