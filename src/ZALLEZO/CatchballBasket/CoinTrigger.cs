/*
 * Whatever collider enters the trigger, plays the one-coin or three-coin effect matching coin,
 * then cancels this object's spiral tween.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public class CoinTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D col)
        {
            // Values other than 1 and 3 play no effect but still cancel the tween.
            if (this.coin == 1)
            {
                GameManager.Instance2.fx1Coin.On();
            }
            else if (this.coin == 3)
            {
                GameManager.Instance2.fx3Coin.On();
            }
            SpiralTween.cancel(base.gameObject, true);
        }

        public int coin;
    }
}
