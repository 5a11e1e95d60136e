/*
 * Drifts a cloud rightward at 0.2 local units per second and wraps it from x 5 back to x -5,
 * pausing while it is off-screen vertically.
 */
using UnityEngine;



namespace ZALLEZO.CatchballBasket
{
    public class CloudAnimation : MonoBehaviour
    {
        private bool isVisible;

        private void Update()
        {

            if (GameManager.Instance2.mainCam != null)
            {
                float y = GameManager.Instance2.mainCam.WorldToScreenPoint(transform.position).y;
                // Accepts a screen y above the bottom edge and up to 300 pixels past the top edge.
                isVisible = y < Screen.height + 300f && y > 0f;
                if (isVisible)
                {
                    if (transform.localPosition.x >= 5f)
                    {
                        transform.localPosition = new Vector2(-5f, transform.localPosition.y);
                    }
                    else
                    {
                        transform.localPosition = new Vector2(transform.localPosition.x + Time.deltaTime * 0.2f, transform.localPosition.y);
                    }
                }
            }
        }

    }
}
