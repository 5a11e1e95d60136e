/*
 * Flies a burst of coin particles from one screen rect to another. Each launch method places the
 * emitter at _end, stores _start as the target and caps emission at _count before playing the
 * system. While the component is enabled and go is set, Update waits 0.7 seconds. It then copies
 * the emitted particles once into static buffers and, over time seconds, moves each one from its
 * captured position toward the target along the anim curve, with a sideways bow. When the flight
 * ends it resets its timers, hides the object and passes maxParticles to
 * GameManager.Instance2.AddCoin. The 40-slot buffers are static and shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket {
    public class FxCoinParticle: MonoBehaviour {
        /// <summary>
        /// Cached in Start, so the launch methods that write tr.position must not be called before
        /// Start has run.
        /// </summary>
        Transform tr;

        public float time;
        public AnimationCurve anim;
        public bool move;
        ParticleSystem ps;
        /// <summary>
        /// GetParticles copies no more than the array length, so at most 40 particles fly, even
        /// when maxParticles is set higher.
        /// </summary>
        static ParticleSystem.Particle[] particles = new ParticleSystem.Particle[40];
        static Vector2[] startPositions = new Vector2[40];
        static Vector2[] offsets = new Vector2[40];

        /// <summary>
        /// Overwritten by TakeSnapshot with the number of particles captured, so any Inspector
        /// value is replaced once a flight starts.
        /// </summary>
        public int count;

        /// <summary>
        /// started marks that the snapshot was taken, waited counts the pre-flight delay, tick
        /// counts flight time, and go arms Update.
        /// </summary>
        bool started;
        float waited;
        float ratio;
        float tick;
        Vector3 destination;
        bool go;

        public Vector3 Destination {
            get {
                return destination;
            }
            set {
                destination = value;
            }
        }

        /// <summary>
        /// Places the emitter at _end and aims at _start, so coins travel from _end toward _start;
        /// go = true lets Update begin the delay.
        /// </summary>
        public void On(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            Destination = _start.position;
            ParticleSystem.MainModule m = ps.main;
            // Limits how many coins the system emits, and this same value is later passed to
            // AddCoin.
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = true;
        }

        /// <summary>
        /// Hides the object and disables the component at startup, so nothing shows until a launch
        /// reactivates the object.
        /// </summary>
        void Start() {
            tr = transform;
            ps = GetComponent<ParticleSystem>();
            gameObject.SetActive( false);
            enabled = false;
        }

        /// <summary>
        /// Takes one snapshot of the emitted particles at the start of the flight. Positions are
        /// kept as Vector2, so z is dropped. offsets holds each particle's offset to Destination.
        /// </summary>
        void TakeSnapshot() {
            // count is what the loops in TakeSnapshot and Update iterate over.
            count = ps.GetParticles(particles);
            for (int i = 0; i < count; i++) {
                startPositions[i] = particles[i].position;
                offsets[i] = Destination - particles[i].position;
            }
        }

        void Update() {
            if (this.go)
            {
                // Waits 0.7 seconds after launch before the flight begins, which gives the system
                // time to emit the coins that TakeSnapshot then captures.
                if (waited > 0.7f)
                {
                    // Taking the snapshot only once per flight matters: re-reading positions every
                    // frame would pick up coins already moved and compound their motion.
                    if (!this.started)
                    {
                        this.started = true;
                        this.TakeSnapshot();
                    }

                    this.tick += Time.deltaTime;
                    // With time = 2 and tick = 0.5, ratio = 0.25. The result stays in 0..1, and
                    // time must be positive for the division to yield a usable ratio.
                    ratio = Mathf.Clamp01(this.tick / time);

                    // h is 0 at ratio 0 and at ratio 1 and reaches its minimum of -0.75 at ratio
                    // 0.5. Coins therefore bow left by up to 0.75 units mid-flight and land
                    // without offset. At ratio 0.25, h = -3 × (0.25 - 0.0625) = -0.5625.
                    float h = -3f * (ratio - ratio * ratio);

                    for (int i = 0; i < count; i++)
                    {
                        // A coin reaches Destination in x and y when anim evaluates to 1 at ratio
                        // 1. The Vector2 sum sets z to 0.
                        particles[i].position = startPositions[i] + offsets[i] * anim.Evaluate(ratio) + h * Vector2.right;
                    }

                    // The buffer holds copies, so nothing moves on screen until the edited
                    // particles are written back.
                    ps.SetParticles(particles, count);

                    // Exact comparison works because Clamp01 returns exactly 1 once tick reaches
                    // time.
                    if (ratio == 1)
                    {
                        this.go = false;
                        this.started = false;
                        // Resetting tick and waited lets the next launch replay the full delay and
                        // flight.
                        tick = 0;
                        waited = 0;
                        gameObject.SetActive(false);
                        // Passes the count set at launch, not the number of particles captured in
                        // count.
                        GameManager.Instance2.AddCoin(ps.main.maxParticles);
                        enabled = false;
                    }
                }
                else
                {
                    // The delay only advances while go is set.
                    waited += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Same as On, except the target is stored through SetTargetPoint9, which writes the same
        /// destination field.
        /// </summary>
        public void LaunchCoinsActiveSetA(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint9(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = true;
        }

        public void LaunchCoinsActiveSetB(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint4(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = true;
        }

        /// <summary>
        /// go stays false, so the coins play where they are emitted and Update never flies them or
        /// calls AddCoin.
        /// </summary>
        public void LaunchCoinsActiveSetC(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            Destination = _start.position;
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = false;
        }

        /// <summary>
        /// Like the other Idle variants, it shows and plays the system with go false, so there is
        /// no flight.
        /// </summary>
        public void LaunchCoinsIdleSetA(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint2(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = false;
        }

        public void LaunchCoinsIdleSetB(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint9(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = false;
        }

        public void LaunchCoinsIdleSetC(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint5(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = false;
        }

        public void LaunchCoinsIdleSetD(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint6(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(true);
            ps.Play();
            this.go = false;
        }

        /// <summary>
        /// The object is left inactive here, unlike the Active variants, which activate it before
        /// Play.
        /// </summary>
        public void LaunchCoinsInactiveSetA(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint1(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(false);
            ps.Play();
            this.go = true;
        }

        /// <summary>
        /// Leaves both the object inactive and go false.
        /// </summary>
        public void LaunchCoinsInactiveSetB(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint5(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(false);
            ps.Play();
            this.go = false;
        }

        public void LaunchCoinsInactiveSetC(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint4(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(false);
            ps.Play();
            this.go = true;
        }

        public void LaunchCoinsInactiveSetD(int _count, RectTransform _start, RectTransform _end) {
            tr.position = _end.position;
            SetTargetPoint4(_start.position);
            ParticleSystem.MainModule m = ps.main;
            m.maxParticles = _count;
            gameObject.SetActive(false);
            ps.Play();
            this.go = true;
        }

        /// <summary>
        /// Every SetTargetPointN writes the same destination field, so each is interchangeable with
        /// the Destination setter.
        /// </summary>
        public void SetTargetPoint1(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint2(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint3(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint4(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint5(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint6(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint7(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint8(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint9(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint10(Vector3 point) {
            destination = point;
        }

        public void SetTargetPoint11(Vector3 point) {
            destination = point;
        }

        /// <summary>
        /// Every GetTargetPointN returns the same destination field, whichever setter last wrote
        /// it.
        /// </summary>
        public Vector3 GetTargetPoint1() {
            return destination;
        }

        public Vector3 GetTargetPoint2() {
            return destination;
        }

        public Vector3 GetTargetPoint3() {
            return destination;
        }

        public Vector3 GetTargetPoint4() {
            return destination;
        }

        public Vector3 GetTargetPoint5() {
            return destination;
        }

        public Vector3 GetTargetPoint6() {
            return destination;
        }

        public Vector3 GetTargetPoint7() {
            return destination;
        }

        public Vector3 GetTargetPoint8() {
            return destination;
        }

        public Vector3 GetTargetPoint9() {
            return destination;
        }

        public Vector3 GetTargetPoint10() {
            return destination;
        }

        public Vector3 GetTargetPoint11() {
            return destination;
        }

        public Vector3 GetTargetPoint12() {
            return destination;
        }

        public Vector3 GetTargetPoint13() {
            return destination;
        }

        public Vector3 GetTargetPoint14() {
            return destination;
        }

        public Vector3 GetTargetPoint15() {
            return destination;
        }

        public Vector3 GetTargetPoint16() {
            return destination;
        }
    }
}
