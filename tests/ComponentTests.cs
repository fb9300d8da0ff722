/*
 * Drives each touch, fade and animation component through a scene built with the Stage helpers,
 * then checks its transforms, colours and printed side effects after simulated time and input.
 * Each test builds its own objects and advances the clock with Wait. Input comes through Press,
 * Release, Touch or the host's mouse position, so the order of those calls decides what the
 * component sees.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : Stage
{
    [Fact]
    public void TouchMousePositionFollowsTheHeldPointerOnTheZeroPlane()
    {
        var follower = Add<TouchMousePosition>("Follower", 1, 1);
        // A short wait lets the new component run once before any pointer input arrives.
        Wait(0.1f);
        Press(3, 2);
        Assert.Equal(new Vector3(3, 2, 0), follower.transform.position);
        Release();
        // After release the pointer moves to (-1, -1), yet the follower must keep its last held
        // position (3, 2, 0).
        Host.MousePosition = Host.ToScreen(new Vector2(-1, -1));
        Wait(0.1f);
        Assert.Equal(new Vector3(3, 2, 0), follower.transform.position);
    }

    [Fact]
    public void MultiTouchOnAHandDragsTheObjectItHits()
    {
        // The mask admits only layer 8. The ground stays on the default layer and is ignored, so
        // the piece on layer 8 is the only thing a touch can drag.
        Add<MultiTouch>("HandL").TouchInputMask = new LayerMask { value = 1 << 8 };
        var piece = Add<BoxCollider>("Piece", 1, 1);
        piece.gameObject.layer = 8;
        var ground = Add<BoxCollider>("Ground", 3, 3);
        Wait(0.1f);
        Touch(TouchPhase.Began, 3, 3);
        // A drag that starts on the ground leaves it at x 3.
        Touch(TouchPhase.Moved, 3.4f, 3);
        Assert.Equal(3, ground.transform.position.x);
        Touch(TouchPhase.Began, 1, 1);
        Touch(TouchPhase.Moved, 1.3f, 1.2f);
        Near(1.3f, piece.transform.position.x);
        Near(1.2f, piece.transform.position.y);

        // Once the hand is renamed, a further move must leave the piece where it was, so dragging
        // is expected only while the object is named HandL.
        GameObject.Find("HandL").name = "Hand";
        Touch(TouchPhase.Moved, 1.4f, 1.4f);
        Near(1.3f, piece.transform.position.x);
    }

    [Fact]
    public void MultiTouchDragMovesTheCubeOnceASwipe()
    {
        var cube = Make("Cube");
        Add<MultiTouchDrag>("Swiper").cube = cube;
        Wait(0.1f);
        Touch(TouchPhase.Began, 0, 0);
        // A move of 0.4 leaves the cube alone. The next two moves, to x 1 and then 2, shift it by
        // 5 only once, so each swipe moves it one step of 5 whatever its length.
        Touch(TouchPhase.Moved, 0.4f, 0);
        Assert.Equal(0, cube.transform.position.x);
        Touch(TouchPhase.Moved, 1, 0.2f);
        Touch(TouchPhase.Moved, 2, 0.2f);
        Assert.Equal(5, cube.transform.position.x);
        Touch(TouchPhase.Ended, 2, 0.2f);
        Touch(TouchPhase.Began, 0, 0);
        Touch(TouchPhase.Moved, 0, -1);
        Assert.Equal(new Vector3(5, -5, 0), cube.transform.position);
        // Canceled, like Ended, closes the swipe, so the next Began starts a new one. That
        // leftward swipe brings x from 5 back to 0 while y stays at -5.
        Touch(TouchPhase.Canceled, 0, -1);
        Touch(TouchPhase.Began, 0, 0);
        Touch(TouchPhase.Moved, -1, 0);
        Assert.Equal(new Vector3(0, -5, 0), cube.transform.position);
    }

    [Fact]
    public void AlphaSweepsBetweenMinAndMaxForEver()
    {
        var sprite = Add<SpriteRenderer>("Glow");
        var alpha = sprite.gameObject.AddComponent<AlphaUpDown>();
        alpha.min = 0.2f;
        alpha.max = 0.8f;
        var seen = new List<float>();
        // 240 frames of 1/60 s cover four seconds.
        for (int i = 0; i < 240; i++)
        {
            Wait(1 / 60f);
            seen.Add(sprite.color.a);
        }
        Near(0.8f, seen[0]);
        Near(0.2f, seen.Min());
        Near(0.8f, seen.Max());
        // A negative product of two successive differences marks a turn in direction. At least
        // three turns show the alpha keeps sweeping rather than settling.
        Assert.True(Enumerable.Range(2, seen.Count - 2).Count(i => (seen[i] - seen[i - 1]) * (seen[i - 1] - seen[i - 2]) < 0) >= 3);
    }

    [Fact]
    public void AnimationCompleteSendsItsMethodToTheReceiver()
    {
        var policy = Add<Policy>("Policy");
        // Set writes MainMenuSceneNumber by name, and the expected scene line carries this 3.
        Set(policy, "MainMenuSceneNumber", 3);
        var complete = Add<AnimationComplete>("Clip");
        complete.Receiver = policy.gameObject;
        complete.MethodName = "LetsPlay";
        // The Complete message on the clip's object is expected to call LetsPlay on the Policy
        // receiver, which loads scene 3.
        complete.gameObject.SendMessage("Complete");
        Assert.Equal(1, Printed("scene: number 3"));
    }

    [Fact]
    public void ButtonSwingsBetweenPlusAndMinusItsRotationValue()
    {
        var button = Add<ButtonRotation>("Play");
        // The readings fit a half-second swing from +20 to -20 that ping-pongs: one frame in it is
        // at +20, 0.5 s later it is at -20, 0.25 s later it is halfway back at 0, and after a full
        // second it is at +20 again.
        Wait(1 / 60f);
        Near(20, button.transform.localEulerAngles.z);
        Wait(0.5f);
        Near(-20, button.transform.localEulerAngles.z);
        Wait(0.25f);
        Near(0, button.transform.localEulerAngles.z);
        Wait(0.25f);
        Near(20, button.transform.localEulerAngles.z);
    }

    [Fact]
    public void FadeScreenFadesBothLoadingImagesInAndOut()
    {
        var canvas = Add<FadeScreen>("LoadingCanvas");
        var back = Add<Image>("LoadingImg", 0, 0, Make("Panel", 0, 0, 0, canvas.gameObject));
        var front = Add<Image>("Image", 0, 0, back.gameObject);
        // Both images start transparent, so the fade-in has to raise them.
        back.color.a = front.color.a = 0;
        canvas.FadeInLoadingScreen(0.5f);
        Wait(0.25f);
        // Halfway through the 0.5 s fade the front image is part way up, not yet at 1.
        Assert.InRange(front.color.a, 0.1f, 0.9f);
        Wait(0.3f);
        Assert.Equal(new[] { 1f, 1f }, new[] { back.color.a, front.color.a });
        // The fade-out takes 1 s, so 1.1 s later both alphas are back at 0.
        canvas.FadeOutLoadingScreen(1);
        Wait(1.1f);
        Assert.Equal(new[] { 0f, 0f }, new[] { back.color.a, front.color.a });
    }
}
