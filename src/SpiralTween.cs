using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands out pooled Tweens for the game's static calls and steps every live one once a frame from a
/// hidden runner object. A pooled tween is live while isPooled is true: Reset sets it when the tween
/// is handed out, and recycling clears it. targetGameObject is the key cancel and isTweening match.
/// </summary>
public static class SpiralTween {
#region Variables

    public static float deltaTimeActual; // frame time every Tick reads

    // Ease curves from 0 at the start to 1 at the end value. EaseInPunch overshoots the end and
    // settles; EaseOutPunch pulls back before it goes.
    public static readonly AnimationCurve easeInOutSine = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f, Mathf.PI / 2, Mathf.PI / 2), new Keyframe(1, 1));
    public static readonly AnimationCurve easeInPunch = new AnimationCurve(new Keyframe(0, 0, 0, 3), new Keyframe(0.6f, 1.1f), new Keyframe(1, 1));
    public static readonly AnimationCurve easeOutPunch = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.4f, -0.1f), new Keyframe(1, 1, 3, 0));
    // 1 + 2.70158(t-1)^3 + 1.70158(t-1)^2 is one cubic, so its two ends give it exactly.
    public static readonly AnimationCurve easeOutBack = new AnimationCurve(new Keyframe(0, 0, 0, 4.70158f), new Keyframe(1, 1));
    // Four parabolas that land on 1 at t = 1, 2, 2.5 and 2.75 (over 2.75), each from its slopes.
    public static readonly AnimationCurve easeOutBounce = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1 / 2.75f, 1, 5.5f, -2.75f),
        new Keyframe(2 / 2.75f, 1, 2.75f, -1.375f), new Keyframe(2.5f / 2.75f, 1, 1.375f, -0.6875f), new Keyframe(1, 1, 0.6875f, 0));

    // Shake, punch and popup swing about the start and end at 0, so the target comes back to where
    // it began: shake evenly both ways, punch with one big hit first, popup in one bump.
    public static readonly AnimationCurve shake = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(0.3f, -0.8f),
        new Keyframe(0.5f, 0.6f), new Keyframe(0.7f, -0.4f), new Keyframe(0.9f, 0.2f), new Keyframe(1, 0));
    public static readonly AnimationCurve Punch = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.15f, 1), new Keyframe(0.35f, -0.5f),
        new Keyframe(0.55f, 0.25f), new Keyframe(0.75f, -0.1f), new Keyframe(1, 0));
    public static readonly AnimationCurve popup = new AnimationCurve(new Keyframe(0, 0, 0, 5), new Keyframe(0.3f, 1), new Keyframe(1, 0));

    static readonly List<Tween> tweens = new List<Tween>(); // the pool; a tween's slot is its index
    static uint counter; // handed-out count, the high half of a tween's id
    static int ticking = -1; // slot being ticked, which a listener must not get as a new tween
    static Runner runner; // the hidden object's component that ticks the tweens

