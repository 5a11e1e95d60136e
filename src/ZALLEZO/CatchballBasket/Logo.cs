using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    /// <summary>
    /// The start-up logo: On fades it in and LogoOff fades it out, each in half a second, through
    /// the CanvasGroup on its object.
    /// </summary>
    public class Logo : MonoBehaviour
    {
        const float FADE_TIME = 0.5f;

        private CanvasGroup group;
        private float targetAlpha;

        public void On()
        {
            group = GetComponent<CanvasGroup>();
            group.alpha = 0f;
            targetAlpha = 1f;
            gameObject.SetActive(true);
        }

        public void LogoOff()
        {
            targetAlpha = 0f;
        }

        public void LogoOff2() { LogoOff(); }
        public void LogoOff3() { LogoOff(); }
        public void LogoOff4() { LogoOff(); }
        public void LogoMotion1() { On(); }
        public void LogoMotion2() { On(); }
        public void LogoMotion3() { On(); }
        public void LogoMotion4() { On(); }

        private void Update()
        {
            if (group == null)
                return;
            float step = Time.deltaTime / FADE_TIME;
            group.alpha = targetAlpha > group.alpha ? Mathf.Min(targetAlpha, group.alpha + step) : Mathf.Max(targetAlpha, group.alpha - step);
        }
    }
}
