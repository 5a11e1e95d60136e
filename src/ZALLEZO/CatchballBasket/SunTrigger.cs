/*
 * Tells the game manager's tracked ball when any 2D collider enters this trigger (true) or leaves
 * it (false).
 */
using UnityEngine;

namespace ZALLEZO.CatchballBasket
{
    public class SunTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D col)
        {
            GameManager.Instance2.trackingBall.OnShadow(true);
        }

        private void OnTriggerExit2D(Collider2D col)
        {
            GameManager.Instance2.trackingBall.OnShadow(false);
        }
    }
}