#endregion

    public static Tween move(Transform transform, Vector3 to, float time) => Take(transform, TweenProperty.MOVE, to, time);
    public static Tween moveY(Transform transform, float to, float time) => Take(transform, TweenProperty.MOVE_Y, new Vector3(to, 0, 0), time);
    public static Tween moveLocalY(Transform transform, float to, float time) => Take(transform, TweenProperty.MOVE_LOCAL_Y, new Vector3(to, 0, 0), time);
    public static Tween moveCanvasX(RectTransform rectTransform, float to, float time) => Take(rectTransform, TweenProperty.CANVAS_MOVE_X, new Vector3(to, 0, 0), time);
    public static Tween moveCanvasY(RectTransform rectTransform, float to, float time) => Take(rectTransform, TweenProperty.CANVAS_MOVE_Y, new Vector3(to, 0, 0), time);
    public static Tween rotateZ(RectTransform rectTransform, float to, float time) => Take(rectTransform, TweenProperty.CANVAS_ROTATE_Z, new Vector3(to, 0, 0), time);
    public static Tween scale(RectTransform rectTransform, float to, float time) => Take(rectTransform, TweenProperty.CANVAS_SCALE, Vector3.one * to, time);
    public static Tween scale(Transform transform, float to, float time) => Take(transform, TweenProperty.SCALE, Vector3.one * to, time);
    public static Tween scaleX(RectTransform rectTransform, float to, float time) => Take(rectTransform, TweenProperty.CANVAS_SCALE_X, new Vector3(to, 0, 0), time);

    public static Tween canvasRAlpha(CanvasRenderer canvasRenderer, float to, float time) {
        Tween tween = Take(canvasRenderer.transform, TweenProperty.CANVASRENDER_ALPHA, new Vector3(to, 0, 0), time);
        tween.targetCanvasRenderer = canvasRenderer;
        return tween;
    }

    public static Tween canvasRAlpha(Transform transform, float to, float time) => canvasRAlpha(transform.GetComponent<CanvasRenderer>(), to, time);

    public static Tween canvasGAlpha(CanvasGroup canvasGroup, float to, float time) {
        Tween tween = Take(canvasGroup.transform, TweenProperty.CANVASGROUP_ALPHA, new Vector3(to, 0, 0), time);
        tween.targetCanvasGroup = canvasGroup;
        return tween;
    }

    public static Tween trailRenderWidth(TrailRenderer trailRenderer, float to, float time) {
        Tween tween = Take(trailRenderer.transform, TweenProperty.TRAILRENDERER_WIDTH, new Vector3(to, 0, 0), time);
        tween.targetTrailRenderer = trailRenderer;
        return tween;
    }

    public static Tween cameraSize(Camera camera, float to, float time) {
        Tween tween = Take(camera.transform, TweenProperty.CAMERA_SIZE, new Vector3(to, 0, 0), time);
        tween.targetCamera = camera;
        return tween;
    }

    public static Tween cameraColor(Camera camera, Color to, float time) {
        Tween tween = Take(camera.transform, TweenProperty.CAMERA_COLOR, new Vector3(to.r, to.g, to.b), time);
        tween.targetCamera = camera;
        return tween;
    }
    public static Tween cameraColorEase(Camera camera, Color to, float time) => cameraColor(camera, to, time);
    public static Tween fck(Camera camera, Color to, float time) => cameraColor(camera, to, time);

    public static Tween textColor(Text text, Color to, float time) {
        Tween tween = Take(text.transform, TweenProperty.TEXT_COLOR, new Vector3(to.r, to.g, to.b), time);
        tween.targetText = text;
        return tween;
    }

    /// <summary>
    /// A material has no object of its own, so the tween belongs to the owner given.
    /// </summary>
    public static Tween materialColor(GameObject owner, Material material, Color to, float time) {
        Tween tween = Take(owner.transform, TweenProperty.MATERIAL_COLOR, new Vector3(to.r, to.g, to.b), time);
        tween.targetMaterial = material;
        return tween;
    }

    /// <summary>
    /// Recycles every live tween of the object. With callOnComplete their complete listeners are
    /// told, and tweens those listeners start meanwhile are left running.
    /// </summary>
    public static void cancel(GameObject gameObject, bool callOnComplete) {
        uint last = counter;
        for (int i = 0; i < tweens.Count; i++) {
            Tween tween = tweens[i];
            if (!tween.isPooled || tween.idHigh > last || tween.targetGameObject != gameObject) continue;
            tween.isPooled = false;
            if (callOnComplete) tween.NotifyComplete();
        }
    }

    public static void cancelAll() {
        foreach (Tween tween in tweens) tween.isPooled = false;
    }

    public static bool isTweening(GameObject gameObject) {
        return tweens.Exists(tween => tween.isPooled && tween.targetGameObject == gameObject);
    }

    /// <summary>
    /// Hands out a free pooled tween of the transform's object, reset and filled in. A new scene
    /// destroys the runner, and the old scene's tweens go with it.
    /// </summary>
    static Tween Take(Transform transform, TweenProperty property, Vector3 to, float time) {
        if (runner == null) {
            cancelAll();
            runner = new GameObject("~SpiralTween").AddComponent<Runner>();
        }

        int slot = 0;
        while (slot < tweens.Count && (tweens[slot].isPooled || slot == ticking)) slot++;
        if (slot == tweens.Count) tweens.Add(new Tween());

        // Reset comes before every use: among other things it gives a new tween the direction
        // that Tick needs. To is set here, as the chained setFrom calls measure against it.
        Tween tween = tweens[slot];
        tween.Reset();
        tween.SetIds((uint)slot, ++counter);
        tween.targetGameObject = transform.gameObject;
        tween.targetTransform = transform;
        tween.targetRectTransform = transform as RectTransform;
        tween.duration = time;
        tween.SetProperty(property).SetToVector(to);
        return tween;
    }

    /// <summary>
    /// Ticks every live tween once and recycles those that finished. A tween whose object was
    /// destroyed finishes without a step. Listeners may start or cancel tweens meanwhile: new ones
    /// never take the slot being ticked, and recycling twice only clears the flag again.
    /// </summary>
    static void Update() {
        deltaTimeActual = Time.deltaTime;
        for (int i = 0; i < tweens.Count; i++) {
            Tween tween = tweens[i];
            if (!tween.isPooled) continue;
            ticking = i;
            if (tween.targetGameObject == null || tween.Tick()) tween.isPooled = false;
        }
        ticking = -1;
    }

    // Lives on the hidden object, so the engine's frame loop drives the tweens.
    class Runner : MonoBehaviour {
        void Update() {
            SpiralTween.Update();
        }
    }
}
