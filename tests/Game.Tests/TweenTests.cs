/*
 * Checks SpiralTween on objects created after StandIn.Reset, advancing time with StandIn.Step or
 * single frames. It covers moves, scales, fades, rotation, delay, ping-pong loops, cancel, custom
 * ease curves and listener callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TweenTests
{
    /// <summary>
    /// Records, in order, the ids passed to the start and complete callbacks.
    /// </summary>
    private class Listener : ITweenListener
    {
        public readonly List<int> Started = new List<int>();
        public readonly List<int> Completed = new List<int>();

        public void TweenStart(int id) => Started.Add(id);
        public void TweenComplete(int id) => Completed.Add(id);
    }

    private static RectTransform MakeRect(string name) => (RectTransform)new GameObject(name).transform;

    [Fact]
    public void TweensMoveScaleAndFadeTheirTargetsToTheEndValue()
    {
        StandIn.Reset();
        RectTransform panel = MakeRect("Panel");
        CanvasRenderer label = new GameObject("Label").AddComponent<CanvasRenderer>();
        SpiralTween.moveLocalY(panel, 100f, 0.5f);
        SpiralTween.scale(panel, 2f, 0.5f);
        SpiralTween.canvasRAlpha(label, 0f, 0.5f);

        // Halfway through a 0.5 s tween the values sit near their midpoints; the wide ranges
        // tolerate easing.
        StandIn.Step(0.25f);
        Assert.InRange(panel.localPosition.y, 30f, 70f);
        Assert.InRange(panel.localScale.x, 1.3f, 1.7f);
        Assert.InRange(label.GetAlpha(), 0.3f, 0.7f);

        // Stepping past the end leaves each value exactly at its end: y at 100, scale 2 on x and y
        // with z still 1, alpha 0, and no tween running.
        StandIn.Step(0.5f);
        Assert.Equal(100f, panel.localPosition.y, 3);
        Assert.Equal(new Vector3(2f, 2f, 1f), panel.localScale);
        Assert.Equal(0f, label.GetAlpha(), 3);
        Assert.False(SpiralTween.isTweening(panel.gameObject));
    }

    [Fact]
    public void TurningATiltedElementKeepsItsTilt()
    {
        StandIn.Reset();
        RectTransform card = MakeRect("Card");
        card.rotation = Quaternion.Euler(30f, 20f, 0f);
        SpiralTween.rotateZ(card, 45f, 0.5f);

        StandIn.Step(1f);

        // rotateZ changes only the z angle, so the 30 and 20 degree tilt on x and y stays.
        Assert.Equal(30f, card.eulerAngles.x, 1);
        Assert.Equal(20f, card.eulerAngles.y, 1);
        Assert.Equal(45f, card.eulerAngles.z, 1);
    }

    [Fact]
    public void ListenerHearsTheGivenIdsOnceEach()
    {
        StandIn.Reset();
        var listener = new Listener();
        SpiralTween.scale(MakeRect("Button"), 1.2f, 0.25f).setOnStart(listener, 7).setOnComplete(listener, 9);

        StandIn.Step(1f);

        // Each id is heard exactly once, though a full second passes after a 0.25 s tween.
        Assert.Equal(new[] { 7 }, listener.Started);
        Assert.Equal(new[] { 9 }, listener.Completed);
    }

    [Fact]
    public void DelayHoldsTheStart()
    {
        StandIn.Reset();
        CanvasGroup group = new GameObject("Group").AddComponent<CanvasGroup>();
        SpiralTween.canvasGAlpha(group, 0f, 0.2f).SetDelay(0.5f);

        // With a 0.5 s delay the fade has not begun at 0.4 s. By 0.8 s the 0.2 s fade has run from
        // 0.5 to 0.7 and ended at 0.
        StandIn.Step(0.4f);
        Assert.Equal(1f, group.alpha);

        StandIn.Step(0.4f);
        Assert.Equal(0f, group.alpha, 3);
    }

    [Fact]
    public void PingPongComesBackToItsStartTheTimesAsked()
    {
        StandIn.Reset();
        RectTransform button = MakeRect("Button");
        SpiralTween.scale(button, 2f, 0.25f).setFrom(1f).setLoopPingPong(4);

        int returns = 0;
        bool away = false;
        // Counts each return to scale 1 after passing 1.5. Four ping-pong legs give two round
        // trips, and 120 frames outlast them.
        for (int frame = 0; frame < 120; frame++)
        {
            StandIn.Frame();
            if (button.localScale.x > 1.5f) away = true;
            if (away && button.localScale.x == 1f) { returns++; away = false; }
        }

        Assert.Equal(2, returns);
        Assert.False(SpiralTween.isTweening(button.gameObject));
    }

    [Fact]
    public void CancelStopsTheTweensOfThatObjectOnly()
    {
        StandIn.Reset();
        RectTransform stopped = MakeRect("Stopped");
        RectTransform running = MakeRect("Running");
        SpiralTween.moveCanvasX(stopped, 100f, 0.5f);
        SpiralTween.moveCanvasX(running, 100f, 0.5f);

        StandIn.Step(0.25f);
        // The cancelled tween keeps its value from 0.25 s, near 50, while the other still runs to
        // 100.
        SpiralTween.cancel(stopped.gameObject, false);
        float held = stopped.anchoredPosition.x;
        StandIn.Step(0.5f);

        Assert.Equal(held, stopped.anchoredPosition.x);
        Assert.InRange(held, 30f, 70f);
        Assert.Equal(100f, running.anchoredPosition.x, 3);
        Assert.False(SpiralTween.isTweening(stopped.gameObject));
    }

    [Fact]
    public void EaseCurveShapesTheValues()
    {
        StandIn.Reset();
        RectTransform panel = MakeRect("Panel");
        // The curve reaches 1 at half time and holds. The x value is therefore about 50 at 0.25 s,
        // near 100 by 0.5 s and exactly 100 at the end.
        var fastThenHold = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 1f));
        SpiralTween.moveCanvasX(panel, 100f, 1f).setFrom(0f).setEase(fastThenHold);

        StandIn.Step(0.25f);
        Assert.InRange(panel.anchoredPosition.x, 40f, 60f);

        StandIn.Step(0.25f);
        Assert.InRange(panel.anchoredPosition.x, 98f, 100f);

        StandIn.Step(0.5f);
        Assert.Equal(100f, panel.anchoredPosition.x, 3);
    }
}
