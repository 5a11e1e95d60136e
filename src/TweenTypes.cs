// The game names the ease enum both EaseType and TweenEasing; they are one enum.
global using TweenEasing = EaseType;

/// <summary>
/// How EvaluateEase shapes a tween's progress. AnimationCureve evaluates the tween's own curve.
/// </summary>
public enum EaseType {
    Linear,
    EaseInOutSine,
    EaseInPunch,
    EaseOutPunch,
    Shake,
    Punch,
    Popup,
    AnimationCureve,
    EaseOutBack,
    EaseOutBounce
}

/// <summary>
/// once ends after one pass; clamp restarts each pass from the start; pingPong turns back each pass.
/// </summary>
public enum LoopType {
    once,
    clamp,
    pingPong
}

/// <summary>
/// The value a tween drives. Single-axis and scalar properties keep their value in x.
/// </summary>
public enum TweenProperty {
    NotUsed,
    MOVE,
    MOVE_X,
    MOVE_Y,
    MOVE_Z,
    MOVE_LOCAL,
    MOVE_LOCAL_X,
    MOVE_LOCAL_Y,
    MOVE_LOCAL_Z,
    CANVAS_ROTATE_Z,
    CANVAS_MOVE,
    CANVAS_MOVE_X,
    CANVAS_MOVE_Y,
    SCALE,
    SCALE_X,
    SCALE_Y,
    SCALE_Z,
    CANVAS_SCALE,
    CANVAS_SCALE_X,
    CANVAS_SCALE_Y,
    CANVASRENDER_ALPHA,
    CANVASGROUP_ALPHA,
    TRAILRENDERER_WIDTH,
    MATERIAL_COLOR,
    CAMERA_COLOR,
    IMAGE_COLOR,
    TEXT_COLOR,
    SPRITE_COLOR,
    SPRITE_ALPHA,
    CAMERA_SIZE
}

/// <summary>
/// What a tween shows when it starts or hides when it completes.
/// </summary>
public enum TweenTargetKind {
    NotUsed,
    GameObject,
    UI_CANVASGROUP,
    UI_CANVASGROUP_RaycastHit,
    UI_CANVASRENDERER,
    UI_IMAGE,
    UI_IMAGE_RaycastHit,
    IMAGE_COLOR_ALPHA,
    IMAGE_COLOR_ALPHA_RF
}

/// <summary>
/// Told once when a tween starts (after its delay) and once when its first pass completes, with the
/// id given to SetStartListener or SetCompleteListener.
/// </summary>
public interface ITweenListener {
    void TweenStart(int id);
    void TweenComplete(int id);
}
