/*
 * Scores basketballs passing the goal, and awards bonus coins and stars, by checking the entering
 * collider's tag. A ball scores normal if GameManager's rimHit flag is set and perfect otherwise,
 * while a coin adds 1 and a star adds 10 bonus coins. Every matched case pushes the net and plays
 * a sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZALLEZO.CatchballBasket
{
    public class GoalTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.CompareTag(tags[0]))
            {
                // Because prevGo is set below, the same ball re-entering scores only once.
                if (GameManager.Instance2.controller.prevGo != col.gameObject)
                {
                    GameManager.Instance2.camFx = true;
                    if (GameManager.Instance2.rimHit)
                    {
                        // The flag is consumed so it does not carry over to the next ball.
                        GameManager.Instance2.rimHit = false;
                        GameManager.Instance2.AddNormalScore();
                        AudioManager.Instance.PlayOneShot(5);
                    }
                    else
                    {
                        GameManager.Instance2.controller.fxRing.SetActive(true);
                        GameManager.Instance2.AddPerfectScore();
                        AudioManager.Instance.PlayOneShot(6);
                    }
                    GameManager.Instance2.controller.AddForceNet();
                    GameManager.Instance2.controller.prevGo = col.gameObject;
                }
            }
            else if (col.CompareTag(tags[1]))
            {
                GameManager.Instance2.controller.AddForceNet();
                GameManager.Instance2.AddBonusCoin(1);
                AudioManager.Instance.PlayOneShot(7);
            }
            else if (col.CompareTag(tags[2]))
            {
                GameManager.Instance2.controller.AddForceNet();
                GameManager.Instance2.AddBonusCoin(10);
                AudioManager.Instance.PlayOneShot(13);
            }
        }

        /// <summary>
        /// Order matters, since the handler reads these by index.
        /// </summary>
        private static readonly string[] tags = new string[]
        {
            "BasketBall",
            "BonusCoin",
            "BonusStar"
        };
    }
}
