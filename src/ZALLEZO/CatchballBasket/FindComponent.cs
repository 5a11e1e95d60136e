/*
 * Provides a MonoBehaviour base class with static lookups that fetch a component from a transform,
 * from a named child, or from a child by index. On top of those lookups sit serializable settings
 * and save records, integer enums for states, buttons and content (several with extra names that
 * share existing values), and small UI wrapper structs. Each wrapper resolves its Canvas
 * components once in its constructor, usually applies an initial visible state right away, and
 * afterwards switches alpha, raycast blocking or component enabling through methods that take a
 * single bool. The structs store references to scene components, so the hierarchy they read must
 * already contain the expected children and components when they are built.
 */
namespace ZALLEZO.CatchballBasket
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// The three lookups are protected static, so subclasses call them without an instance. The
	/// structs nested inside can call them too, because nested types may use protected members of
	/// their enclosing class. Every wrapper struct below fetches its components through
	/// GetComponentOf or FindComponentByName.
	/// </summary>
	public class FindComponent : MonoBehaviour
    {
        /// <summary>
        /// Looks up a direct child by name and returns its component of type T, or null when no
        /// child matches. Transform.Find also accepts a slash-separated path such as "Panel/Label",
        /// so deeper descendants can be reached the same way. parent itself is dereferenced and
        /// must not be null.
        /// </summary>
        protected static T FindComponentByName<T>(Transform parent, string childName) where T : Component
		{
            Transform child = parent.Find(childName);
            if (child == null)
            {
                // A missing child yields null rather than an exception. The null travels into
                // whatever field receives it, and the failure appears only when that field is
                // first used.
                return null;
            }
            // GetComponent with a Type argument returns Component. The as cast narrows it to T and
            // gives null when the child has no such component.
            return child.GetComponent(typeof(T)) as T;
        }
        /// <summary>
        /// Returns target's own component of type T, or null when it has none. target is
        /// dereferenced directly, so passing null, for example the result of a Find that matched
        /// nothing, throws a NullReferenceException here instead of returning null.
        /// </summary>
        protected static T GetComponentOf<T>(Transform target) where T : Component
        {
            return target.GetComponent(typeof(T)) as T;
        }
        /// <summary>
        /// Returns the component of type T on the child at the given position in parent's child
        /// order. The index must run from 0 to childCount - 1: with three children, 2 is the last
        /// valid index and 3 is out of range.
        /// </summary>
        protected static T GetChildComponent<T>(Transform parent, int index) where T : Component
		{
            Transform child = parent.GetChild(index);
            if (child == null)
            {
                return null;
            }
            return parent.GetChild(index).GetComponent(typeof(T)) as T;
        }

        /// <summary>
        /// Groups tuning values in one serializable object; [Serializable] lets Unity show and save
        /// it when a component holds it as a field. The initializers below are the values an
        /// instance created in code starts with. When Unity deserializes a saved instance, the
        /// stored values replace them.
        /// </summary>
        [Serializable]
        public class GameSetting
        {
            /// <summary>
            /// No initializer, so the value starts at the enum's zero member, QualityLevel.High.
            /// </summary>
            public QualityLevel quality;
            
            public float controlSpeed = 35f;
            public float gravity = 40f;

            /// <summary>
            /// Struct field, so it can never be null. Until it is assigned, every Color in it holds
            /// the default, with all four channels at zero.
            /// </summary>
            public DayColor dayColor;
            
            /// <summary>
            /// Unsigned counts and rates cannot hold negative values. Subtracting past zero in the
            /// default unchecked context wraps around to a very large number instead of going below
            /// zero.
            /// </summary>
            public uint setHighBall = 10;
            
            public uint coinBaseSpawnRate = 25;
            public uint threeCoinSpawnRate = 20;

            /// <summary>
            /// No initializers, so both start at 0 unless set in the inspector or by code.
            /// </summary>
            public int bonusGameCoolTime;
            public int bonusGameCoinCount;
            
            public float setStepTime = 0.3f;

            // Contents
            public int[] contentsPrice = new int[3] { 100, 200, 250 };
            public int continueCount = 25;

            /// <summary>
            /// Holds the pair min 3, max 5. CustomRangeInt only stores the two numbers, so nothing
            /// here picks a value between them or checks that min is not above max.
            /// </summary>
            public CustomRangeInt showAdsCount = new CustomRangeInt(3, 5);
        }
        /// <summary>
        /// Player record with plain public fields and no methods. Being a class, every holder of a
        /// User reference sees the same object, so a change made through one reference shows
        /// through all of them.
        /// </summary>
        [Serializable]
        public class User
        {
            public int bestScore;
            public int coin;

            /// <summary>
            /// Each list starts empty for every new User, and nothing in this file adds entries.
            /// Reading unlockBall[i] or unlockStand[i] throws ArgumentOutOfRangeException until the
            /// list holds more than i items.
            /// </summary>
            public List<bool> unlockBall = new List<bool>();
            public List<bool> unlockStand = new List<bool>();

            /// <summary>
            /// Both ids start at 0. No bound check ties them to the length of the unlock lists.
            /// </summary>
            public int currBallId;
            public int currStandId;

            /// <summary>
            /// Starts at ContentKind.Ball, value 0. Skin and None share that value, so a fresh User
            /// compares equal to all three.
            /// </summary>
            public ContentKind currContent;

            /// <summary>
            /// False for a new User; noAds and rate below also start false.
            /// </summary>
            public bool hasInitiliazed;
            /// <summary>
            /// Has no initializer, so a User built with new holds null here rather than an empty
            /// array. Reading option.Length or any element before an array is assigned throws a
            /// NullReferenceException.
            /// </summary>
            public bool[] option;

            /// <summary>
            /// Both strings start null for a new User. Nothing in this file fixes their text
            /// format, so the code that writes them and the code that parses them must agree on
            /// one.
            /// </summary>
            public string saveLastTime;
            public string freeRewardLastTime;

            public bool noAds;
            public bool rate;
        }
        /// <summary>
        /// Per-item data combining a rank, visuals, audio and an unlock flag. As a struct, copying
        /// it copies every field, while the Sprite and AudioClip fields still point to the same
        /// assets.
        /// </summary>
        [Serializable]
        public struct Content
        {
            public ContentRank rank;
            public Stand stand;
            public Sprite icon;

            public Sprite gameSprite;
            public AudioClip audioClip;
            public AudioClip fxClip;
            
            /// <summary>
            /// Because Content is a struct, setting unlock on an element of a Content[] changes
            /// that element in place. On a List&lt;Content&gt; element the change needs a read,
            /// modify and write back, since the list indexer returns a copy.
            /// </summary>
            public bool unlock;
        }
        /// <summary>
        /// Plain set of Color fields. Copying a DayColor copies every field, so changing a copy
        /// read out of GameSetting.dayColor leaves the setting unchanged, while assigning through
        /// the field path itself, such as setting.dayColor.skyDay, changes it in place.
        /// </summary>
        [Serializable]
        public struct DayColor
        {
            public Color textDay;
            public Color textNight;
            public Color cloudDay;
            public Color cloudNight;
            public Color goalNight;
            public Color skyDay;
            public Color skyNight;
            public Color scoreDay;
            public Color scoreNight;
            public Color fxNighit;
        }
        /// <summary>
        /// States are numbered from 0 in declaration order: Lobby 0, Customize 1, Play 2, Gameover
        /// 3, Continue 4, BonusGame 5, Init 6, BonusResult 7, Quit 8, Transition 9, Setting 10. The
        /// names after them add no new values.
        /// </summary>
        public enum GameState
        {
            Lobby,
            Customize,
            Play,
            Gameover,
            Continue,
            BonusGame,
            Init,
            BonusResult,
            Quit,
            Transition,
            Setting,
            // Other names the parts of the game use for the states above.
            GameOver = Gameover,
            Start = Lobby,
            /// <summary>
            /// Ready, Result, Pause, Title, FadeToMain, Suspended, Shop, Exit and ContinueBonusGame
            /// all equal Transition (9), so a test for any one of them is true for all of them. A
            /// switch cannot give two of them separate case labels, and ToString on 9 may print any
            /// of the names that share it.
            /// </summary>
            Ready = Transition,
            Result = Transition,
            Option = Setting,
            Pause = Transition,
            Title = Transition,
            FadeToMain = Transition,
            Suspended = Transition,
            Shop = Transition,
            Exit = Transition,
            ContinueBonusGame = Transition
        }
        /// <summary>
        /// Values are High 0, Miduem 1 and Low 2. Medium is a second name for 1, so either spelling
        /// selects the same level, and serialized data holding 1 matches both.
        /// </summary>
        public enum QualityLevel
        {
            High,
            Miduem,
            Low,
            Medium = Miduem
        }
        /// <summary>
        /// Twenty-two ids, numbered 0 to 21 in declaration order from Setting 0 through RewardRate
        /// 21. Unity stores enum fields as their numbers, so inserting or reordering members shifts
        /// the meaning of every value already saved or set in the inspector.
        /// </summary>
        public enum ButtonId
        {
            Setting,
            Rate,
            Custom,
            Leaderboard,
            Restart,
            Back,
            RewardAds1,
            Continue,
            ContinueEnd,
            RemoveAds,
            Share,
            ExternalAds,
            Sound,
            Day,
            BonusGame,
            ContentsBall,
            ContentsStand,
            TapBall,
            TapStand,
            Restore,
            RewardAds2,
            RewardRate
        }
        /// <summary>
        /// Three distinct values: Common 0, Rare 1, Epic 2. Normal equals Common, Undefined equals
        /// Rare, and Heroic and Legendary both equal Epic, so Legendary == Heroic is true and only
        /// three ranks can be told apart.
        /// </summary>
        public enum ContentRank
        {
            Common,
            Rare,
            Epic,
            Normal = Common,
            Undefined = Rare,
            Heroic = Epic,
            Legendary = Epic
        }
        /// <summary>
        /// Two values, Ball 0 and Stand 1. Skin and None both equal Ball, so a test for None is
        /// also true for Ball.
        /// </summary>
        public enum ContentKind
        {
            Ball,
            Stand,
            Skin = Ball,
            None = Ball
        }
        /// <summary>
        /// Serializable pair of ints with no checks. The constructor copies min and max as given,
        /// so new CustomRangeInt(5, 3) stores min 5 and max 3.
        /// </summary>
        [Serializable]
        public struct CustomRangeInt
        {
            public int min, max;
            public CustomRangeInt(int min, int max)
            {
                this.min = min;
                this.max = max;
            }
        }
        /// <summary>
        /// Float counterpart of CustomRangeInt with the same plain copying; default(RangeFloat)
        /// holds 0 and 0.
        /// </summary>
        [Serializable]
        public struct RangeFloat
        {
            public float min, max;
            public RangeFloat(float min, float max)
            {
                this.min = min;
                this.max = max;
            }
        }
        /// <summary>
        /// Wraps the RectTransform, CanvasRenderer and Text of one named child so the text can be
        /// shown or hidden by alpha. The fields refer to scene components, so copies of the struct
        /// share them and a change through any copy shows on screen. A default instance has all
        /// three fields null and throws on its first toggle.
        /// </summary>
        public struct CanvasTextFader
        {
            public RectTransform RectTransform;

            public CanvasRenderer CanvasRenderer;
            public Text Label;

            /// <summary>
            /// Sets the renderer's alpha to 1 for true and 0 for false. The Text and RectTransform
            /// are left as they are and the GameObject stays active, so only the drawn opacity
            /// changes.
            /// </summary>
            public void TextFaderStep24(bool show)
            {
                CanvasRenderer.SetAlpha((!show) ? 0f : 1f);
            }

            /// <summary>
            /// Looks the child up by name three times, once per component. name must match a direct
            /// child (or a slash path) of parent; otherwise Find returns null and GetComponentOf
            /// throws before the struct is built.
            /// </summary>
            public CanvasTextFader(Transform parent, string name, bool visible)
            {
                RectTransform = FindComponent.GetComponentOf<RectTransform>(parent.Find(name));
                CanvasRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name));
                Label = FindComponent.GetComponentOf<Text>(parent.Find(name));
                // CanvasRenderer was assigned just above, which C# requires before a struct
                // constructor reads its own field. The initial alpha follows visible by the same
                // rule as the toggle method.
                CanvasRenderer.SetAlpha((!visible) ? 0f : 1f);
            }

            // Other names the game's parts use for the members above.
            public Text time => Label;
            /// <summary>
            /// The alias properties return the same fields, so alphaR, disp, canvasRenderer and
            /// canvasGroup all reach one CanvasRenderer. canvasGroup is typed CanvasRenderer, not
            /// CanvasGroup.
            /// </summary>
            public CanvasRenderer alphaR => CanvasRenderer;
            public Text label => Label;
            public CanvasRenderer disp => CanvasRenderer;
            public RectTransform scaley => RectTransform;
            /// <summary>
            /// Every alias method passes its flag straight to TextFaderStep24, so the flag alone
            /// decides the result. Appear(false) and Disappear(false) both set alpha 0, and
            /// Show(true) and Disappear(true) both set alpha 1.
            /// </summary>
            public void Appear(bool show) => TextFaderStep24(show);
            public void Disappear(bool show) => TextFaderStep24(show);
            public RectTransform rectT => RectTransform;
            public CanvasRenderer canvasRenderer => CanvasRenderer;
            public void Play(bool show) => TextFaderStep24(show);
            public CanvasRenderer canvasGroup => CanvasRenderer;
            public Text labelText => Label;
            public RectTransform rectTransform => RectTransform;
            public void SetAction(bool show) => TextFaderStep24(show);
            public void Show(bool show) => TextFaderStep24(show);
        }
        /// <summary>
        /// Drives a CanvasGroup, which fades and blocks input for the element and all its children
        /// at once, and keeps the element's RectTransform alongside it. The three constructors find
        /// the element by child index, by child name, or take the transform itself.
        /// </summary>
        public struct CanvasGroupToggle
        {
            public CanvasGroup GroupCanvas;
            public RectTransform GroupRect;

            /// <summary>
            /// Reads the child at index, which must lie in 0..childCount-1. That child needs a
            /// CanvasGroup, since its alpha is set right after the lookup.
            /// </summary>
            public CanvasGroupToggle(Transform parent, int index, bool visible, bool interactive)
            {
                GroupRect = FindComponent.GetComponentOf<RectTransform>(parent.GetChild(index));
                GroupCanvas = FindComponent.GetComponentOf<CanvasGroup>(parent.GetChild(index));
                // At construction, alpha and blocksRaycasts follow separate flags, so an instance
                // can start visible yet let clicks pass through (visible true, interactive false).
                // After this, ToggleGroupStep04 keeps the two in step.
                GroupCanvas.alpha = (visible ? 1f : 0f);
                GroupCanvas.blocksRaycasts = interactive;
            }
            /// <summary>
            /// Same as the index form, but finds the child by name through FindComponentByName,
            /// which returns null when the name matches nothing.
            /// </summary>
            public CanvasGroupToggle(Transform parent, string name, bool visible, bool interactive)
            {
                // When the name matches no child, or the child lacks a CanvasGroup, GroupCanvas
                // ends up null and the alpha assignment below throws. A bad name therefore fails
                // at construction.
                GroupCanvas = FindComponent.FindComponentByName<CanvasGroup>(parent, name);
                GroupRect = FindComponent.FindComponentByName<RectTransform>(parent, name);

                GroupCanvas.alpha = (visible ? 1f : 0f);
                GroupCanvas.blocksRaycasts = interactive;
            }
            /// <summary>
            /// Shows with alpha 1 and raycast blocking on, or hides with alpha 0 and blocking off.
            /// A hidden group neither draws nor catches clicks aimed at elements behind it.
            /// </summary>
            public void ToggleGroupStep04(bool show)
            {
                GroupCanvas.alpha = ((!show) ? 0f : 1f);
                GroupCanvas.blocksRaycasts = show;
            }
            /// <summary>
            /// Uses target itself rather than a child, so target must carry both the RectTransform
            /// and the CanvasGroup.
            /// </summary>
            public CanvasGroupToggle(Transform target, bool visible, bool interactive)
            {
                GroupRect = FindComponent.GetComponentOf<RectTransform>(target);
                GroupCanvas = FindComponent.GetComponentOf<CanvasGroup>(target);
                GroupCanvas.alpha = (visible ? 1f : 0f);
                GroupCanvas.blocksRaycasts = interactive;
            }

            // Other names the game's parts use for the members above.
            public RectTransform rootRectT => GroupRect;
            /// <summary>
            /// SetShown, SetVisible, SetVisibleInstant, Open, OpenInstant and ToggleGroupStep01 to
            /// 03 all forward to ToggleGroupStep04 unchanged. None of them animates, so the Instant
            /// names behave exactly like the others.
            /// </summary>
            public void SetShown(bool show) => ToggleGroupStep04(show);
            public CanvasGroup rootCanvasR => GroupCanvas;
            /// <summary>
            /// The property aliases hand back the same two references. RectTransform, rect, rectT
            /// and rootRectT are one object, and canvasG, rootCanvasR and
            /// Start_Off_MoveCompleteNextAction are one CanvasGroup.
            /// </summary>
            public RectTransform RectTransform => GroupRect;
            public CanvasGroup Start_Off_MoveCompleteNextAction => GroupCanvas;
            public CanvasGroup canvasG => GroupCanvas;
            public RectTransform rect => GroupRect;
            public RectTransform rectT => GroupRect;
            public void SetVisible(bool show) => ToggleGroupStep04(show);
            public void SetVisibleInstant(bool show) => ToggleGroupStep04(show);
            public void Open(bool show) => ToggleGroupStep04(show);
            public void OpenInstant(bool show) => ToggleGroupStep04(show);
            public void ToggleGroupStep01(bool show) => ToggleGroupStep04(show);
            public void ToggleGroupStep02(bool show) => ToggleGroupStep04(show);
            public void ToggleGroupStep03(bool show) => ToggleGroupStep04(show);
        }
        /// <summary>
        /// Alpha-only fader for a single CanvasRenderer, which keeps its RectTransform alongside.
        /// Unlike CanvasGroupToggle, it changes only this one renderer, so children with their own
        /// renderers keep their alpha.
        /// </summary>
        public struct CanvasRendererFader
        {
            public CanvasRenderer FaderRenderer;
            public RectTransform FaderRect;
            
            /// <summary>
            /// The lookup goes through FindComponentByName, so a missing child leaves both fields
            /// null and the call below throws a NullReferenceException.
            /// </summary>
            public CanvasRendererFader(Transform parent, string name, bool visible)
            {
                FaderRenderer = FindComponent.FindComponentByName<CanvasRenderer>(parent, name);
                FaderRect = FindComponent.FindComponentByName<RectTransform>(parent, name);

                // Both fields are set before this call, which C# requires before a struct
                // constructor calls one of the struct's own methods.
                RendererFaderStep05(visible);
            }
            /// <summary>
            /// Gives alpha 1 for true and 0 for false. Unlike ButtonFader and ImageRaycastFader, it
            /// leaves raycastTarget untouched.
            /// </summary>
            public void RendererFaderStep05(bool show)
            {
                FaderRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            /// <summary>
            /// Wraps target itself, so both components must be on that transform.
            /// </summary>
            public CanvasRendererFader(Transform target, bool visible)
            {
                FaderRenderer = FindComponent.GetComponentOf<CanvasRenderer>(target);
                FaderRect = FindComponent.GetComponentOf<RectTransform>(target);

                RendererFaderStep05(visible);
            }
            /// <summary>
            /// Index form: the child is looked up twice, once per component, and index must lie
            /// within 0..childCount-1.
            /// </summary>
            public CanvasRendererFader(Transform parent, int index, bool visible)
            {
                FaderRect = FindComponent.GetComponentOf<RectTransform>(parent.GetChild(index));
                FaderRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index));

                RendererFaderStep05(visible);
            }

            // Other names the game's parts use for the members above.
            public RectTransform rectT => FaderRect;
            public CanvasRenderer canvasR => FaderRenderer;
            /// <summary>
            /// All alias methods forward the flag unchanged. SetVisible(true), Appear(true),
            /// Dismiss(true) and Clear(true) each set alpha 1, and each of them with false sets
            /// alpha 0.
            /// </summary>
            public void SetEnabled(bool show) => RendererFaderStep05(show);
            public void SetVisible(bool show) => RendererFaderStep05(show);
            /// <summary>
            /// Returns the same RectTransform, typed as its base class Transform. The struct is not
            /// a Component, so this property is its only transform.
            /// </summary>
            public Transform transform => FaderRect;
            public CanvasRenderer disp => FaderRenderer;
            public RectTransform scaley => FaderRect;
            public void Appear(bool show) => RendererFaderStep05(show);
            public void Dismiss(bool show) => RendererFaderStep05(show);
            public void Clear(bool show) => RendererFaderStep05(show);
            public void SetShown(bool show) => RendererFaderStep05(show);
            public CanvasRenderer canvasG => FaderRenderer;
            public RectTransform rect => FaderRect;
            public CanvasRenderer canvasRenderer => FaderRenderer;
            public CanvasRenderer canvasGroup => FaderRenderer;
            public RectTransform rectTransform => FaderRect;
            public void SetAction(bool show) => RendererFaderStep05(show);
            public void SetReady(bool show) => RendererFaderStep05(show);
            public void SetActiveState(bool show) => RendererFaderStep05(show);
        }
        /// <summary>
        /// Wraps a child's RectTransform, CanvasRenderer and Image. Showing and hiding go through
        /// the renderer's alpha only; ImageGraphic is stored for other code to reach, and toggling
        /// leaves it unchanged.
        /// </summary>
        public struct ImageFader
        {
            public RectTransform ImageRect;
            public CanvasRenderer ImageRenderer;
            public Image ImageGraphic;

            /// <summary>
            /// Index form: the child at index must exist and carry all three components. The
            /// initial state is applied after every field is assigned, as a struct constructor
            /// requires before calling its own method.
            /// </summary>
            public ImageFader(Transform parent, int index, bool visible)
            {
                ImageRect = FindComponent.GetComponentOf<RectTransform>(parent.GetChild(index));
                ImageRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index));
                ImageGraphic = FindComponent.GetComponentOf<Image>(parent.GetChild(index));
                ImageFaderStep23(visible);
            }
            /// <summary>
            /// Name form: each of the three lookups repeats Find, so all three components come from
            /// the same child. A name with no match throws on the first GetComponentOf.
            /// </summary>
            public ImageFader(Transform parent, string name, bool visible)
            {
                ImageRect = FindComponent.GetComponentOf<RectTransform>(parent.Find(name));
                ImageRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name));
                ImageGraphic = FindComponent.GetComponentOf<Image>(parent.Find(name));
                ImageFaderStep23(visible);
            }
            public void ImageFaderStep23(bool show)
            {
                ImageRenderer.SetAlpha((!show) ? 0f : 1f);
            }

            // Other names the game's parts use for the members above.
            public RectTransform rectT => ImageRect;
            /// <summary>
            /// backgroundR, mask, iconCanvasG, labelRenderer and canvasGroup all return
            /// ImageRenderer; quitRootPanel, rectT and transform return ImageRect.
            /// </summary>
            public CanvasRenderer backgroundR => ImageRenderer;
            public Transform transform => ImageRect;
            public CanvasRenderer mask => ImageRenderer;
            public CanvasRenderer iconCanvasG => ImageRenderer;
            public RectTransform quitRootPanel => ImageRect;
            public void OnAnimationBool(bool show) => ImageFaderStep23(show);
            public void OnAnimationBool2(bool show) => ImageFaderStep23(show);
            public CanvasRenderer labelRenderer => ImageRenderer;
            public CanvasRenderer canvasGroup => ImageRenderer;
        }
        /// <summary>
        /// Holds a root's RectTransform and the CanvasRenderers of its first two children. Each
        /// TwoRendererStep method sets both children's alpha from one flag, using a fixed value for
        /// each child when false and another when true.
        /// </summary>
        public struct TwoRendererFader
        {
            public RectTransform TwoRendererRect;
            public CanvasRenderer FirstRenderer;
            public CanvasRenderer SecondRenderer;

            public void TwoRendererStep01(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 1f);
            }
            public void TwoRendererStep02(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep03(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 1f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep04(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 1f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep05(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep06(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 1f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep07(bool show)
            {
                // Used by every alias below. true gives the first child alpha 1 and the second 0;
                // false gives the first 0 and the second 1. After a call, exactly one of the two
                // is visible.
                FirstRenderer.SetAlpha((!show) ? 0f : 1f);
                SecondRenderer.SetAlpha((!show) ? 1f : 0f);
            }
            public void TwoRendererStep08(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 0f);
            }
            public void TwoRendererStep09(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep10(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep11(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 0f);
            }
            public void TwoRendererStep12(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep13(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 1f);
                SecondRenderer.SetAlpha((!show) ? 1f : 1f);
            }
            public void TwoRendererStep14(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 1f);
            }
            public void TwoRendererStep15(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 1f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            /// <summary>
            /// Unlike the other wrappers, this constructor sets no alpha, so both children keep
            /// whatever alpha they had until a step method runs. root needs at least two children,
            /// read at positions 0 and 1.
            /// </summary>
            public TwoRendererFader(Transform root)
            {
                TwoRendererRect = FindComponent.GetComponentOf<RectTransform>(root);
                FirstRenderer = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(0));
                SecondRenderer = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(1));
            }
            public void TwoRendererStep16(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep17(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep18(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep19(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 0f);
            }
            public void TwoRendererStep20(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 1f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep21(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 0f);
            }
            public void TwoRendererStep22(bool show)
            {
                // Mirror of TwoRendererStep07: true hides the first child and shows the second,
                // while false shows the first and hides the second.
                FirstRenderer.SetAlpha((!show) ? 1f : 0f);
                SecondRenderer.SetAlpha((!show) ? 0f : 1f);
            }
            public void TwoRendererStep23(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 1f : 0f);
                SecondRenderer.SetAlpha((!show) ? 1f : 0f);
            }
            public void TwoRendererStep24(bool show)
            {
                FirstRenderer.SetAlpha((!show) ? 0f : 1f);
                SecondRenderer.SetAlpha((!show) ? 1f : 1f);
            }

            // Other names the game's parts use for the members above.
            public RectTransform rectT => TwoRendererRect;
            /// <summary>
            /// SetUnlocked, SetLocked, UnlockPanelOff and LockPanelOff all call TwoRendererStep07
            /// with the flag unchanged. So SetLocked(true) and SetUnlocked(true) both show the
            /// first child and hide the second.
            /// </summary>
            public void SetUnlocked(bool show) => TwoRendererStep07(show);
            public void SetLocked(bool show) => TwoRendererStep07(show);
            public RectTransform btnRect => TwoRendererRect;
            public void UnlockPanelOff(bool show) => TwoRendererStep07(show);
            public void LockPanelOff(bool show) => TwoRendererStep07(show);
        }
        /// <summary>
        /// Pairs a CanvasRenderer with an Image so an element's opacity and clickability can be
        /// switched. Image.raycastTarget decides whether UI pointer raycasts hit the element.
        /// </summary>
        public struct ImageRaycastFader
        {
            public CanvasRenderer RaycastRenderer;
            public Image RaycastImage;

            /// <summary>
            /// This method, and every ImageRaycastStep method other than Step42, sets only
            /// raycastTarget. They make the element clickable or not while its alpha stays where it
            /// was.
            /// </summary>
            public void ImageRaycastStep01(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep02(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep03(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep04(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep06(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep09(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep10(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep11(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep13(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep15(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep18(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep19(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep20(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep21(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep22(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep23(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep25(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep26(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep27(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep28(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep29(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep33(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep38(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep40(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            public void ImageRaycastStep41(bool show)
            {
                RaycastImage.raycastTarget = show;
            }
            /// <summary>
            /// Full toggle: alpha and raycastTarget follow the same flag, so a hidden element is
            /// also unclickable and a shown one is clickable.
            /// </summary>
            public void ImageRaycastStep42(bool show)
            {
                RaycastRenderer.SetAlpha((!show) ? 0f : 1f);
                RaycastImage.raycastTarget = show;
            }
            /// <summary>
            /// Name form: both lookups run Find again on the same name. The initial state comes
            /// from Step42, so alpha and clickability start in agreement.
            /// </summary>
            public ImageRaycastFader(Transform parent, string name, bool visible)
            {
                RaycastRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name));
                RaycastImage = FindComponent.GetComponentOf<Image>(parent.Find(name));

                ImageRaycastStep42(visible);
            }
            /// <summary>
            /// Index form with the same rules; index must lie within 0..childCount-1.
            /// </summary>
            public ImageRaycastFader(Transform parent, int index, bool visible)
            {
                RaycastRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index));
                RaycastImage = FindComponent.GetComponentOf<Image>(parent.GetChild(index));

                ImageRaycastStep42(visible);
            }

            // Other names the game's parts use for the members above.
            public void MarkComplete(bool show) => ImageRaycastStep01(show);
            /// <summary>
            /// canvasR, dim and noAdsGroup all return the same RaycastRenderer.
            /// </summary>
            public CanvasRenderer canvasR => RaycastRenderer;
            /// <summary>
            /// The aliases fall into two groups. MarkComplete, SetInteractable, SetButtonActive,
            /// ToggleAdsButton and SetPurchased go to Step01 and change clickability only; the rest
            /// go to Step42 and change alpha as well. For example, SetInteractable(false) leaves
            /// the element drawn but unclickable, while Close(false) also hides it.
            /// </summary>
            public void SetInteractable(bool show) => ImageRaycastStep01(show);
            public void SetVisible(bool show) => ImageRaycastStep42(show);
            public void SetButtonActive(bool show) => ImageRaycastStep01(show);
            public CanvasRenderer dim => RaycastRenderer;
            public void ToggleAdsButton(bool show) => ImageRaycastStep01(show);
            public void BonusEggBtn(bool show) => ImageRaycastStep42(show);
            public void BonusRateBtn(bool show) => ImageRaycastStep42(show);
            public void InitPopup(bool show) => ImageRaycastStep42(show);
            public void ShowTop(bool show) => ImageRaycastStep42(show);
            public void Pop(bool show) => ImageRaycastStep42(show);
            public void Highlight(bool show) => ImageRaycastStep42(show);
            public void Show(bool show) => ImageRaycastStep42(show);
            public void Reveal(bool show) => ImageRaycastStep42(show);
            public void Toggle(bool show) => ImageRaycastStep42(show);
            public CanvasRenderer noAdsGroup => RaycastRenderer;
            public void Open(bool show) => ImageRaycastStep42(show);
            public void OpenRate(bool show) => ImageRaycastStep42(show);
            public void OpenResult(bool show) => ImageRaycastStep42(show);
            public void Close(bool show) => ImageRaycastStep42(show);
            public void SetPurchased(bool show) => ImageRaycastStep01(show);
        }
        /// <summary>
        /// Wraps a slot element and, when hasChildren is true, two of its children. Child 0 must
        /// carry a Text and a CanvasRenderer, and child 1 must carry a CanvasRenderer. With
        /// hasChildren false, those three fields stay null and only the slot's own renderer is
        /// used.
        /// </summary>
        public struct BallSlotFader
        {
            public RectTransform SlotRect;
            public CanvasRenderer SlotRenderer;
            public CanvasRenderer SlotSubRenderer;
            public CanvasRenderer SlotExtraRenderer;
            public Text SlotText;

            public BallSlotFader(Transform parent, string name, bool visible, bool hasChildren)
            {
                SlotRect = FindComponent.GetComponentOf<RectTransform>(parent.Find(name));
                SlotRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name));

                // The renderer on child 1 is forced to alpha 0 at construction, and no method here
                // changes it again. It stays hidden unless other code sets its alpha.
                SlotExtraRenderer = ((!hasChildren) ? null : FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name).GetChild(1)));
                if (SlotExtraRenderer != null)
                {
                    SlotExtraRenderer.SetAlpha(0f);
                }
                
                // Text and sub-renderer both come from child 0, so they belong to the same label
                // object.
                SlotText = ((!hasChildren) ? null : FindComponent.GetComponentOf<Text>(parent.Find(name).GetChild(0)));
                SlotSubRenderer = ((!hasChildren) ? null : FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name).GetChild(0)));
                // Runs after all five fields are assigned, as C# requires before a struct
                // constructor calls its own method.
                BallSlotStep25(visible);
            }
            public BallSlotFader(Transform parent, int index, bool visible, bool hasChildren)
            {
                SlotRect = FindComponent.GetComponentOf<RectTransform>(parent.GetChild(index));
                SlotRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index));

                // Same layout rules as the name form, read from parent.GetChild(index); that
                // element's children 0 and 1 must exist when hasChildren is true.
                SlotExtraRenderer = ((!hasChildren) ? null : FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(1)));
                if (SlotExtraRenderer != null)
                {
                    SlotExtraRenderer.SetAlpha(0f);
                }
            
                SlotText = ((!hasChildren) ? null : FindComponent.GetComponentOf<Text>(parent.GetChild(index).GetChild(0)));
                SlotSubRenderer = ((!hasChildren) ? null : FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(0)));

                BallSlotStep25(visible);
            }
            /// <summary>
            /// Sets the slot's renderer, and child 0's renderer when present, to alpha 1 for true
            /// or 0 for false. Child 1's renderer is left alone, so after BallSlotStep25(true) the
            /// slot and its label show while child 1 keeps the alpha it had.
            /// </summary>
            public void BallSlotStep25(bool show)
            {
                // Skipped when the struct was built with hasChildren false, since the field is
                // then null.
                if (SlotSubRenderer != null)
                {
                    SlotSubRenderer.SetAlpha((!show) ? 0f : 1f);
                }
                SlotRenderer.SetAlpha((!show) ? 0f : 1f);
            }
        }
        /// <summary>
        /// Caches a button element's CanvasRenderer, Image and UiButton. Showing and hiding switch
        /// alpha and Image.raycastTarget together.
        /// </summary>
        public struct ButtonFader
        {
            public CanvasRenderer ButtonRenderer;
            public Image ButtonImage;
            /// <summary>
            /// Fetched and stored, but ButtonFaderStep01 does not use it; other code reaches it
            /// through this field.
            /// </summary>
            public UiButton ButtonComponent;

            /// <summary>
            /// true gives alpha 1 and lets the Image receive pointer raycasts. false gives alpha 0
            /// and stops the Image from being hit, so pointer events can reach elements behind it.
            /// </summary>
            public void ButtonFaderStep01(bool show)
            {
                ButtonRenderer.SetAlpha((!show) ? 0f : 1f);
                ButtonImage.raycastTarget = show;
            }
            /// <summary>
            /// All three components must sit on the same named child. The visible state is applied
            /// last, after every field has a value.
            /// </summary>
            public ButtonFader(Transform parent, string name, bool visible)
            {
                ButtonRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.Find(name));
                ButtonImage = FindComponent.GetComponentOf<Image>(parent.Find(name));
                ButtonComponent = FindComponent.GetComponentOf<UiButton>(parent.Find(name));
                ButtonFaderStep01(visible);
            }
            /// <summary>
            /// Index form with the same requirements; index must lie within 0..childCount-1.
            /// </summary>
            public ButtonFader(Transform parent, int index, bool visible)
            {
                ButtonRenderer = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index));
                ButtonImage = FindComponent.GetComponentOf<Image>(parent.GetChild(index));
                ButtonComponent = FindComponent.GetComponentOf<UiButton>(parent.GetChild(index));
                ButtonFaderStep01(visible);
            }
        }
        /// <summary>
        /// Combines the root's CanvasGroup with an AdsMovie component on a named child. One flag
        /// switches the component's enabled state, its play member, the group's alpha and its
        /// raycast blocking.
        /// </summary>
        public struct AdsMovieFader
        {
            public CanvasGroup MovieGroup;
            public AdsMovie MovieComponent;

            /// <summary>
            /// Each AdsMovieStep method sets enabled, blocksRaycasts and play straight from the
            /// flag. They differ only in the alpha chosen for false and for true.
            /// </summary>
            public void AdsMovieStep01(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep02(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep03(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep04(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep05(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep06(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep07(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep08(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep09(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep10(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep11(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep12(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep13(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep14(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep15(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            /// <summary>
            /// The CanvasGroup is read from root itself, but the AdsMovie comes from root's named
            /// child. root therefore needs both a CanvasGroup and a child called movieName holding
            /// an AdsMovie.
            /// </summary>
            public AdsMovieFader(Transform root, string movieName, bool visible)
            {
                MovieGroup = FindComponent.GetComponentOf<CanvasGroup>(root);
                MovieComponent = FindComponent.GetComponentOf<AdsMovie>(root.Find(movieName));
                // Step10, like the alias methods below, gives alpha 0 for false and 1 for true, so
                // the initial state matches later toggles.
                AdsMovieStep10(visible);
            }
            public void AdsMovieStep16(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep17(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep18(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep19(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep20(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep21(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep22(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep23(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep24(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep25(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep26(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep27(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep28(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep29(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep30(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep31(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep32(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep33(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep34(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 1f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep35(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep36(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 0f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }
            public void AdsMovieStep37(bool show)
            {
                MovieComponent.enabled = show;
                MovieGroup.alpha = ((!show) ? 1f : 0f);
                MovieGroup.blocksRaycasts = show;
                MovieComponent.play = show;
            }

            // Other names the game's parts use for the members above.
            public void SetVisible(bool show) => AdsMovieStep10(show);
            /// <summary>
            /// Close, Show and SetVisible all forward to AdsMovieStep10 unchanged. Close(true)
            /// shows and enables the movie just as Show(true) does, and each of them with false
            /// hides it, disables it and sets play to false.
            /// </summary>
            public void Close(bool show) => AdsMovieStep10(show);
            public void Show(bool show) => AdsMovieStep10(show);
        }
        /// <summary>
        /// Controls an element with a CanvasGroup and up to two child renderers. The group sets
        /// overall visibility and input blocking, and the two children are swapped so one shows
        /// while the other hides.
        /// </summary>
        public struct DualRendererGroup
        {
            public RectTransform DualRect;
            /// <summary>
            /// Both constructors size this array to 2. Slot 1 stays null when the element has only
            /// one child, and any method that touches DualRenderers[1] then throws a
            /// NullReferenceException.
            /// </summary>
            public CanvasRenderer[] DualRenderers;
            public CanvasGroup DualGroup;

            public void DualGroupStep01(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualGroupStep02(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep03(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 0f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep04(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep05(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep06(bool show)
            {
                // The swap used at construction and by SetToggle. true sets child 0 to alpha 1 and
                // child 1 to 0, and false does the reverse; it needs both renderers present.
                DualRenderers[0].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualGroupStep07(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualGroupStep08(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep09(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep10(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep11(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            /// <summary>
            /// Finds renderers on root's first child and, if present, its second, then the
            /// CanvasGroup and RectTransform on root itself. root must have at least one child.
            /// </summary>
            public DualRendererGroup(Transform root, string name, bool showFirst, bool visible)
            {
                DualRenderers = new CanvasRenderer[2];
                DualRenderers[0] = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(0));
                // Guards the single-child case, where position 1 would be out of range for
                // GetChild.
                if (root.childCount > 1)
                {
                    DualRenderers[1] = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(1));
                }
                    
                DualGroup = FindComponent.GetComponentOf<CanvasGroup>(root);
                DualRect = FindComponent.GetComponentOf<RectTransform>(root);
                
                // The swap is skipped for a single child because it writes to DualRenderers[1].
                // Child 0 then keeps its current alpha.
                if (root.childCount > 1)
                {
                    DualGroupStep06(showFirst);
                }

                // Runs last, after all three fields are assigned, and sets the group from visible
                // independently of showFirst. For example, showFirst false with visible true shows
                // the group with child 1 drawn and child 0 hidden.
                DualGroupStep22(visible);
            }
            public void DualGroupStep12(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep13(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep14(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep15(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 0f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep16(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualGroupStep17(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep18(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[0].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualGroupStep19(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep20(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualGroupStep21(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            /// <summary>
            /// Index form: the element is parent.GetChild(index), and its own children supply the
            /// renderers, with the same one-or-two-child handling as the name form.
            /// </summary>
            public DualRendererGroup(Transform parent, int index, bool showFirst, bool visible)
            {
                DualRenderers = new CanvasRenderer[2];
                DualRenderers[0] = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(0));
                if (parent.GetChild(index).childCount > 1)
                {
                    DualRenderers[1] = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(1));
                }
                    
                DualGroup = FindComponent.GetComponentOf<CanvasGroup>(parent.GetChild(index));
                DualRect = FindComponent.GetComponentOf<RectTransform>(parent.GetChild(index));
                
                if (parent.GetChild(index).childCount > 1)
                {
                    DualGroupStep06(showFirst);
                }

                DualGroupStep22(visible);
            }
            /// <summary>
            /// Used by both constructors and every method alias below except SetToggle. true gives
            /// alpha 1 with raycast blocking on, and false gives alpha 0 with blocking off. It
            /// touches only the CanvasGroup, so the children's swap state survives hiding and
            /// showing.
            /// </summary>
            public void DualGroupStep22(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep23(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 0f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep24(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep25(bool show)
            {
                DualGroup.alpha = ((!show) ? 1f : 0f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep26(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 1f : 0f);
                DualRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep27(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep28(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep29(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 1f : 0f);
                DualRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualGroupStep30(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 0f : 1f);
                DualRenderers[0].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualGroupStep31(bool show)
            {
                DualGroup.alpha = ((!show) ? 0f : 1f);
                DualGroup.blocksRaycasts = show;
            }
            public void DualGroupStep32(bool show)
            {
                DualRenderers[1].SetAlpha((!show) ? 1f : 1f);
                DualRenderers[0].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualGroupStep33(bool show)
            {
                DualRenderers[0].SetAlpha((!show) ? 1f : 1f);
                DualRenderers[0].SetAlpha((!show) ? 1f : 0f);
            }

            // Other names the game's parts use for the members above.
            public void SetToggle(bool show) => DualGroupStep06(show);
            /// <summary>
            /// All aliases pass the flag through unchanged. SetToggle drives the child swap, while
            /// SetInteractable, SetOpen, ShowButtons, OnFade and the rest drive group visibility
            /// through DualGroupStep22, so SetInteractable(false) also hides the group.
            /// </summary>
            public void SetInteractable(bool show) => DualGroupStep22(show);
            public void SetOpen(bool show) => DualGroupStep22(show);
            public void SetExpanded(bool show) => DualGroupStep22(show);
            public void SetRevealed(bool show) => DualGroupStep22(show);
            public RectTransform rootT => DualRect;
            public RectTransform img => DualRect;
            public void ShowButtons(bool show) => DualGroupStep22(show);
            public void ShowEnterButton(bool show) => DualGroupStep22(show);
            public void ShowDebugButton(bool show) => DualGroupStep22(show);
            public RectTransform action => DualRect;
            public void SetAction(bool show) => DualGroupStep22(show);
            public void OnFade(bool show) => DualGroupStep22(show);
            public void OnFadeEnd(bool show) => DualGroupStep22(show);
            public void FadeAction(bool show) => DualGroupStep22(show);
        }
        /// <summary>
        /// Two-state switch over the CanvasRenderers of an element's first two children, with no
        /// group or rect field of its own. The element must have at least two children.
        /// </summary>
        public struct DualRendererToggle
        {
            public CanvasRenderer[] ToggleRenderers;

            /// <summary>
            /// root is the element itself; its children 0 and 1 supply the renderers, and the
            /// initial swap is applied once both are stored.
            /// </summary>
            public DualRendererToggle(Transform root, bool showFirst)
            {
                ToggleRenderers = new CanvasRenderer[2];
                ToggleRenderers[0] = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(0));
                ToggleRenderers[1] = FindComponent.GetComponentOf<CanvasRenderer>(root.GetChild(1));

                DualToggleStep02(showFirst);
            }
            public void DualToggleStep01(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            /// <summary>
            /// The swap used by both constructors and every alias. true shows child 0 and hides
            /// child 1, and false does the reverse; with showFirst true the pair starts at alpha 1
            /// and 0.
            /// </summary>
            public void DualToggleStep02(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep03(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 0f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep04(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep05(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep06(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep07(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep08(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep09(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep10(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualToggleStep11(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep12(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep13(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualToggleStep14(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualToggleStep15(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep16(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep17(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep18(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep19(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep20(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep21(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep22(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep23(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep24(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep25(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep26(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualToggleStep27(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep28(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep29(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep30(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
            }
            public void DualToggleStep31(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
            }
            public void DualToggleStep32(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 1f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
            }
            /// <summary>
            /// Index form: the element is parent.GetChild(index), and that element's children 0 and
            /// 1 supply the renderers.
            /// </summary>
            public DualRendererToggle(Transform parent, int index, bool showFirst)
            {
                ToggleRenderers = new CanvasRenderer[2];
                ToggleRenderers[0] = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(0));
                ToggleRenderers[1] = FindComponent.GetComponentOf<CanvasRenderer>(parent.GetChild(index).GetChild(1));

                DualToggleStep02(showFirst);
            }
            public void DualToggleStep33(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 1f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
            }
            public void DualToggleStep34(bool show)
            {
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 0f);
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 0f);
            }
            public void DualToggleStep35(bool show)
            {
                ToggleRenderers[1].SetAlpha((!show) ? 0f : 1f);
                ToggleRenderers[0].SetAlpha((!show) ? 0f : 1f);
            }

            // Other names the game's parts use for the members above.
            public void SetHighlight(bool show) => DualToggleStep02(show);
            /// <summary>
            /// SetHighlight, SetSelected, SetHighlighted and SetInteractive all forward to
            /// DualToggleStep02. Each of them only picks which child is visible; none changes
            /// raycast state.
            /// </summary>
            public void SetSelected(bool show) => DualToggleStep02(show);
            public void SetHighlighted(bool show) => DualToggleStep02(show);
            /// <summary>
            /// Computed on each read from child 0's parent, which is the element passed in or found
            /// by index. The as cast gives null when that parent is a plain Transform.
            /// </summary>
            public RectTransform rectT => ToggleRenderers[0].transform.parent as RectTransform;
            public void SetInteractive(bool show) => DualToggleStep02(show);
        }
        /// <summary>
        /// Turns a whole Canvas on or off together with its GraphicRaycaster. A disabled Canvas
        /// stops drawing its contents, and a disabled GraphicRaycaster stops that canvas from
        /// taking pointer raycasts.
        /// </summary>
        public struct CanvasToggle
        {
            public Canvas CanvasRootCanvas;
            public GraphicRaycaster CanvasRaycaster;

            /// <summary>
            /// Every CanvasToggleStep method sets both components' enabled from the same flag, so
            /// drawing and input switch in the same call.
            /// </summary>
            public void CanvasToggleStep01(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep02(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep03(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep04(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep05(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep06(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep07(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep08(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep09(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep10(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            public void CanvasToggleStep11(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }
            /// <summary>
            /// Both components must sit on root itself. Nothing changes at construction, so the
            /// canvas keeps its current enabled state until a step method runs.
            /// </summary>
            public CanvasToggle(Transform root)
            {
                CanvasRootCanvas = FindComponent.GetComponentOf<Canvas>(root);
                CanvasRaycaster = FindComponent.GetComponentOf<GraphicRaycaster>(root);
            }
            public void CanvasToggleStep12(bool show)
            {
                CanvasRootCanvas.enabled = show;
                CanvasRaycaster.enabled = show;
            }

            // Other names the game's parts use for the members above.
            public void SetBlocking(bool show) => CanvasToggleStep04(show);
            /// <summary>
            /// All alias methods forward the flag unchanged to CanvasToggleStep04. AlarmFade(true)
            /// and FadeIn(true) switch the canvas on at once, and any of them with false switches
            /// it off; none of them fades over time.
            /// </summary>
            public void AlarmAppear(bool show) => CanvasToggleStep04(show);
            public void AlarmFade(bool show) => CanvasToggleStep04(show);
            public void RefreshAlarm(bool show) => CanvasToggleStep04(show);
            public void ShowControls(bool show) => CanvasToggleStep04(show);
            public void SetVisible(bool show) => CanvasToggleStep04(show);
            public void CustomizeControllerIn(bool show) => CanvasToggleStep04(show);
            public void Activate(bool show) => CanvasToggleStep04(show);
            public void Open(bool show) => CanvasToggleStep04(show);
            public void SetIntroVisible(bool show) => CanvasToggleStep04(show);
            public void SetBonusVisible(bool show) => CanvasToggleStep04(show);
            public void SetOn(bool show) => CanvasToggleStep04(show);
            public void SetPanelActive(bool show) => CanvasToggleStep04(show);
            public void FadeIn(bool show) => CanvasToggleStep04(show);
        }
    }
}
